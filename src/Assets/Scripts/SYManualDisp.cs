/*
 * Runs an in-game manual as a numbered state machine in which each call to Calc does the work of
 * at most one step, advancing the shared progress counter. Each page goes through the same four
 * steps: start a fade with (0, 1, 32), print text lines under the keys PRINT00 onward and spawn an
 * illustration under the camera; wait for fade result 1, then show the Next button; wait for
 * ui_maker.down to name that button, play a sound and start a fade with (1, 1, 32); wait for
 * result 3, then turn the text off and destroy the illustration. Awake caches the collaborators,
 * Init must run before the first Calc, and EndFlgGet reports when all pages are done.
 */
using UnityEngine;

public class SYManualDisp : MonoBehaviour {
	/// <summary>
	/// Found by the name "Main Camera". Every spawned prefab is parented to it, so each
	/// localPosition below is in this camera's local space.
	/// </summary>
	private GameObject uiCamera;
	private Common common;
	private SYSscreenFade sys_screen_fade;
	private UIMaker ui_maker;
	private hkFieldMan hk_field_Man;
	private AudioSe audio_se;

	//　進捗
	private int progress;
	//　終了フラグ
	private bool end_flg;
	//　トレー
	private GameObject objtray;
	//　マニュアル青オーブ
	private GameObject obj_manual_ball_blue;
	//　マニュアルリンクオーブ
	private GameObject obj_manual_link_ball;
	//　マニュアルＭオーブ
	private GameObject obj_manual_m_ball;
	//　矢印
	private GameObject obj_manual_arrow;
	//　アニメーションのカウント
	private int anime_count;
	//　アニメーション待ち時間
	private float anime_weit_time;
	/// <summary>
	/// Scratch UV buffer for one cell. It is cloned on each assignment so the mesh gets its own
	/// array rather than this field.
	/// </summary>
	private Vector2[] newUV = new Vector2[4];

	/// <summary>
	/// Every collaborator except ui_maker comes from Camera.main. If any object or component is
	/// absent, the field stays null and the first Calc that uses it throws.
	/// </summary>
	public void Awake() {
		uiCamera = GameObject.Find("Main Camera");
		sys_screen_fade = Camera.main.GetComponent<SYSscreenFade>();
		common = Camera.main.GetComponent<Common>();
		ui_maker = GameObject.Find("UI").GetComponent<UIMaker>();
		hk_field_Man = Camera.main.GetComponent<hkFieldMan>();
		audio_se = Camera.main.GetComponent<AudioSe>();
	}

	/// <summary>
	/// Restarts the manual from step 0. It does not reset the animation counters or remove objects
	/// left by a run that did not finish.
	/// </summary>
	public void Init() {
		progress = 0;
		end_flg = false;
	}

	// UV設定
	private void setCellIndex(int id, int anime_id) {
		if (anime_id == 0) {
			newUV[0] = new Vector2(0.0f, 0.0f);
			newUV[1] = new Vector2(0.25f, 0.0f);
			newUV[2] = new Vector2(0.0f, 1.0f);
			newUV[3] = new Vector2(0.25f, 1.0f);
		} else if (anime_id == 1) {
			newUV[0] = new Vector2( 0.25f, 0.0f);
			newUV[1] = new Vector2( 0.5f, 0.0f);
			newUV[2] = new Vector2( 0.25f, 1.0f);
			newUV[3] = new Vector2(0.5f, 1.0f);
		}  else if (anime_id == 2) {
			newUV[0] = new Vector2(0.5f, 0.0f);
			newUV[1] = new Vector2(0.75f, 0.0f);
			newUV[2] = new Vector2(0.5f, 1.0f);
			newUV[3] = new Vector2(0.75f, 1.0f);
		}  else if (anime_id == 3) {
			newUV[0] = new Vector2(0.75f, 0.0f);
			newUV[1] = new Vector2(1.0f, 0.0f);
			newUV[2] = new Vector2(0.75f, 1.0f);
			newUV[3] = new Vector2(1.0f, 1.0f);
		}
		// id 0 targets the link orb and any other id targets the Mystery orb. The chosen object
		// must already exist, which holds because AnimeCalc is only called after steps 12 and 16
		// spawn them.
		if (id == 0) {
			obj_manual_link_ball.GetComponent<MeshFilter>().mesh.uv = (Vector2[])newUV.Clone();
		} else {
			obj_manual_m_ball.GetComponent<MeshFilter>().mesh.uv = (Vector2[])newUV.Clone();
		}
	}

	// アニメ処理
	private void AnimeCalc(int id) {
		setCellIndex(id, anime_count);
		anime_weit_time += Time.deltaTime;
		if (anime_weit_time > 0.3f) {
			anime_weit_time = 0.0f;
			anime_count++;
			if (anime_count > 3) {
				anime_count = 0;
			}
		}
	}

	// 計算
	public void Calc() {
		// Step 0 runs only once because progress is incremented immediately. Japanese system
		// language selects the first text set. The English set passes an extra 0.9 argument to
		// Printf.
		if (progress == 0) {
			progress++;
			sys_screen_fade.rareScreenFadeSet(0, 1, 32);
			// The key names PRINT00 to PRINT09 are reused by every page, so each page's cleanup
			// step must turn off every key it printed before the next page prints.
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				common.Printf(-0.015f, 0.015f, "「Delbo」とは?", "PRINT00");
				common.Printf(-0.015f, 0.0106f, "画面下方よりオーブを発射し、", "PRINT01");
				common.Printf(-0.015f, 0.0084f, "上方より迫りくるオーブを次々と消していく、", "PRINT02");
				common.Printf(-0.015f, 0.0062f, "シューティングパズルゲームです。", "PRINT03");

				common.Printf(-0.015f, 0.0018f, "画面上部に配置されているオーブは、", "PRINT04");
				common.Printf(-0.015f, -0.0004f, "隣接するオーブが消えるときに", "PRINT05");
				common.Printf(-0.015f, -0.0026f, "同色であれば連鎖して消えていきます。", "PRINT06");
				common.Printf(-0.015f, -0.0048f, "シンプルなルールですが、", "PRINT07");
				common.Printf(-0.015f, -0.007f, "奥深いゲーム性を", "PRINT08");
				common.Printf(-0.015f, -0.0092f, "お楽しみください。", "PRINT09");
			} else {
				common.Printf(-0.015f, 0.015f, "What's delbo", "PRINT00", 0.9f);
				common.Printf(-0.015f, 0.0106f, "Delbo is the shooting-puzzle game", "PRINT01", 0.9f);
				common.Printf(-0.015f, 0.0084f, "that the player shoot the orb", "PRINT02", 0.9f);
				common.Printf(-0.015f, 0.0062f, "from downside of screen to hit", "PRINT03", 0.9f);
				common.Printf(-0.015f, 0.004f, "the falling down orbs from the", "PRINT04", 0.9f);
				common.Printf(-0.015f, 0.0018f, "upper side of the screen. ", "PRINT05", 0.9f);
				common.Printf(-0.015f, -0.0026f, "When the color of orbs falling", "PRINT06", 0.9f);
				common.Printf(-0.015f, -0.0048f, "down from the upper side are", "PRINT07", 0.9f);
				common.Printf(-0.015f, -0.007f, "same as the throwing orb, they", "PRINT08", 0.9f);
				common.Printf(-0.015f, -0.0092f, "will be connected to extinguish.", "PRINT09", 0.9f);
			}
			// The tray is built from the Ui_Fade prefab and renamed Ui_Tray so that step 19 can
			// find it by name. It stays up across every page. It is grey with alpha 0.22 at local
			// z 0.13, slightly beyond the 0.12 used for the arrow and orbs.
			objtray = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Fade"));
			objtray.name = "Ui_Tray";
			objtray.transform.parent = uiCamera.transform;
			objtray.transform.localPosition = new Vector3(0.0f, 0.002f, 0.13f);
			objtray.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.22f));
			objtray.transform.localScale = new Vector3(0.0345f, 0.04f, 0.001f);
		} else if (progress == 1) {
			// The Next button appears only once the fade reports result 1.
			if (sys_screen_fade.rareScreenFadeResultGet() == 1) {
				progress++;
				hk_field_Man.NextShow(true);
			}
		} else if (progress == 2) {
			// The button press is detected by string comparison against ui_maker.down. Because
			// progress moves on at once, the sound and fade fire once per press.
			if (ui_maker.down == "Ui_Next") {
				progress++;
				audio_se.PlaySe(5);
				sys_screen_fade.rareScreenFadeSet(1, 1, 32);
				hk_field_Man.NextShow(false);
			}
		} else if (progress == 3) {
			// Text is removed only after the second fade reports result 3, so the old page does
			// not vanish before this point.
			if (sys_screen_fade.rareScreenFadeResultGet() == 3) {
				progress++;
				ui_maker.Off("PRINT00");
				ui_maker.Off("PRINT01");
				ui_maker.Off("PRINT02");
				ui_maker.Off("PRINT03");
				ui_maker.Off("PRINT04");
				ui_maker.Off("PRINT05");
				ui_maker.Off("PRINT06");
				ui_maker.Off("PRINT07");
				ui_maker.Off("PRINT08");
				ui_maker.Off("PRINT09");
			}
		// ――――― orb発射
		} else if (progress == 4) {
			// Starts the controls page. The arrow is stored in a field, but cleanup at step 7
			// finds it by its name instead.
			progress++;
			sys_screen_fade.rareScreenFadeSet(0, 1, 32);
			obj_manual_arrow = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Arrow"));
			obj_manual_arrow.name = "Ui_Arrow";
			obj_manual_arrow.transform.parent = uiCamera.transform;
			obj_manual_arrow.transform.localPosition = new Vector3(0.0f, 0.0f, 0.12f);
			obj_manual_arrow.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				common.Printf(-0.015f, 0.015f, "操作方法", "PRINT00");
				// The Japanese and English labels use different x offsets for the same positions,
				// presumably to fit text of different widths.
				common.Printf(-0.0046f, 0.009f, "オーブの発射", "PRINT01");
				common.Printf(-0.0062f, -0.007f, "オーブを引き出す", "PRINT02");
				common.Printf(-0.011f, 0.0013f, "移動", "PRINT03");
				common.Printf(0.0075f, 0.0013f, "移動", "PRINT04");
			} else {
				common.Printf(-0.015f, 0.015f, "How to Play", "PRINT00");
				common.Printf(-0.0027f, 0.009f, "Shoot", "PRINT01");
				common.Printf(-0.0026f, -0.007f, "Draw", "PRINT02");
				common.Printf(-0.01225f, 0.0013f, "Move", "PRINT03");
				common.Printf(0.0075f, 0.0013f, "Move", "PRINT04");
			}
		} else if (progress == 5) {
			if (sys_screen_fade.rareScreenFadeResultGet() == 1) {
				progress++;
				hk_field_Man.NextShow(true);
			}
		} else if (progress == 6) {
			if (ui_maker.down == "Ui_Next") {
				progress++;
				audio_se.PlaySe(5);
				sys_screen_fade.rareScreenFadeSet(1, 1, 32);
				hk_field_Man.NextShow(false);
			}
		} else if (progress == 7) {
			if (sys_screen_fade.rareScreenFadeResultGet() == 3) {
				progress++;
				ui_maker.Off("PRINT00");
				ui_maker.Off("PRINT01");
				ui_maker.Off("PRINT02");
				ui_maker.Off("PRINT03");
				ui_maker.Off("PRINT04");
				// A missing arrow is skipped rather than raising an error.
				GameObject del = GameObject.Find("Ui_Arrow");
				if(del != null) {
					Destroy(del);
				}
			}
		// ――――― orbの消し方
		} else if (progress == 8) {
			// This page prints ten lines, PRINT00 to PRINT09, and step 11 turns off the same ten.
			progress++;
			sys_screen_fade.rareScreenFadeSet(0, 1, 32);
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				common.Printf(-0.015f, 0.015f, "オーブの消し方", "PRINT00");
				common.Printf(-0.015f, 0.0106f, "オーブはゲーム画面下方より発射でき、", "PRINT01");
				common.Printf(-0.015f, 0.0084f, "ぶつかると割れて消えます。", "PRINT02");
				common.Printf(-0.015f, 0.004f, "発射されたオーブが割れた場所に", "PRINT03");
				common.Printf(-0.015f, 0.0018f, "隣接している同じ色のオーブは、", "PRINT04");
				common.Printf(-0.015f, -0.0004f, "連鎖して割れます。", "PRINT05");
				common.Printf(-0.015f, -0.0048f, "さらに、その連鎖して割れたオーブに", "PRINT06");
				common.Printf(-0.015f, -0.007f, "隣接するオーブが同じ色のときには、", "PRINT07");
				common.Printf(-0.015f, -0.0092f, "連鎖が継続し、一度に多くのオーブを", "PRINT08");
				common.Printf(-0.015f, -0.0114f, "消すことができます。", "PRINT09");
			} else {
				common.Printf(-0.015f, 0.015f, "EXTINGUISH ORBS", "PRINT00");
				common.Printf(-0.015f, 0.0106f, "The orb you shoot is extinguished", "PRINT01");
				common.Printf(-0.015f, 0.0084f, "if it hits the another orbs.", "PRINT02");
				common.Printf(-0.015f, 0.004f, "If the shooting orb hits the same", "PRINT03");
				common.Printf(-0.015f, 0.0018f, "color orbs, they are connected", "PRINT04");
				common.Printf(-0.015f, -0.0004f, "to extinguish at once.", "PRINT05");
				common.Printf(-0.015f, -0.0048f, "If the orbs next to this", "PRINT06");
				common.Printf(-0.015f, -0.007f, "extinguished orbs、", "PRINT07");
				common.Printf(-0.015f, -0.0092f, "are also same color,", "PRINT08");
				common.Printf(-0.015f, -0.0114f, "it makes more big chains.", "PRINT09");
			}
			// The blue orb illustration is renamed so that step 11 can find and destroy it. It
			// sits at local x 0.01, the same position later used for the link and Mystery orb
			// images.
			obj_manual_ball_blue = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_ManualBallBlue"));
			obj_manual_ball_blue.name = "Ui_ManualBallBlue";
			obj_manual_ball_blue.transform.parent = uiCamera.transform;
			obj_manual_ball_blue.transform.localPosition = new Vector3(0.01f, 0.015f, 0.12f);
			obj_manual_ball_blue.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
		} else if (progress == 9) {
			if (sys_screen_fade.rareScreenFadeResultGet() == 1) {
				progress++;
				hk_field_Man.NextShow(true);
			}
		} else if (progress == 10) {
			if (ui_maker.down == "Ui_Next") {
				progress++;
				audio_se.PlaySe(5);
				sys_screen_fade.rareScreenFadeSet(1, 1, 32);
				hk_field_Man.NextShow(false);
			}
		} else if (progress == 11) {
			if (sys_screen_fade.rareScreenFadeResultGet() == 3) {
				progress++;
				ui_maker.Off("PRINT00");
				ui_maker.Off("PRINT01");
				ui_maker.Off("PRINT02");
				ui_maker.Off("PRINT03");
				ui_maker.Off("PRINT04");
				ui_maker.Off("PRINT05");
				ui_maker.Off("PRINT06");
				ui_maker.Off("PRINT07");
				ui_maker.Off("PRINT08");
				ui_maker.Off("PRINT09");
				GameObject del = GameObject.Find("Ui_ManualBallBlue");
				if(del != null) {
					Destroy(del);
				}
			}
		// ――――― リンクオーブ
		} else if (progress == 12) {
			// This page prints only eight lines, so step 15 turns off only PRINT00 to PRINT07.
			progress++;
			sys_screen_fade.rareScreenFadeSet(0, 1, 32);
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				common.Printf(-0.015f, 0.015f, "リンクオーブ", "PRINT00");
				common.Printf(-0.015f, 0.0106f, "リンクオーブとは、オーブの周りに", "PRINT01");
				common.Printf(-0.015f, 0.0084f, "光の輪が表示されているオーブのことで、", "PRINT02");
				common.Printf(-0.015f, 0.0062f, "直前に割れた隣接するオーブの色が", "PRINT03");
				common.Printf(-0.015f, 0.004f, "このオーブの色と同じではなくても、", "PRINT04");
				common.Printf(-0.015f, 0.0018f, "連鎖を発生させることができます。", "PRINT05");
				common.Printf(-0.015f, -0.0026f, "同じ色のオーブが続いていなくても、", "PRINT06");
				common.Printf(-0.015f, -0.0048f, "大量オーブ消しを狙うことができます。", "PRINT07");
			} else {
				common.Printf(-0.015f, 0.015f, "LINK ORB", "PRINT00", 0.9f);
				common.Printf(-0.015f, 0.0106f, "LINK ORB is the orb with", "PRINT01", 0.9f);
				common.Printf(-0.015f, 0.0084f, "halo light.", "PRINT02", 0.9f);
				common.Printf(-0.015f, 0.0062f, "Even if the color of orbs next to", "PRINT03", 0.9f);
				common.Printf(-0.015f, 0.004f, "link orb is not same as LINK ORB", "PRINT04", 0.9f);
				common.Printf(-0.015f, -0.0004f, "it would be connected", "PRINT05", 0.9f);
				common.Printf(-0.015f, -0.0026f, "to extinguish and", "PRINT06", 0.9f);
				common.Printf(-0.015f, -0.0048f, "make big chains.", "PRINT07", 0.9f);
			}
			// The link orb object must exist before AnimeCalc(0) runs at step 13, because
			// setCellIndex writes to its mesh.
			obj_manual_link_ball = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_ManualLinkBall"));
			obj_manual_link_ball.name = "Ui_ManualLinkBall";
			obj_manual_link_ball.transform.parent = uiCamera.transform;
			obj_manual_link_ball.transform.localPosition = new Vector3(0.01f, 0.015f, 0.12f);
			obj_manual_link_ball.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
		} else if (progress == 13) {
			// The animation runs while waiting for the fade and for the button. Step 15 does not
			// call it, so the sprite holds its last cell during the fade-out.
			AnimeCalc(0);
			if (sys_screen_fade.rareScreenFadeResultGet() == 1) {
				progress++;
				hk_field_Man.NextShow(true);
			}
		} else if (progress == 14) {
			AnimeCalc(0);
			if (ui_maker.down == "Ui_Next") {
				progress++;
				audio_se.PlaySe(5);
				sys_screen_fade.rareScreenFadeSet(1, 1, 32);
				hk_field_Man.NextShow(false);
			}
		} else if (progress == 15) {
			if (sys_screen_fade.rareScreenFadeResultGet() == 3) {
				progress++;
				ui_maker.Off("PRINT00");
				ui_maker.Off("PRINT01");
				ui_maker.Off("PRINT02");
				ui_maker.Off("PRINT03");
				ui_maker.Off("PRINT04");
				ui_maker.Off("PRINT05");
				ui_maker.Off("PRINT06");
				ui_maker.Off("PRINT07");
				GameObject del = GameObject.Find("Ui_ManualLinkBall");
				if(del != null) {
					Destroy(del);
				}
			}
		// ――――― ミステリーオーブ
		} else if (progress == 16) {
			// The last page prints eleven lines, adding PRINT10, which step 19 turns off along
			// with the other ten.
			progress++;
			sys_screen_fade.rareScreenFadeSet(0, 1, 32);
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				common.Printf(-0.015f, 0.015f, "ミステリーオーブ", "PRINT00");
				common.Printf(-0.015f, 0.0106f, "連鎖を１０個以上続けると、", "PRINT01");
				common.Printf(-0.015f, 0.0084f, "「Mystery Meter」がたまります。", "PRINT02");
				common.Printf(-0.015f, 0.0062f, "MAXまでためるとオーブが", "PRINT03");
				common.Printf(-0.015f, 0.004f, "ミステリーオーブとなり、光りだします。", "PRINT04");
				common.Printf(-0.015f, -0.0004f, "その光り輝くオーブを発射すると、", "PRINT05");
				common.Printf(-0.015f, -0.0026f, "画面上にある、", "PRINT06");
				common.Printf(-0.015f, -0.0048f, "ミステリーオーブと同じ色のオーブを", "PRINT07");
				common.Printf(-0.015f, -0.007f, "すべて消すことができます。", "PRINT08");
				common.Printf(-0.015f, -0.0114f, "大連鎖消しを狙ったり、", "PRINT09");
				common.Printf(-0.015f, -0.0136f, "起死回生の一撃となるはずです。", "PRINT10");
			} else {
				common.Printf(-0.015f, 0.015f, "MYSTERY ORB", "PRINT00", 0.9f);
				common.Printf(-0.015f, 0.0106f, "If you make chains over 10,", "PRINT01", 0.9f);
				common.Printf(-0.015f, 0.0084f, "'Mystery Meter' displayed at left", "PRINT02", 0.9f);
				common.Printf(-0.015f, 0.0062f, "screen is gained.", "PRINT03", 0.9f);
				common.Printf(-0.015f, 0.0018f, "If it reaches to max, the orb", "PRINT04", 0.9f);
				common.Printf(-0.015f, -0.0004f, "glitters and be to ", "PRINT05", 0.9f);
				common.Printf(-0.015f, -0.0026f, "the 'Mystery orbs'.", "PRINT06", 0.9f);
				common.Printf(-0.015f, -0.007f, "If you shoot the mystery orbs,", "PRINT07", 0.9f);
				common.Printf(-0.015f, -0.0092f, "the all orbs which are same", "PRINT08", 0.9f);
				common.Printf(-0.015f, -0.0114f, "color to the mystery orbs", "PRINT09", 0.9f);
				common.Printf(-0.015f, -0.0136f, "will be extinguished  at all once. ", "PRINT10", 0.9f);
			}
			// The Mystery orb is animated with id 1 at steps 17 and 18, continuing from the shared
			// anime_count.
			obj_manual_m_ball = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_ManualMBall"));
			obj_manual_m_ball.name = "Ui_ManualMBall";
			obj_manual_m_ball.transform.parent = uiCamera.transform;
			obj_manual_m_ball.transform.localPosition = new Vector3(0.01f, 0.015f, 0.12f);
			obj_manual_m_ball.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
		} else if (progress == 17) {
			AnimeCalc(1);
			if (sys_screen_fade.rareScreenFadeResultGet() == 1) {
				progress++;
				// This page shows the title-return button instead of Next, and step 18 waits for
				// "Ui_TitleReturn" instead of "Ui_Next".
				hk_field_Man.TitleReturnShow(true);
			}
		} else if (progress == 18) {
			AnimeCalc(1);
			if (ui_maker.down == "Ui_TitleReturn") {
				progress++;
				audio_se.PlaySe(5);
				sys_screen_fade.rareScreenFadeSet(1, 1, 32);
				hk_field_Man.TitleReturnShow(false);
			}
		} else if (progress == 19) {
			if (sys_screen_fade.rareScreenFadeResultGet() == 3) {
				progress++;
				ui_maker.Off("PRINT00");
				ui_maker.Off("PRINT01");
				ui_maker.Off("PRINT02");
				ui_maker.Off("PRINT03");
				ui_maker.Off("PRINT04");
				ui_maker.Off("PRINT05");
				ui_maker.Off("PRINT06");
				ui_maker.Off("PRINT07");
				ui_maker.Off("PRINT08");
				ui_maker.Off("PRINT09");
				ui_maker.Off("PRINT10");
				GameObject del = GameObject.Find("Ui_ManualMBall");
				if(del != null) {
					Destroy(del);
				}
				// Only after the final page is the tray from step 0 removed.
				GameObject del2 = GameObject.Find("Ui_Tray");
				if(del2 != null) {
					Destroy(del2);
				}
			}
		} else if (progress == 20) {
			// Sets the end flag once and moves progress to 21. Later Calc calls then do nothing
			// until Init is called again.
			progress++;
			end_flg = true;
		}
	}

	// 終了フラグ取得
	public bool EndFlgGet() {
		return end_flg;
	}

}
