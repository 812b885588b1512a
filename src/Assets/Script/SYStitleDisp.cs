/*
 * Runs the title screen as a frame-driven state machine that a caller steps with TitleDispCalc
 * after TitleDispInit and polls through TitleDispEndFlgGet and TitleDispGameModeGet. Awake creates
 * the story and ending demo overlays once. Step 0 of the machine builds the logo, five menu items,
 * the company label and 24 bouncing balls. Step 1 then animates them, runs an idle demo that fades
 * in after 10 seconds, and reads taps from ui_maker.down. When a menu item has blinked out, the
 * machine starts a screen fade, destroys the title objects by name and raises the end flag with
 * the chosen mode.
 */
using UnityEngine;

public class SYStitleDisp : MonoBehaviour {

	/// <summary>
	/// The order matches the obj_title indices: 0 is the logo, 1 to 5 are the menu items in
	/// game_mode order (mode + 1 = index), and 6 is the company label; MAX sizes the array.
	/// </summary>
	public enum SYS_TITLE_OBJ {
		DELBO,
		GAME_START,
		RANKING,
		OPTION,
		MANUAL,
		STAFF_CREDIT,
		COMPANY,
		MAX,
	};

	public enum SYS_TITLE_BALL_OBJ {
		MAX = 24,
	};

	/// <summary>
	/// FRAME is the flame_count at which the last menu item appears; taps are accepted only once
	/// flame_count is greater than it.
	/// </summary>
	enum TITLE_SELECT {
		FRAME = 70,
	};

	private GameObject uiCamera;

	private GameInfo game;
	private hkNextBall hk_next_ball;
	private Common common;
	private SYSscreenFade sys_screen_fade;
	private AudioBgm audio_bgm;
	private UIMaker ui_maker;
	private AudioSe audio_se;

	/// <summary>
	/// progress holds the state-machine step (0 setup, 1 running, 2 waiting for fade-out, 3
	/// finishing, 4 idle); game_mode is the chosen menu item 0 to 4; touch_pen_flg latches after
	/// the first accepted tap.
	/// </summary>
	public struct SYS_TITLE_DISP {
		public int progress;
		public int flame;
		public bool end_flg;
		public int blink_scale_sin;
		public int game_mode;
		public int flame_count;
		public int title_y;
		public int blink_count;
		public float blink_time;
		public bool blink_flg;
		public bool touch_pen_flg;
		public int ending_count;
	};

	private GameObject objStoryBg;
	private GameObject objEndingBg;
	private GameObject objStoryMsg;
	private GameObject objEndingMsg;
	
	private hkFieldMan hk_field_Man;

	private SYS_TITLE_DISP sys_title_disp;

	/// <summary>
	/// title_time counts seconds toward the demo (starts after 10) and the automatic return (after
	/// 36); demo_id is 1 while a demo is running.
	/// </summary>
	float title_time = 0.0f;
	int demo_id = 0;
	float demo_bg_alpha = 0.0f;
	bool demo_bg_fade_flg = false;
	float demo_msg_alpha = 0.0f;
	bool demo_msg_fade_flg = false;

	/// <summary>
	/// Each index is one ball; ball_pos_x and ball_power act as a falling-and-bouncing axis, and
	/// ball_pos_y with ball_rand_y and ball_rand_add as a slow drift axis.
	/// </summary>
	public GameObject[] obj_ball = new GameObject[(int)SYS_TITLE_BALL_OBJ.MAX];
	public float[] ball_pos_x = new float[(int)SYS_TITLE_BALL_OBJ.MAX];
	public float[] ball_pos_y = new float[(int)SYS_TITLE_BALL_OBJ.MAX];
	public int[] ball_power = new int[(int)SYS_TITLE_BALL_OBJ.MAX];
	public float[] ball_rand_y = new float[(int)SYS_TITLE_BALL_OBJ.MAX];
	public float[] ball_rand_add = new float[(int)SYS_TITLE_BALL_OBJ.MAX];

	int x;
	int y = 98;
	int a = 25700;
	float scr;
	int return_show_step = 0;

	/// <summary>
	/// Current and target offsets for the five menu items; a target of 50 or -50 keeps an item
	/// offset, and 0 brings it into place.
	/// </summary>
	float[] select_msg_work = new float[4 + 1];
	float[] select_msg_terget = new float[4 + 1];

	GameObject[] obj_title = new GameObject[(int)SYS_TITLE_OBJ.MAX];

	/// <summary>
	/// One UV buffer shared by the ball cells and the story message scroll; each writer fills all
	/// four entries before assigning it to a mesh.
	/// </summary>
	Vector2[] newUV = new Vector2[4];

	int[] tmp_local_msg_x_tbl = new int[6];

	/// <summary>
	/// Picks one of four 64-pixel-wide columns of a 256-wide sheet, using the full height, so
	/// col_id 2 maps U from 0.5 to 0.75; any other col_id leaves newUV as last written.
	/// </summary>
	void Ball_setCellIndex(int id, int col_id) {
		if(col_id == 0) {
			newUV[0] = new Vector2(0, 0);
			newUV[1] = new Vector2(64/256.0f, 0);
			newUV[2] = new Vector2(0, 1);
			newUV[3] = new Vector2(64/256.0f, 1);
		} else if(col_id == 1) {
			newUV[0] = new Vector2(64/256.0f, 0);
			newUV[1] = new Vector2(128/256.0f, 0);
			newUV[2] = new Vector2(64/256.0f, 1);
			newUV[3] = new Vector2(128/256.0f, 1);
		} else if(col_id == 2) {
			newUV[0] = new Vector2(128/256.0f, 0);
			newUV[1] = new Vector2(192/256.0f, 0);
			newUV[2] = new Vector2(128/256.0f, 1);
			newUV[3] = new Vector2(192/256.0f, 1);
		} else if(col_id == 3) {
			newUV[0] = new Vector2(192/256.0f, 0);
			newUV[1] = new Vector2(256/256.0f, 0);
			newUV[2] = new Vector2(192/256.0f, 1);
			newUV[3] = new Vector2(256/256.0f, 1);
		}
		obj_ball[id].GetComponent<MeshFilter>().mesh.uv = newUV;
	}

	public void TitleShow(int id, bool flg) {
		if(flg) {
			obj_title[id].GetComponent<Renderer>().enabled = true;
		} else {
			obj_title[id].GetComponent<Renderer>().enabled = false;
		}
	}

	/// <summary>
	/// The collider is switched together with the renderer, so a hidden background takes no part in
	/// collision queries.
	/// </summary>
	public void StoryBgShow(bool flg) {
		if(flg) {
			objStoryBg.GetComponent<Renderer>().enabled = true;
			objStoryBg.GetComponent<BoxCollider>().enabled = true;
		} else {
			objStoryBg.GetComponent<Renderer>().enabled = false;
			objStoryBg.GetComponent<BoxCollider>().enabled = false;
		}
	}

	public void EndingBgShow(bool flg) {
		if(flg) {
			objEndingBg.GetComponent<Renderer>().enabled = true;
			objEndingBg.GetComponent<BoxCollider>().enabled = true;
		} else {
			objEndingBg.GetComponent<Renderer>().enabled = false;
			objEndingBg.GetComponent<BoxCollider>().enabled = false;
		}
	}


	public void StoryMsgShow(bool flg) {
		if(flg) {
			objStoryMsg.GetComponent<Renderer>().enabled = true;
		} else {
			objStoryMsg.GetComponent<Renderer>().enabled = false;
		}
	}

	public void EndingMsgShow(bool flg) {
		if(flg) {
			objEndingMsg.GetComponent<Renderer>().enabled = true;
		} else {
			objEndingMsg.GetComponent<Renderer>().enabled = false;
		}
	}

	void DemoBgFadeFlgOn() {
		demo_bg_fade_flg = true;
	}

	void DemoBgFadeFlgOff() {
		demo_bg_fade_flg = false;
	}

	/// <summary>
	/// Moves the demo background alpha 0.3 per second toward 0.5 while fading in, or toward 0 while
	/// fading out; 0 to 0.5 takes about 1.67 seconds. Whether the story or the ending background is
	/// used follows game.EndingFlgGet().
	/// </summary>
	void DemoBgFadeCalc() {
		if(demo_bg_fade_flg) {
			demo_bg_alpha += Time.deltaTime * 0.3f;
			// The color is written only while alpha is inside the range, so on the frame it clamps
			// the material keeps its last written value.
			if(demo_bg_alpha > 0.5f) {
				demo_bg_alpha = 0.5f;
			} else if(!game.EndingFlgGet()) {		//ストーリー
				objStoryBg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, demo_bg_alpha));
			} else {								//ハッピーエンドキャラ
				objEndingBg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, demo_bg_alpha));
			}

		} else if(!demo_bg_fade_flg) {
			demo_bg_alpha -= Time.deltaTime * 0.3f;
			if(demo_bg_alpha < 0.0f) {
				demo_bg_alpha = 0.0f;
			} else if(!game.EndingFlgGet()) {		//ストーリー
				objStoryBg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, demo_bg_alpha));
			} else {								//ハッピーエンドキャラ
				objEndingBg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, demo_bg_alpha));
			}
		}

		// Once nearly transparent, the background is moved off to x = 100 and hidden; StoryBgShow
		// or EndingBgShow(true) must be called again to bring it back.
		if(demo_bg_alpha < 0.0002f) {
			if(!game.EndingFlgGet()) {		//ストーリー
				objStoryBg.transform.localPosition = new Vector3(100, 0, 0.0114f);
				StoryBgShow(false);
			} else {								//ハッピーエンドキャラ
				objEndingBg.transform.localPosition = new Vector3(100, 0, 0.0114f);
				EndingBgShow(false);
			}
		} else {
			if(!game.EndingFlgGet()) {		//ストーリー
				objStoryBg.transform.localPosition = new Vector3(0, 0, 0.0114f);

			} else {								//ハッピーエンドキャラ
				objEndingBg.transform.localPosition = new Vector3(0, 0, 0.0114f);
			}
		}
	}


	void DemoMsgFadeFlgOn() {
		demo_msg_fade_flg = true;
	}
	
	void DemoMsgFadeFlgOff() {
		demo_msg_fade_flg = false;
	}

	/// <summary>
	/// Same fade as the background at the same rate and limits, but on reaching near zero the
	/// message is only hidden and not moved.
	/// </summary>
	void DemoMsgFadeCalc() {
		if(demo_msg_fade_flg) {
			demo_msg_alpha += Time.deltaTime * 0.3f;
			if(demo_msg_alpha > 0.5f) {
				demo_msg_alpha = 0.5f;
			} else if(!game.EndingFlgGet()) {		//ストーリー
				objStoryMsg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, demo_msg_alpha));
			} else {								//ハッピーエンドキャラ
				objEndingMsg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, demo_msg_alpha));
			}
			
		} else if(!demo_msg_fade_flg) {
			demo_msg_alpha -= Time.deltaTime * 0.3f;
			if(demo_msg_alpha < 0.0f) {
				demo_msg_alpha = 0.0f;
			} else if(!game.EndingFlgGet()) {		//ストーリー
				objStoryMsg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, demo_msg_alpha));
			} else {								//ハッピーエンドキャラ
				objEndingMsg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, demo_msg_alpha));
			}
		}
		
		if(demo_msg_alpha < 0.0002f) {
			if(!game.EndingFlgGet()) {		//ストーリー
				StoryMsgShow(false);
			} else {								//ハッピーエンドキャラ
				EndingMsgShow(false);
			}
		}
	}


	/// <summary>
	/// Components are fetched from Camera.main, so these objects must exist before this runs. The
	/// four overlays are parented to the camera and stay alive across title visits, since
	/// TitleRelease does not destroy them.
	/// </summary>
	public void Awake() {
		uiCamera = GameObject.Find("Main Camera");
		game = Camera.main.GetComponent<GameInfo>();
		hk_next_ball = Camera.main.GetComponent<hkNextBall>();
		common = Camera.main.GetComponent<Common>();
		sys_screen_fade = Camera.main.GetComponent<SYSscreenFade>();

		audio_bgm = GameObject.Find("AudioBgm").GetComponent<AudioBgm>();
		ui_maker = GameObject.Find("UI").GetComponent<UIMaker>();
		
		audio_se = Camera.main.GetComponent<AudioSe>();

		hk_field_Man = Camera.main.GetComponent<hkFieldMan>();

		objStoryBg = Instantiate(Resources.Load("Prefabs/Ui_StoryBg")) as GameObject;
		objStoryBg.name = "Ui_StoryBg";
		objStoryBg.transform.parent = uiCamera.transform;
		objStoryBg.transform.localPosition = new Vector3(0, 0, 0.0114f);
		objStoryBg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.0f));
		StoryBgShow(false);

		objEndingBg = Instantiate(Resources.Load("Prefabs/Ui_EndingBg")) as GameObject;
		objEndingBg.name = "Ui_EndingBg";
		objEndingBg.transform.parent = uiCamera.transform;
		objEndingBg.transform.localPosition = new Vector3(0, 0, 0.0114f);
		// Unlike the other three overlays, the ending background starts at alpha 0.5, but it stays
		// hidden until a demo shows it.
		objEndingBg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
		EndingBgShow(false);

		objStoryMsg = Instantiate(Resources.Load("Prefabs/Ui_StoryMsg")) as GameObject;
		objStoryMsg.name = "Ui_StoryMsg";
		objStoryMsg.transform.parent = uiCamera.transform;
		objStoryMsg.transform.localPosition = new Vector3(0, 0, 0.0113f);
		objStoryMsg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.0f));
		StoryMsgShow(false);

		objEndingMsg = Instantiate(Resources.Load("Prefabs/Ui_EndingMsg")) as GameObject;
		objEndingMsg.name = "Ui_EndingMsg";
		objEndingMsg.transform.parent = uiCamera.transform;
		objEndingMsg.transform.localPosition = new Vector3(0, 0, 0.0113f);
		objEndingMsg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.0f));
		EndingMsgShow(false);
	}

	/// <summary>
	/// Must be called before the first TitleDispCalc so that progress 0 builds the screen;
	/// game_mode 0 is also the default result.
	/// </summary>
	public void TitleDispInit() {
		sys_title_disp.progress = 0;
		sys_title_disp.flame = 0;
		sys_title_disp.end_flg = false;
		sys_title_disp.blink_scale_sin = 0;
		sys_title_disp.game_mode = 0;
		sys_title_disp.flame_count = 0;
		sys_title_disp.blink_count = 0;
		sys_title_disp.blink_time = 0.0f;
		sys_title_disp.blink_flg = false;
		// blink_time ends up at 30, the count of frames the chosen item blinks before the fade-out
		// starts.
		sys_title_disp.blink_time = 30;
		sys_title_disp.touch_pen_flg = false;
		sys_title_disp.ending_count = 0;

		title_time = 0.0f;
		demo_id = 0;
	}

	/// <summary>
	/// Called once per frame; step 1 relies on per-frame counters (title_y, flame_count,
	/// blink_count, ball motion), so its speed follows the frame rate, while title_time and the
	/// fades use Time.deltaTime.
	/// </summary>
	public void TitleDispCalc() {
		int i;

		// Wraps the phase by subtracting 65535 rather than taking a remainder, so the value stays
		// in 0 to 65535 as long as SPEED is below 65535.
		sys_title_disp.blink_scale_sin += (int)GameInfo.SYS_BLINK.SPEED;
		if(sys_title_disp.blink_scale_sin > 65535) {
			sys_title_disp.blink_scale_sin -= 65535;
		}

		// Step 0 runs once and moves straight to step 1 on the same call.
		if(sys_title_disp.progress == 0) {
			sys_title_disp.progress++;
			// The ending demo replaces the story demo once the total count reaches 80000; this
			// flag is only ever set here, never cleared.
			if(game.BallTotalCountGet() >= 80000) {		//8万個
				game.EndingFlgOn();
			}

			Resources.UnloadUnusedAssets();

			obj_title[0] = Instantiate(Resources.Load("Prefabs/Ui_TitleLogo")) as GameObject;
			obj_title[0].name = "Ui_TitleLogo";
			obj_title[0].transform.parent = uiCamera.transform;
			obj_title[0].transform.localPosition = new Vector3(0, 0, 0.0115f);
			obj_title[0].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			TitleShow(0, false);

			obj_title[1] = Instantiate(Resources.Load("Prefabs/Ui_GameStart")) as GameObject;
			obj_title[1].name = "Ui_GameStart";
			obj_title[1].transform.parent = uiCamera.transform;
			obj_title[1].transform.localPosition = new Vector3(0, 0, 0.0115f);
			obj_title[1].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			TitleShow(1, false);

			obj_title[2] = Instantiate(Resources.Load("Prefabs/Ui_Ranking")) as GameObject;
			obj_title[2].name = "Ui_Ranking";
			obj_title[2].transform.parent = uiCamera.transform;
			obj_title[2].transform.localPosition = new Vector3(0, 0, 0.0115f);
			obj_title[2].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			TitleShow(2, false);

			obj_title[3] = Instantiate(Resources.Load("Prefabs/Ui_Option")) as GameObject;
			obj_title[3].name = "Ui_Option";
			obj_title[3].transform.parent = uiCamera.transform;
			obj_title[3].transform.localPosition = new Vector3(0, 0, 0.0115f);
			obj_title[3].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			TitleShow(3, false);

			obj_title[4] = Instantiate(Resources.Load("Prefabs/Ui_Manual")) as GameObject;
			obj_title[4].name = "Ui_Manual";
			obj_title[4].transform.parent = uiCamera.transform;
			obj_title[4].transform.localPosition = new Vector3(0, 0, 0.0115f);
			obj_title[4].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			TitleShow(4, false);

			obj_title[5] = Instantiate(Resources.Load("Prefabs/Ui_StaffCredit")) as GameObject;
			obj_title[5].name = "Ui_StaffCredit";
			obj_title[5].transform.parent = uiCamera.transform;
			obj_title[5].transform.localPosition = new Vector3(0, 0, 0.0115f);
			obj_title[5].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			TitleShow(5, false);


			obj_title[6] = Instantiate(Resources.Load("Prefabs/Ui_Inc")) as GameObject;
			obj_title[6].name = "Ui_Inc";
			obj_title[6].transform.parent = uiCamera.transform;
			obj_title[6].transform.localPosition = new Vector3(0, -0.022f, 0.0115f);
			obj_title[6].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			TitleShow(6, true);

			// Each ball gets a name with its index so TitleRelease can find it again, and a random
			// colour cell from hk_next_ball.BallRand().
			for(i = 0; i < (int)SYS_TITLE_BALL_OBJ.MAX; i++) {
				obj_ball[i] = Instantiate(Resources.Load("Prefabs/Ui_Ball")) as GameObject;
				obj_ball[i].name = "Ui_Ball_" + i;
				obj_ball[i].transform.parent = uiCamera.transform;
				obj_ball[i].transform.localPosition = new Vector3(0, 0, 0.0115f);
				obj_ball[i].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));

				Ball_setCellIndex(i, hk_next_ball.BallRand());
			}

			// Every item starts 50 units off; targets alternate 50 and -50, and
			// TitleDispSelectMsgFlgOn later sets each target to 0 to slide the item in.
			select_msg_work[0] = 50.0f;
			select_msg_terget[0] = 50.0f;
			select_msg_work[1] = 50.0f;
			select_msg_terget[1] = -50.0f;
			select_msg_work[2] = 50.0f;
			select_msg_terget[2] = 50.0f;
			select_msg_work[3] = 50.0f;
			select_msg_terget[3] = -50.0f;
			select_msg_work[4] = 50.0f;
			select_msg_terget[4] = 50.0f;

			if(!game.ManualReturnFlgGet()) {		//マニュアル説明画面から戻るスクリーンフェードしない
				sys_screen_fade.rareScreenFadeSet(0, 1, 32);	//設定変更時はセットしない
			} else {
				sys_screen_fade.rareScreenFadeSet(0, 0, 32);	//設定変更時はセットしない
			}

			// The logo starts 32 units lower and rises one unit per frame in step 1.
			sys_title_disp.title_y = -32;

			for(i = 0; i < (int)SYS_TITLE_BALL_OBJ.MAX; i++) {
				ball_pos_x[i] = 0.0f;
				ball_pos_y[i] = 0.0f;
				ball_power[i] = 0;
				// Random.Range(0, 17) with ints returns 0 to 16, so this gives -8 to 8; 0 is
				// replaced by 0.8 so every ball drifts, and the scale gives -1.2 to 1.2, e.g. 3
				// becomes 0.45.
				ball_rand_y[i] = Random.Range(0, 17) - 8;
				if(ball_rand_y[i] == 0) {
					ball_rand_y[i] = 0.8f;
				}
				ball_rand_y[i] *= 0.15f;
				ball_rand_add[i] = 0;
			}

			// The flag keeps the title music from restarting when returning to the title while it
			// is still playing.
			if(!game.TitleBgmPlayFlgGet()) {
				game.TitleBgmPlayFlgOn();
				audio_bgm.PlayBgm((int)Common.BGM.TITLE);
			}
			
		} else if(sys_title_disp.progress == 1) {
			title_time += Time.deltaTime;
			
			DemoBgFadeCalc();
			DemoMsgFadeCalc();

			// After 10 seconds without a tap the demo starts once, showing the story or the ending
			// set and hiding the other message.
			if(title_time > 10.0f) {
				if(demo_id == 0) {
					demo_id = 1;
					if(!game.EndingFlgGet()) {		//ストーリー
						StoryBgShow(true);
						StoryMsgShow(true);
						EndingMsgShow(false);
					} else {								//ハッピーエンドキャラ
						EndingBgShow(true);
						EndingMsgShow(true);
						StoryMsgShow(false);
					}
					DemoBgFadeFlgOn();
					// scr is the vertical UV offset of the story message; it shows a 0.4-high band
					// starting at scr.
					scr = 0.8f;
					DemoMsgFadeFlgOn();
					return_show_step = 0;
				}
				// The return button is shown once per demo, guarded by return_show_step.
				if(demo_id == 1) {
					if(return_show_step == 0) {
						return_show_step++;
						hk_field_Man.TitleReturnShow(true);
					}
					if(!game.EndingFlgGet()) {		//ストーリー
						newUV[0] = new Vector2(0, 0 + scr);
						newUV[1] = new Vector2(1, 0 + scr);
						newUV[2] = new Vector2(0, 0.4f + scr);
						newUV[3] = new Vector2(1, 0.4f + scr);
						objStoryMsg.GetComponent<MeshFilter>().mesh.uv = newUV;
					}
					// The scroll moves 0.0007 per frame, so after 1000 frames scr is 0.1; only the
					// story message scrolls, the ending message UVs are left alone.
					scr -= 0.0007f;
				}
			}

			// The demo ends 36 seconds after the title timer started or when the return button is
			// tapped; resetting title_time and demo_id lets the demo run again 10 seconds later.
			if(hk_field_Man.TitleReturnShowFlgGet()) {
				if(title_time > 36.0f || ui_maker.down == "Ui_TitleReturn") {
					if(ui_maker.down == "Ui_TitleReturn") {
						audio_se.PlaySe((int)Common.SE.TOUCH_SYS_03);
					}
					DemoBgFadeFlgOff();
					DemoMsgFadeFlgOff();
					title_time = 0.0f;
					demo_id = 0;

					hk_field_Man.TitleReturnShow(false);
				}
			}


			// title_y climbs from -32 to 0 and stays there, so n goes from 111 on the first frame
			// down to 80, giving a logo y of 0.0222 falling to 0.016.
			sys_title_disp.title_y++;
			if(sys_title_disp.title_y > 0) {
				sys_title_disp.title_y = 0;
			}

			int m = 0;
			int n = 80 - sys_title_disp.title_y;
			m *= 2;
			n *= 2;
			obj_title[0].transform.localPosition = new Vector3(m * 0.0001f, n * 0.0001f, 0.0115f);
			TitleShow(0, true);

			tmp_local_msg_x_tbl[0] = 10;
			tmp_local_msg_x_tbl[1] = -35;
			tmp_local_msg_x_tbl[2] = -80;
			tmp_local_msg_x_tbl[3] = -125;
			tmp_local_msg_x_tbl[4] = -170;
			tmp_local_msg_x_tbl[5] = -215;

			//check所
			if(sys_screen_fade.rareScreenFadeResultGet() == 1) { 
				if(sys_title_disp.flame_count > (int)TITLE_SELECT.FRAME) {			//フレーム三分までタッチを受け付けないひとまず暫定対処
					// Only the first tap counts; touch_pen_flg stays set until TitleDispInit, so
					// later taps in the same visit are ignored.
					if(!sys_title_disp.touch_pen_flg == true) {
						if(ui_maker.down == "Ui_GameStart") {
							audio_se.PlaySe((int)Common.SE.TOUCH_SYS_03);
							sys_title_disp.game_mode = 0;
							sys_title_disp.touch_pen_flg = true;
							title_time = 0.0f;
						}
						if(ui_maker.down == "Ui_Ranking") {
							audio_se.PlaySe((int)Common.SE.TOUCH_SYS_03);
							sys_title_disp.game_mode = 1;
							sys_title_disp.touch_pen_flg = true;
							title_time = 0.0f;
						}
						if(ui_maker.down == "Ui_Option") {
							audio_se.PlaySe((int)Common.SE.TOUCH_SYS_03);
							sys_title_disp.game_mode = 2;
							sys_title_disp.touch_pen_flg = true;
							title_time = 0.0f;
						}
						if(ui_maker.down == "Ui_Manual") {
							audio_se.PlaySe((int)Common.SE.TOUCH_SYS_03);
							sys_title_disp.game_mode = 3;
							sys_title_disp.touch_pen_flg = true;
							title_time = 0.0f;
						}
						if(ui_maker.down == "Ui_StaffCredit") {
							audio_se.PlaySe((int)Common.SE.TOUCH_SYS_03);
							sys_title_disp.game_mode = 4;
							sys_title_disp.touch_pen_flg = true;
							title_time = 0.0f;
						}

					}

					if(sys_title_disp.touch_pen_flg == true) {
						if(sys_title_disp.blink_flg == false) {
							sys_title_disp.blink_flg = true;
							// Choosing game start stops the title music and clears its flag, so
							// the next title visit plays it again; other menu items keep it
							// playing.
							if(TitleDispGameModeGet() == 0) {
								audio_bgm.StopBgm();
								game.TitleBgmPlayFlgOff();
							}
						}
					}
				}
			}
			if(sys_title_disp.blink_flg) {

				sys_title_disp.blink_count++;

				// blink_count modulo 6 is 4 or 5 for two visible frames, then 0 to 3 for four
				// hidden frames.
				if((sys_title_disp.blink_count % 6) > 3) {
					if(sys_title_disp.game_mode == 0) {
						TitleShow(1, true);
					}
					if(sys_title_disp.game_mode == 1) {
						TitleShow(2, true);
					}
					if(sys_title_disp.game_mode == 2) {
						TitleShow(3, true);
					}
					if(sys_title_disp.game_mode == 3) {
						TitleShow(4, true);
					}
					if(sys_title_disp.game_mode == 4) {
						TitleShow(5, true);
					}
				} else {
					if(sys_title_disp.game_mode == 0) {
						TitleShow(1, false);
					}
					if(sys_title_disp.game_mode == 1) {
						TitleShow(2, false);
					}
					if(sys_title_disp.game_mode == 2) {
						TitleShow(3, false);
					}
					if(sys_title_disp.game_mode == 3) {
						TitleShow(4, false);
					}
					if(sys_title_disp.game_mode == 4) {
						TitleShow(5, false);
					}
				}

				// Counting from 30, the fade-out starts on the 31st blink frame and the machine
				// moves to step 2, which no longer runs the blink.
				sys_title_disp.blink_time--;
				if(sys_title_disp.blink_time < 0.0f) {
					sys_title_disp.progress++;
					sys_screen_fade.rareScreenFadeSet(1, 1, 32);	//設定変更時はセットしない
				}
			}

			// Each item offset is recomputed from its current value and target with the Common
			// helper at rate 0.12 every frame.
			select_msg_work[0] = common.H_Calc_Trace_Idast_1d_Calc(select_msg_work[0], select_msg_terget[0], 0.12f);
			select_msg_work[1] = common.H_Calc_Trace_Idast_1d_Calc(select_msg_work[1], select_msg_terget[1], 0.12f);
			select_msg_work[2] = common.H_Calc_Trace_Idast_1d_Calc(select_msg_work[2], select_msg_terget[2], 0.12f);
			select_msg_work[3] = common.H_Calc_Trace_Idast_1d_Calc(select_msg_work[3], select_msg_terget[3], 0.12f);
			select_msg_work[4] = common.H_Calc_Trace_Idast_1d_Calc(select_msg_work[4], select_msg_terget[4], 0.12f);

			// The eased offset goes to the local x (50 becomes 0.015) and the table value to the
			// local y, so item 0 sits at y 0.001 and each next item 0.0045 lower; the table's
			// sixth entry is not read.
			for(i = 0; i < 5; i++) {
				float m1 = 0 + select_msg_work[i];
				float n1 = tmp_local_msg_x_tbl[i];
				m1 *= 3;
				n1 *= 1;
				obj_title[1 + i].transform.localPosition = new Vector3(m1 * 0.0001f, n1 * 0.0001f, 0.0115f);		//原点逆
			}


			// Menu items appear ten frames apart at flame_count 30, 40, 50, 60 and 70, each also
			// starting its slide-in.
			if(sys_title_disp.flame_count == (int)TITLE_SELECT.FRAME - 40) {
				TitleShow(1, true);
				TitleDispSelectMsgFlgOn(0);
			} else if(sys_title_disp.flame_count == (int)TITLE_SELECT.FRAME - 30) {
				TitleShow(2, true);
				TitleDispSelectMsgFlgOn(1);
			} else if(sys_title_disp.flame_count == (int)TITLE_SELECT.FRAME - 20) {
				TitleShow(3, true);
				TitleDispSelectMsgFlgOn(2);
			} else if(sys_title_disp.flame_count == (int)TITLE_SELECT.FRAME - 10) {
				TitleShow(4, true);
				TitleDispSelectMsgFlgOn(3);
			} else if(sys_title_disp.flame_count == (int)TITLE_SELECT.FRAME) {
				TitleShow(5, true);
				TitleDispSelectMsgFlgOn(4);
			}

			// The cap stops the counter at 10000 so it cannot overflow while the title is left
			// running.
			if(sys_title_disp.flame_count < 10000) {
				sys_title_disp.flame_count++;
			}

			// Each ball is a simple fall-and-bounce on one axis and a slow bounded drift on the
			// other.
			for(i = 0; i < (int)SYS_TITLE_BALL_OBJ.MAX; i++) {
				// Integer division, so a power of 1 to 9 moves nothing and 15 moves 1 unit; the
				// step grows each frame as power rises.
				ball_pos_x[i] -= (ball_power[i] << 1) / 20;
				ball_power[i]++;
				if(ball_pos_x[i] < -118) {
					ball_pos_x[i] = -118;
					// Hitting the floor at -118 sets power to -40 through -66, so the ball moves
					// back up, e.g. -50 gives 5 units on the first frame, slows to 0 and falls
					// again.
					ball_power[i] = -Random.Range(40, 67);
				}
				// The fraction accumulates until it passes 1 or -1, then the ball moves one unit,
				// so a drift of 0.45 steps about every third frame.
				ball_rand_add[i] += ball_rand_y[i];
				if(ball_rand_add[i] > 1.0f) {
					ball_rand_add[i] -= 1.0f;
					ball_pos_y[i] += 1;
				} else if(ball_rand_add[i] < -1.0f) {
					ball_rand_add[i] += 1.0f;
					ball_pos_y[i] -= 1;
				}
				
				// At the edges of -80 and 80 the drift and its accumulated fraction are negated so
				// the ball turns back.
				if(ball_pos_y[i] < -80) {
					ball_pos_y[i] = -80;
					ball_rand_add[i] *= -1;
					ball_rand_y[i] *= -1;
				} else if(ball_pos_y[i] > 80) {
					ball_pos_y[i] = 80;
					ball_rand_add[i] *= -1;
					ball_rand_y[i] *= -1;
				}

				float ball_y = ball_pos_y[i];
				float ball_x = ball_pos_x[i];
				ball_y *= 2;
				ball_x *= 2;
				// The two axes are swapped here: ball_pos_y drives the local x and ball_pos_x the
				// local y, each scaled by 0.0002.
				obj_ball[i].transform.localPosition = new Vector3(ball_y * 0.0001f, ball_x * 0.0001f, 0.0115f);
			}

		} else if(sys_title_disp.progress == 2) {

			if(sys_screen_fade.rareScreenFadeResultGet() == 3) {
				sys_title_disp.progress++;
				TitleRelease();
			}

		} else if(sys_title_disp.progress == 3) {
			sys_title_disp.progress++;
			sys_title_disp.end_flg = true;
		}
	}
	
	/// <summary>
	/// Becomes true only at the end of step 3; game_mode is then the chosen menu item.
	/// </summary>
	public bool TitleDispEndFlgGet() {
		return sys_title_disp.end_flg;
	}

	public int TitleDispGameModeGet() {
		return sys_title_disp.game_mode;
	}

	private void TitleDispSelectMsgFlgOn(int id) {
		select_msg_terget[id] = 0;
	}

	/// <summary>
	/// Objects are found by the names given in step 0, so renaming them there breaks this;
	/// obj_title and obj_ball keep references to the destroyed objects until step 0 replaces them.
	/// </summary>
	void TitleRelease() {
		int i;
		
		GameObject obj_temp;

		obj_temp = GameObject.Find("Ui_TitleLogo");
		if(obj_temp != null) {
			Destroy(obj_temp);
		}

		obj_temp = GameObject.Find("Ui_GameStart");
		if(obj_temp != null) {
			Destroy(obj_temp);
		}

		obj_temp = GameObject.Find("Ui_Ranking");
		if(obj_temp != null) {
			Destroy(obj_temp);
		}

		obj_temp = GameObject.Find("Ui_Option");
		if(obj_temp != null) {
			Destroy(obj_temp);
		}

		obj_temp = GameObject.Find("Ui_Manual");
		if(obj_temp != null) {
			Destroy(obj_temp);
		}

		obj_temp = GameObject.Find("Ui_StaffCredit");
		if(obj_temp != null) {
			Destroy(obj_temp);
		}

		obj_temp = GameObject.Find("Ui_Inc");
		if(obj_temp != null) {
			Destroy(obj_temp);
		}

		// Names are rebuilt with the same "Ui_Ball_" prefix and index used when the balls were
		// created.
		for(i = 0; i < (int)SYS_TITLE_BALL_OBJ.MAX; i++) {
			obj_temp = GameObject.Find("Ui_Ball_" + i);
			if(obj_temp != null) {
				Destroy(obj_temp);
			}
		}
	}
}
