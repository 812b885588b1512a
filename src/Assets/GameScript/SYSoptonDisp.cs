/*
 * Runs the options screen. The player picks one of three rows (SE, BGM, flick) and changes its
 * level between 0 and 8 by flicking left or right. OptionDispInit records the starting levels.
 * OptionDispCalc then steps through progress 0 (build balls and tap strips, fade in), 1 (each
 * call: move the pointer, handle taps and flicks, redraw the balls), 2 (after the fade-out,
 * destroy what was built and save if a level changed) and 3 (set end_flg). Levels live in
 * GameInfo, and flick detection uses a three-entry delta history in Common that this class fills
 * and shifts.
 */
using UnityEngine;

/// <summary>
/// オプション画面表示
/// </summary>
public class SYSoptonDisp : MonoBehaviour
{
	GameObject objOptionBg;
	GameObject objOptionPoint;

	//Camera.main.gameInfoのIndstantiate
	GameInfo game;

	//カメラObjectを代入
	GameObject uiCamera;

	//Camera.mainのインスタンス生成
	SYSscreenFade sys_screen_fade;
	SYSSaveInfo sys_save_info;
	hkBall hk_ball;
	hkFieldMan hk_field_Man;

	//UI操作
	UIMaker ui_maker;
	AudioSe audio_se;
	Common common;

	public enum SYS_OPTON_BALL
	{
		MAX = 8,
	}
	GameObject obj_ranking_point;

	GameObject obj_dummy_hit_se;
	GameObject obj_dummy_hit_bgm;
	GameObject obj_dummy_hit_flick;

	/// <summary>
	/// Eight balls per row, one per level step. A level of n shows the first n balls.
	/// </summary>
	GameObject[] obj_ball_bgm = new GameObject[(int)SYS_OPTON_BALL.MAX];
	GameObject[] obj_ball_se = new GameObject[(int)SYS_OPTON_BALL.MAX];
	GameObject[] obj_ball_flick = new GameObject[(int)SYS_OPTON_BALL.MAX];

	/// <summary>
	/// progress is the step in OptionDispCalc, and select_id is the chosen row (0 SE, 1 BGM, 2
	/// flick). The three backups hold the levels captured at init and are compared on exit to
	/// decide whether to save.
	/// </summary>
	struct SYS_OPTON_DISP
	{
		public int progress;
		public bool end_flg;
		public int select_id;
		public int volume_bgm_backup;
		public int volume_se_backup;
		public int flick_backup;
	}

	SYS_OPTON_DISP sys_option_disp;
	Vector2[] newUV = new Vector2[4];
	/// <summary>
	/// Phase in degrees for the pointer's sideways sway, kept within -180..180.
	/// </summary>
	float blink_scale_sin;
	/// <summary>
	/// Set once a flick has been handled. It clears when no finger is down or when Common reports
	/// no flick, so one held swipe moves a level by at most one step.
	/// </summary>
	bool test_flg;

	/// <summary>
	/// OptionBmObjectの表示.
	/// </summary>
	public void OptionBgShow(bool flg)
	{
		//モデル表示.
		if (flg) { objOptionBg.GetComponent<Renderer>().enabled = true; }
		//モデル非表示.
		else { objOptionBg.GetComponent<Renderer>().enabled = false; }
	}

	/// <summary>
	/// objOptionPointの表示.
	/// </summary>
	public void OptionPointShow(bool flg)
	{
		//モデル表示.
		if (flg) { objOptionPoint.GetComponent<Renderer>().enabled = true; }
		//モデル非表示.
		else { objOptionPoint.GetComponent<Renderer>().enabled = false; }
	}
	/// <summary>
	/// SE音量の球の表示.
	/// </summary>
	public void OptionBallSeShow(int id, bool flg)
	{
		obj_ball_se[id].GetComponent<Renderer>().enabled = flg;
	}

	/// <summary>
	/// BGM音量の球の表示.
	/// </summary>
	public void OptionBallBgmShow(int id, bool flg)
	{
		obj_ball_bgm[id].GetComponent<Renderer>().enabled = flg;
	}

	/// <summary>
	/// フリック感度の球の表示.
	/// </summary>
	public void OptionBallFlickShow(int id, bool flg)
	{
		obj_ball_flick[id].GetComponent<Renderer>().enabled = flg;
	}

	/// <summary>
	/// Picks one quarter of the ball texture by col_id (0..3) and applies it to all eight balls of
	/// row id (0 BGM, 1 SE, 2 flick). Any other col_id reuses whatever newUV last held.
	/// </summary>
	private void setCellIndexOptionBall(int id, int col_id)
	{
		if (col_id == 0)
		{
			newUV[0] = new Vector2(0.0f / 1.0f, 0.0f);
			newUV[1] = new Vector2(0.25f / 1.0f, 0.0f);
			newUV[2] = new Vector2(0.0f / 1.0f, 1.0f);
			newUV[3] = new Vector2(0.25f / 1.0f, 1.0f);

		}
		else if (col_id == 1)
		{
			newUV[0] = new Vector2(0.25f / 1.0f, 0.0f);
			newUV[1] = new Vector2(0.5f / 1.0f, 0.0f);
			newUV[2] = new Vector2(0.25f / 1.0f, 1.0f);
			newUV[3] = new Vector2(0.5f / 1.0f, 1.0f);
		}
		else if (col_id == 2)
		{
			newUV[0] = new Vector2(0.5f / 1.0f, 0.0f);
			newUV[1] = new Vector2(0.75f / 1.0f, 0.0f);
			newUV[2] = new Vector2(0.5f / 1.0f, 1.0f);
			newUV[3] = new Vector2(0.75f / 1.0f, 1.0f);
		}
		else if (col_id == 3)
		{
			newUV[0] = new Vector2(0.75f / 1.0f, 0.0f);
			newUV[1] = new Vector2(1.0f / 1.0f, 0.0f);
			newUV[2] = new Vector2(0.75f / 1.0f, 1.0f);
			newUV[3] = new Vector2(1.0f / 1.0f, 1.0f);
		}

		int digit;
		for (digit = 0; digit < (int)SYS_OPTON_BALL.MAX; digit++)
		{
			//メッシュのUV
			if (id == 0)

				obj_ball_bgm[digit].GetComponent<MeshFilter>().mesh.uv = newUV;

			if (id == 1)

				obj_ball_se[digit].GetComponent<MeshFilter>().mesh.uv = newUV;
			if (id == 2)

				obj_ball_flick[digit].GetComponent<MeshFilter>().mesh.uv = newUV;

		}
	}

	/// <summary>
	/// Awake処理.
	/// </summary>
	public void Awake()
	{
		//Camera.main.gameInfoのIndstantiate
		game = Camera.main.GetComponent<GameInfo>();

		//カメラObjectをシーン中から取得してuiCameraに代入.
		uiCamera = GameObject.Find("Main Camera");

		//Camera.mainのインスタンス生成
		sys_screen_fade = Camera.main.GetComponent<SYSscreenFade>();
		sys_save_info = Camera.main.GetComponent<SYSSaveInfo>();
		hk_ball = Camera.main.GetComponent<hkBall>();
		hk_field_Man = Camera.main.GetComponent<hkFieldMan>();

		//UI操作
		ui_maker = GameObject.Find("UI").GetComponent<UIMaker>();
		audio_se = Camera.main.GetComponent<AudioSe>();
		common = Camera.main.GetComponent<Common>();

		//OPTION選択背景
		objOptionBg = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_OptionBg"));
		objOptionBg.name = "Ui_OptionBg";
		objOptionBg.transform.parent = uiCamera.transform;
		objOptionBg.transform.localPosition = new Vector3(0.0f, 0.0015f, 0.12f);

		OptionBgShow(false);

		//Option用ポインター.
		objOptionPoint = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_RankingPoint"));
		objOptionPoint.name = "Ui_OptionPoint";
		objOptionPoint.transform.parent = uiCamera.transform;
		objOptionPoint.transform.localPosition = new Vector3(0.0f, 0.0f, 0.1001f);
		OptionPointShow(false);
	}

	/// <summary>
	/// OptionDisp初期化
	/// </summary>
	public void OptionDispInit()
	{
		sys_option_disp.progress = 0;
		sys_option_disp.end_flg = false;
		sys_option_disp.select_id = 0;

		// Starting levels. Step 2 compares them with the current levels to decide whether to save.
		sys_option_disp.volume_bgm_backup = game.VolumeBgmGet();
		sys_option_disp.volume_se_backup = game.VolumeSeGet();
		sys_option_disp.flick_backup = game.FlickGet();
	}

	/// <summary>
	/// OptionDisp計算
	/// </summary>
	public void OptionDispCalc()
	{
		float work_f = 0;

		//--//----------------------------
		if (sys_option_disp.progress == 0)
		{
			sys_option_disp.progress++;

			work_f = 0;
			// Each ball sits 0.00334 to the right of the one before it, starting at -0.0117, so
			// ball 7 lands at about 0.01168. The three rows differ only in height.
			for (int i = 0; i < (int)SYS_OPTON_BALL.MAX; i++)
			{
				work_f = i;

				//SE
				//球生成
				obj_ball_se[i] = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Ball"));
				obj_ball_se[i].name = "Ui_OptionBallSe" + i;
				obj_ball_se[i].transform.parent = uiCamera.transform;
				obj_ball_se[i].transform.localPosition = new Vector3(-0.0117f + (work_f * 0.00334f), 0.00525f, 0.1001f);
				obj_ball_se[i].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
				OptionBallSeShow(i, false);

				//BGM
				//球生成
				obj_ball_bgm[i] = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Ball"));
				obj_ball_bgm[i].name = "Ui_OptionBallBgm" + i;
				obj_ball_bgm[i].transform.parent = uiCamera.transform;
				obj_ball_bgm[i].transform.localPosition = new Vector3(-0.0117f + (work_f * 0.00334f), -0.0022f, 0.1001f);
				obj_ball_bgm[i].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
				OptionBallBgmShow(i, false);

				//Flick
				//球生成
				obj_ball_flick[i] = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Ball"));
				obj_ball_flick[i].name = "Ui_OptionBallFlick" + i;
				obj_ball_flick[i].transform.parent = uiCamera.transform;
				obj_ball_flick[i].transform.localPosition = new Vector3(-0.0117f + (work_f * 0.00334f), -0.0097f, 0.1001f);
				obj_ball_flick[i].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
				OptionBallFlickShow(i, false);

			}

			//玉の処理方法
			setCellIndexOptionBall(0, 0);
			setCellIndexOptionBall(1, 1);
			setCellIndexOptionBall(2, 2);

			//ダミー球BGM
			//球生成
			obj_dummy_hit_bgm = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_DummyHit"));
			obj_dummy_hit_bgm.name = "Ui_DummyHitBgm";
			obj_dummy_hit_bgm.transform.parent = uiCamera.transform;
			obj_dummy_hit_bgm.transform.localPosition = new Vector3(0.0f, -0.0022f, 0.013f);
			obj_dummy_hit_bgm.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.3f));
			obj_dummy_hit_bgm.transform.localScale = new Vector3(0.028f, 0.0067f, 0.001f);

			//ダミー球SE
			//球生成
			obj_dummy_hit_se = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_DummyHit"));
			obj_dummy_hit_se.name = "Ui_DummyHitSe";
			obj_dummy_hit_se.transform.parent = uiCamera.transform;
			obj_dummy_hit_se.transform.localPosition = new Vector3(0.0f, 0.0052f, 0.013f);
			obj_dummy_hit_se.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.3f));
			obj_dummy_hit_se.transform.localScale = new Vector3(0.028f, 0.0067f, 0.001f);

			//ダミー球Flick
			obj_dummy_hit_flick = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_DummyHit"));
			obj_dummy_hit_flick.name = "Ui_DummyHitFlick";
			obj_dummy_hit_flick.transform.parent = uiCamera.transform;
			obj_dummy_hit_flick.transform.localPosition = new Vector3(0.0f, -0.0095f, 0.013f);
			obj_dummy_hit_flick.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.3f));
			obj_dummy_hit_flick.transform.localScale = new Vector3(0.028f, 0.0067f, 0.001f);

			OptionBgShow(true);

			sys_screen_fade.rareScreenFadeSet(0, 1, 32);
		}
		else if (sys_option_disp.progress == 1)
		{
			// Levels are read again from GameInfo on every call, so the ball display follows
			// GameInfo even when there is no input.
			int volume_bgm = game.VolumeBgmGet();
			int volume_se = game.VolumeSeGet();
			int flick = game.FlickGet();

			float work_point = 0.0f;
			//SIN
			blink_scale_sin = blink_scale_sin + (Time.deltaTime * 650.0f);

			if (blink_scale_sin > 180.0f)
			{
				blink_scale_sin = blink_scale_sin - 360.0f;
			}

			//計算　第1引数　初期値　　第2引数　全体の幅　　（第1引数+第2引数）が値幅
			work_point = common.CalcSinTblGet(0, 0.0011f, blink_scale_sin);

			// The pointer's height follows the selected row, and its x sways by the sine offset.
			if (sys_option_disp.select_id == 0)
			{
				objOptionPoint.transform.localPosition = new Vector3(-0.0122f + work_point, 0.0090f, 0.1001f);

			}
			else if (sys_option_disp.select_id == 1)
			{
				objOptionPoint.transform.localPosition = new Vector3(-0.0122f + work_point, 0.0014f, 0.1001f);

			}
			else if (sys_option_disp.select_id == 2)
			{
				objOptionPoint.transform.localPosition = new Vector3(-0.0122f + work_point, -0.0060f, 0.1001f);

			}

			OptionPointShow(true);

			// Taps and flicks are handled only while the fade object reports result 1. Before that
			// the balls still redraw, but input is ignored.
			if (sys_screen_fade.rareScreenFadeResultGet() == 1)
			{
				hk_field_Man.TitleReturnShow(true);

				//戻るボタンクリック
				if (ui_maker.down == "Ui_TitleReturn")
				{
					sys_option_disp.progress++;

					audio_se.PlaySe(5);//決定ＳＥ

					sys_screen_fade.rareScreenFadeSet(1, 1, 32);

					//戻るボタンを非表示に
					hk_field_Man.TitleReturnShow(false);
				}

				// Tapping a row's strip selects that row. The move sound plays only when the
				// selection actually changes.
				if (ui_maker.down == "Ui_DummyHitSe")
				{
					//カーソル移動音追加===
					if (sys_option_disp.select_id != 0)
					{
						audio_se.PlaySe(13);//SE９うちっぱしなし、決定音のみ
					}
					sys_option_disp.select_id = 0;
				}
				else if (ui_maker.down == "Ui_DummyHitBgm")
				{
					//カーソル移動音追加===
					if (sys_option_disp.select_id != 1)
					{
						audio_se.PlaySe(13);//SE９うちっぱしなし、決定音のみ
					}
					sys_option_disp.select_id = 1;
				}
				else if (ui_maker.down == "Ui_DummyHitFlick")
				{
					//カーソル移動音追加===
					if (sys_option_disp.select_id != 2)
					{
						audio_se.PlaySe(13);//SE９うちっぱしなし、決定音のみ
					}
					sys_option_disp.select_id = 2;
				}

				//タッチしているときのみ
				for (int i = 0; i < Input.touchCount; ++i)
				{
					if (Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Began)
					{
						//フリック幅で判定 デルタ位置を格納
						Vector2 tDeltaPos = Input.GetTouch(i).deltaPosition;

						if (i == 0)
						{
							common.delta_buf_x[0] = tDeltaPos.x;
							common.delta_buf_y[0] = tDeltaPos.y;
						}

						if (test_flg == false)
						{
							//SE
							if (sys_option_disp.select_id == 0)
							{

								// Left lowers the level by one and right raises it, clamped to
								// 0..8. The step sound plays only if the level actually moved. For
								// example, SE at 8 flicked right becomes 9, clamps back to 8 and
								// stays silent.
								if (common.FlickLeftFlgGet() == true)
								{
									volume_se--;
									test_flg = true;
									if (volume_se < 0)
									{
										volume_se = 0;
									}
									else//カーソル音追加
									{
										audio_se.PlaySe(16);
									}
								}
								else if (common.FlickRightFlgGet() == true)
								{
									volume_se++;
									test_flg = true;
									if (volume_se > 8)
									{
										volume_se = 8;
									}
									else//カーソル音追加
									{
										audio_se.PlaySe(16);
									}
								}

								// The level is written back to GameInfo on each handled touch,
								// even when it did not change.
								game.VolumeSeSet(volume_se);
							}
							else if (sys_option_disp.select_id == 1)
							{

								// In the BGM row, test_flg is set only when the level actually
								// moved, unlike the SE and flick rows.
								if (common.FlickLeftFlgGet() == true)
								{
									volume_bgm--;
									if (volume_bgm < 0)
									{
										volume_bgm = 0;
									}
									else//カーソル音追加
									{
										audio_se.PlaySe(16);//ターゲット
										test_flg = true;
									}
								}
								else if (common.FlickRightFlgGet() == true)
								{
									volume_bgm++;
									if (volume_bgm > 8)
									{
										volume_bgm = 8;
									}
									else//カーソル音追加
									{
										audio_se.PlaySe(16);//ターゲット
										test_flg = true;
									}
								}

								game.VolumeBgmSet(volume_bgm);
							}
							else if (sys_option_disp.select_id == 2)
							{
								if (common.FlickLeftFlgGet() == true)
								{
									flick--;
									test_flg = true;
									if (flick < 0)
									{
										flick = 0;
									}
									else//カーソル音追加
									{
										audio_se.PlaySe(16);
									}
								}
								else if (common.FlickRightFlgGet() == true)
								{
									flick++;
									test_flg = true;
									if (flick > 8)
									{
										flick = 8;
									}
									else//カーソル音追加
									{
										audio_se.PlaySe(16);
									}
								}

								game.FlickSet(flick);
							}
						}
					}

				}

				//タッチしていない時は0で
				if (Input.touchCount == 0)
				{
					test_flg = false;
					common.delta_buf_x[0] = 0.0f;
					common.delta_buf_y[0] = 0.0f;

					common.delta_buf_x[1] = 0.0f;
					common.delta_buf_y[1] = 0.0f;

					common.delta_buf_x[2] = 0.0f;
					common.delta_buf_y[2] = 0.0f;

				}
				//フラグオフ処理
				if (common.FlickNotFlgGet() == true)
				{
					test_flg = false;
				}

				// Shifts the delta history one slot older on every accepted call: entry 1 moves to
				// 2 and entry 0 moves to 1, leaving entry 0 for the next touch.
				common.delta_buf_x[2] = common.delta_buf_x[1];
				common.delta_buf_y[2] = common.delta_buf_y[1];
				common.delta_buf_x[1] = common.delta_buf_x[0];
				common.delta_buf_y[1] = common.delta_buf_y[0];
			}

			//SE反映
			for (int i = 0; i < (int)SYS_OPTON_BALL.MAX; i++)
			{
				OptionBallSeShow(i, false);

			}
			for (int i = 0; i < volume_se; i++)
			{
				OptionBallSeShow(i, true);
			}

			//Bgm反映
			for (int i = 0; i < (int)SYS_OPTON_BALL.MAX; i++)
			{
				OptionBallBgmShow(i, false);
			}
			for (int i = 0; i < volume_bgm; i++)
			{
				OptionBallBgmShow(i, true);
			}

			//Flick反映
			for (int i = 0; i < (int)SYS_OPTON_BALL.MAX; i++)
			{
				OptionBallFlickShow(i, false);

			}
			for (int i = 0; i < flick; i++)
			{
				OptionBallFlickShow(i, true);
			}

		}
		else if (sys_option_disp.progress == 2)
		{
			//フェードが終えるとき
			if (sys_screen_fade.rareScreenFadeResultGet() == 3)
			{
				sys_option_disp.progress++;

				OptionBgShow(false);
				OptionPointShow(false);

				for (int i = 0; i < (int)SYS_OPTON_BALL.MAX; i++)
				{
					//オブジェクト解放
					GameObject temp_gameobject;
					// Objects are found by the names given when they were created in step 0.
					temp_gameobject = GameObject.Find("Ui_OptionBallBgm" + i);
					if (temp_gameobject != null)
						Destroy(temp_gameobject);

					temp_gameobject = GameObject.Find("Ui_OptionBallSe" + i);
					if (temp_gameobject != null)
						Destroy(temp_gameobject);

					temp_gameobject = GameObject.Find("Ui_OptionBallFlick" + i);
					if (temp_gameobject != null)
						Destroy(temp_gameobject);


				}

				//球BGM
				//オブジェクト解放
				{
					GameObject temp_gameobject;
					temp_gameobject = GameObject.Find("Ui_DummyHitBgm");
					if (temp_gameobject != null)
						Destroy(temp_gameobject);
				}

				//球SE
				//オブジェクト解放
				{
					GameObject temp_gameobject;
					temp_gameobject = GameObject.Find("Ui_DummyHitSe");
					if (temp_gameobject != null)
						Destroy(temp_gameobject);
				}

				//球Flick
				//オブジェクト解放
				{
					GameObject temp_gameobject;
					temp_gameobject = GameObject.Find("Ui_DummyHitFlick");
					if (temp_gameobject != null)
						Destroy(temp_gameobject);
				}

				{
					// Saves only when at least one level differs from its value captured in
					// OptionDispInit. Changing a level and then changing it back saves nothing.
					if (sys_option_disp.volume_bgm_backup != game.VolumeBgmGet() || sys_option_disp.volume_se_backup != game.VolumeSeGet() || sys_option_disp.flick_backup != game.FlickGet())
					{
						sys_save_info.NandSave();
					}
				}
			}
		}
		else if (sys_option_disp.progress == 3)
		{
			// Step 4 matches no branch, so later calls do nothing until OptionDispInit resets
			// progress.
			sys_option_disp.progress++;
			sys_option_disp.end_flg = true;
		}
	}

	/// <summary>
	/// 関数終了フラグ取得
	/// </summary>
	public bool OptionDispEndFlgGet()
	{
		return sys_option_disp.end_flg;
	}
}
