/*
 * Runs a frame-by-frame dialog shown after a new high score: a congratulations panel, then either
 * a notice that network ranking is unavailable or a yes/no prompt to post the score, followed by
 * posting and a confirmation panel. Calc is meant to be called once per frame after Init; it
 * branches on the integer progress and advances it, using wait_time as a per-step timer and
 * ui_maker.down to see which named object was pressed. Panels and buttons are created under the
 * camera with fixed names, and later steps find and destroy them by those names. Text lines go out
 * through common.Printf under PRINTnn keys and are removed with ui_maker.Off on the same keys.
 * EndFlgGet reports when any branch has reached its last step.
 */
using UnityEngine;
using System;

public class SYSNameEntry : MonoBehaviour
{
	String text = string.Empty;
	/// <summary>
	/// Each new tray panel overwrites this reference; tray removal goes through
	/// GameObject.Find("Ui_Tray") rather than through this field.
	/// </summary>
	GameObject objtray;
	GameObject obj_dummy_hit;  //仮オブジェクト
	GameObject obj_net_button_yes;
	GameObject obj_net_button_no;

	GameObject objScoreNext;

	GameObject obj_wait_meter_base;
	GameObject obj_wait_meter_line;

	GameObject uiCamera;

	Common common;
	UIMaker ui_maker;
	AudioSe audio_se;

	GameInfo game;

	/// <summary>
	/// Step index read by Calc: 0–7 is the congratulations and decline path, 10–17 posting and
	/// confirmation, 100–102 the unavailable notice, and 200–203 the first-time path that shows the
	/// ranking and a wait meter before posting.
	/// </summary>
	int progress;
	bool end_flg;
	/// <summary>
	/// Seconds accumulated from Time.deltaTime inside a timed step; Init zeroes it for step 1, and
	/// later steps reset it before each new wait.
	/// </summary>
	float wait_time;

	TouchScreenKeyboard keyboard;

	/// <summary>
	/// Grows by 8 per second in step 202 and stops at 96, so the meter fills in about 12 seconds.
	/// </summary>
	float wait_meter_count;

	/// <summary>
	/// Needs Common, AudioSe and GameInfo on Camera.main and a "UI" object carrying UIMaker;
	/// otherwise a later call hits a null reference. The UI parent is looked up separately by the
	/// name "Main Camera".
	/// </summary>
	public void Awake()
	{
		this.uiCamera = GameObject.Find("Main Camera");
		this.common = Camera.main.GetComponent<Common>();
		this.ui_maker = GameObject.Find("UI").GetComponent<UIMaker>();
		this.audio_se = Camera.main.GetComponent<AudioSe>();
		this.game = Camera.main.GetComponent<GameInfo>();
	}

	/// <summary>
	/// Resets only the step state; objects created by an earlier run are not destroyed here.
	/// </summary>
	public void Init()
	{
		this.progress = 0;
		this.end_flg = false;
		this.wait_time = 0.0f;
	}
		


	/// <summary>
	/// Exactly one branch runs per call. Branches that create objects advance progress first or in
	/// the same frame, so each object is created once rather than every frame.
	/// </summary>
	public void Calc()
	{
		if(this.progress == 0)
		{
			this.progress ++;

			//仮オブジェクト
			this.obj_dummy_hit = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_DummyHit"));
			// The name is set because Instantiate gives clones a "(Clone)" suffix, and the final
			// steps find this object by "Ui_DummyHit" to destroy it.
			this.obj_dummy_hit.name = "Ui_DummyHit";
			this.obj_dummy_hit.transform.parent = this.uiCamera.transform;
			this.obj_dummy_hit.transform.localPosition = new Vector3(0.0f, -0.0082f, 0.013f);
			this.obj_dummy_hit.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.3f));
			this.obj_dummy_hit.transform.localScale = new Vector3(0.040f, 0.030f, 0.001f);

			this.objtray = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Tray"));
			this.objtray.name = "Ui_Tray";
			this.objtray.transform.parent = this.uiCamera.transform;
			this.objtray.transform.localPosition = new Vector3(0.0f, -0.008f, 0.01208f);
			this.objtray.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.4f));
			this.objtray.transform.localScale = new Vector3(0.0345f, 0.012f, 0.001f);

			// Both language variants print under the same keys, PRINT00 and PRINT01, so step 2 can
			// clear them without checking the language.
			if(Application.systemLanguage == SystemLanguage.Japanese)
			{
				this.common.Printf(-0.015f,-0.004f,"おめでとうございます","PRINT00",1.0f);
				this.common.Printf(-0.015f,-0.006f,"ハイスコアが更新されました!","PRINT01",1.0f);

			}
			else
			{
				this.common.Printf(-0.015f,-0.004f,"Congratulations!","PRINT00",1.0f);
				this.common.Printf(-0.015f,-0.006f,"You improve your high score!","PRINT01",1.0f);
			}

		}
		else if(this.progress == 1)
		{
			// Waits just over one second; at 60 frames per second the button appears on about the
			// 61st call.
			this.wait_time += Time.deltaTime;
			if(this.wait_time > 1.0f)
			{
				this.progress++;

				this.objScoreNext = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Next"));
				this.objScoreNext.name = "Ui_ScoreNext";
				this.objScoreNext.transform.parent = this.uiCamera.transform;
				this.objScoreNext.transform.localPosition = new Vector3(0.01f, -0.011f, 0.011002f);
				this.objScoreNext.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.5f));
			}
		}
		else if(this.progress == 2)
		{
			// ui_maker.down is compared against object names, so it must match the name given to
			// the button when it was created.
			if(this.ui_maker.down == "Ui_ScoreNext")
			{
				this.progress++;
				this.wait_time = 0.0f;
				this.audio_se.PlaySe(5);

				GameObject obj01 = GameObject.Find("Ui_ScoreNext");
				if(obj01 != null)
				{
					Destroy(obj01);
				}

				this.ui_maker.Off("PRINT00");
				this.ui_maker.Off("PRINT01");
				
				GameObject obj20 = GameObject.Find("Ui_Tray");
				if(obj20 != null)
				{
					Destroy(obj20);
				}
			}
		}
		else if(this.progress == 3)
		{
			this.wait_time += Time.deltaTime;
			if(this.wait_time > 1.0f)
			{
				this.progress ++;
			}
		}
		else if(this.progress == 4)
		{
			this.progress ++;

			// progress is raised to 5 before the check. When the check returns true the yes/no
			// prompt then waits at 5; when it returns false the value is replaced by 100 for the
			// notice path.
			bool net_flg = this.common.AndroidScoreCheckFlg();
			if(net_flg == false)
			{
				this.progress = 100;

				this.objtray = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Tray"));
				this.objtray.name = "Ui_Tray";
				this.objtray.transform.parent = this.uiCamera.transform;
				this.objtray.transform.localPosition = new Vector3(0.0f, -0.0065f, 0.01208f);
				this.objtray.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.4f));
				this.objtray.transform.localScale = new Vector3(0.0345f, 0.028f, 0.001f);

				
				if(Application.systemLanguage == SystemLanguage.Japanese)
				{
					this.common.Printf(-0.015f,0.006f,"残念ですが、","PRINT00",1.0f);
					this.common.Printf(-0.015f,0.004f,"Android Osバージョンが古い為、","PRINT01",1.0f);
					this.common.Printf(-0.015f,0.002f,"ネットワーク・スコアランキングの回覧と","PRINT02",1.0f);
					this.common.Printf(-0.015f,0.000f,"ハイスコアを送信する事が出来ません。","PRINT03",1.0f);
					this.common.Printf(-0.015f,-0.004f,"あなたのAndroid Osバージョンは、","PRINT04",1.0f);
				}
				else
				{
					this.common.Printf(-0.015f,0.006f,"You failed to post","PRINT00",1.0f);
					this.common.Printf(-0.015f,0.004f,"your high score and review","PRINT01",1.0f);
					this.common.Printf(-0.015f,0.002f,"the Network Ranking due to","PRINT02",1.0f);
					this.common.Printf(-0.015f,0.000f,"old Android OS version.","PRINT03",1.0f);					
					this.common.Printf(-0.015f,-0.004f," Your Android OS version is","PRINT04",1.0f);
				}




				// Keeps at most the first 20 characters so the OS string fits on one line; for
				// example, a 30-character string shows only its first 20. The length guard stops
				// Substring from throwing on shorter strings.
				String system_name = SystemInfo.operatingSystem;
				String print_system_name = string.Empty;
				if(system_name.Length > 20)
				{
					print_system_name = system_name.Substring(0,20);
				}
				else
				{
					print_system_name = system_name;
				}
				this.common.Printf(-0.015f,-0.006f, print_system_name ,"PRINT05",1.0f);

				if(Application.systemLanguage == SystemLanguage.Japanese)
				{
					this.common.Printf(-0.015f,-0.008f,"です。","PRINT06",1.0f);		
					this.common.Printf(-0.015f,-0.012f,"ハイスコアを送信出来るのは、","PRINT07",1.0f);
					this.common.Printf(-0.015f,-0.014f,"Android Os 3.0～です。","PRINT08",1.0f);					
				}
				else
				{
					// The English text uses four lines ending at PRINT09, while the Japanese text
					// uses three ending at PRINT08; step 101 clears PRINT09 only when the language
					// is not Japanese to match.
					this.common.Printf(-0.015f,-0.010f," Android OS 3.0 or later","PRINT06",1.0f);
					this.common.Printf(-0.015f,-0.012f,"will be required to post","PRINT07",1.0f);
					this.common.Printf(-0.015f,-0.014f,"your high score on the","PRINT08",1.0f);
					this.common.Printf(-0.015f,-0.016f,"Network Ranking.","PRINT09",1.0f);
				}
			}
			else
			{
				this.objtray = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Tray"));
				this.objtray.name = "Ui_Tray";
				this.objtray.transform.parent = this.uiCamera.transform;
				this.objtray.transform.localPosition = new Vector3(0.0f, -0.0065f, 0.01208f);
				this.objtray.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.4f));
				this.objtray.transform.localScale = new Vector3(0.0345f, 0.023f, 0.001f);

				this.obj_net_button_yes = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_NetButtonYes"));
				this.obj_net_button_yes.name = "Ui_NetButtonYes";
				this.obj_net_button_yes.transform.parent = this.uiCamera.transform;
				this.obj_net_button_yes.transform.localPosition = new Vector3(0.0f, -0.0063f, 0.01203f);

				this.obj_net_button_no = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_NetButtonNo"));
				this.obj_net_button_no.name = "Ui_NetButtonNo";
				this.obj_net_button_no.transform.parent = this.uiCamera.transform;
				this.obj_net_button_no.transform.localPosition = new Vector3(0.0f, -0.0123f, 0.01203f);

				if(Application.systemLanguage == SystemLanguage.Japanese)
				{
					this.common.Printf(-0.015f,0.002f,"ハイスコアをネットワークランキングへ","PRINT00",1.0f);
					this.common.Printf(-0.015f,0.000f,"登録しますか?","PRINT01",1.0f);

					this.common.Printf(-0.006f,-0.005f,"はい、登録します","PRINT02",1.0f);
					this.common.Printf(-0.010f,-0.011f,"いいえ、今回は登録しません","PRINT03",1.0f);				
				}
				else
				{
					this.common.Printf(-0.015f,0.002f,"Will you post your high score","PRINT00",1.0f);
					this.common.Printf(-0.015f,0.000f,"to the Network Ranking?","PRINT01",1.0f);

					this.common.Printf(-0.0052f,-0.005f,"Yes, I will.","PRINT02",1.0f);
					this.common.Printf(-0.0057f,-0.011f,"No, I won't.","PRINT03",1.0f);
				}
			}
		}
		else if(this.progress == 5)
		{
			// Yes leads to the posting path at 10 and No to cleanup at 6; any other pressed name,
			// or none, keeps the prompt at step 5.
			if(this.ui_maker.down == "Ui_NetButtonYes")
			{
				this.audio_se.PlaySe(5);

				this.progress = 10;
			}
			else if(this.ui_maker.down == "Ui_NetButtonNo")
			{
				this.audio_se.PlaySe(5);

				this.progress = 6;
			}
		}
		else if(this.progress == 6)
		{
			// Clears the prompt tray, both buttons and the four prompt lines, then step 7 waits
			// one second before ending.
			this.progress ++;
			this.wait_time = 0.0f;

			
			GameObject obj20 = GameObject.Find("Ui_Tray");
			if(obj20 != null)
			{
				Destroy(obj20);
			}
			
			GameObject obj30 = GameObject.Find("Ui_NetButtonYes");
			if(obj30 != null)
			{
				Destroy(obj30);
			}
			
			GameObject obj31 = GameObject.Find("Ui_NetButtonNo");
			if(obj31 != null)
			{
				Destroy(obj31);
			}

			this.ui_maker.Off("PRINT00");
			this.ui_maker.Off("PRINT01");
			this.ui_maker.Off("PRINT02");
			this.ui_maker.Off("PRINT03");
		}
		else if(this.progress == 7)
		{
			this.wait_time += Time.deltaTime;
			if(this.wait_time > 1.0f)
			{
				this.progress++;
				// After end_flg is set, progress is 8, which matches no branch, so later Calc
				// calls do nothing. Steps 17 and 102 end the same way with progress 18 and 103.
				this.end_flg = true;

				GameObject obj1 = GameObject.Find("Ui_DummyHit");	//仮オブジェクト
				if(obj1 != null)
				{
					Destroy(obj1);
				}
			}
		}

		//スコアを登録するボタンを押された時の処理
		else if(this.progress == 10)
		{
			// Same cleanup as step 6, followed by a half-second wait at 11 before connecting.
			this.progress ++;
			this.wait_time = 0.0f;

			GameObject obj20 = GameObject.Find("Ui_Tray");
			if(obj20 != null)
			{
				Destroy(obj20);
			}
			
			GameObject obj30 = GameObject.Find("Ui_NetButtonYes");
			if(obj30 != null)
			{
				Destroy(obj30);
			}
			
			GameObject obj31 = GameObject.Find("Ui_NetButtonNo");
			if(obj31 != null)
			{
				Destroy(obj31);
			}

			this.ui_maker.Off("PRINT00");
			this.ui_maker.Off("PRINT01");
			this.ui_maker.Off("PRINT02");
			this.ui_maker.Off("PRINT03");
		}
		else if(this.progress == 11)
		{
			this.wait_time += Time.deltaTime;
			if(this.wait_time > 0.5f)
			{
				this.progress++;
			}
		}

		//インターネットに接続を行う
		else if(this.progress == 12)
		{
			// On the first run the flag is turned off, saved and the ranking is shown, and flow
			// moves to the 200 steps, which post later. Otherwise the score is posted at once and
			// flow moves to 13.
			if(this.game.NetRankingFirstFlgGet() == 1)
			{
				this.game.NetRankingFirstFlgOff();
				// Saves the value read back after turning the flag off, so the stored value
				// matches GameInfo's current value.
				PlayerPrefs.SetInt("DelboSaveData_NetRankingFirstFlg", this.game.NetRankingFirstFlgGet());

				this.common.ShowRanking();

				this.progress = 200;
			}
			else
			{
				this.common.PostRanking(this.game.HiScoreGet());

				this.wait_time = 0.0f;
				this.progress ++;
			}
		}
		else if(this.progress == 13)
		{
			this.wait_time += Time.deltaTime;
			if(this.wait_time > 0.5f)
			{
				this.progress++;
			}
		}
		else if(this.progress == 14)
		{
			// Builds the confirmation panel. The Japanese text uses PRINT00–02 and the English
			// text PRINT00–04, which step 16 clears per language.
			this.progress++;
			this.wait_time = 0.0f;

			this.objtray = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Tray"));
			this.objtray.name = "Ui_Tray";
			this.objtray.transform.parent = this.uiCamera.transform;
			this.objtray.transform.localPosition = new Vector3(0.0f, -0.008f, 0.01208f);
			this.objtray.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.4f));
			this.objtray.transform.localScale = new Vector3(0.0345f, 0.012f, 0.001f);

			if(Application.systemLanguage == SystemLanguage.Japanese)
			{
				this.common.Printf(-0.015f,-0.003f,"ハイスコアをランキングに登録しました。","PRINT00",1.0f);
				this.common.Printf(-0.015f,-0.005f,"スコアランキングは","PRINT01",1.0f);
				this.common.Printf(-0.015f,-0.007f,"Ranking画面から回覧出来ます。","PRINT02",1.0f);
			}
			else
			{
				this.common.Printf(-0.015f,-0.003f,"Registered your high score","PRINT00",1.0f);
				this.common.Printf(-0.015f,-0.005f,"on the Network Ranking! ","PRINT01",1.0f);
				this.common.Printf(-0.015f,-0.007f,"You can confirm from","PRINT02",1.0f);
				this.common.Printf(-0.015f,-0.009f,"'Review the","PRINT03",1.0f);
				this.common.Printf(-0.015f,-0.011f,"Network Ranking'.","PRINT04",1.0f);
			}
		}
		else if(this.progress == 15)
		{
			this.wait_time += Time.deltaTime;
			if(this.wait_time > 1.0f)
			{
				this.progress++;

				// Same Next button as in step 1; step 16 waits for it to be pressed.
				this.objScoreNext = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Next"));
				this.objScoreNext.name = "Ui_ScoreNext";
				this.objScoreNext.transform.parent = this.uiCamera.transform;
				this.objScoreNext.transform.localPosition = new Vector3(0.01f, -0.011f, 0.011002f);
				this.objScoreNext.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.5f));
			}
		}
		else if(this.progress == 16)
		{
			if(this.ui_maker.down == "Ui_ScoreNext")
			{
				this.progress++;
				this.wait_time = 0.0f;
				this.audio_se.PlaySe(5);

				GameObject obj20 = GameObject.Find("Ui_Tray");
				if(obj20 != null)
				{
					Destroy(obj20);
				}

				GameObject obj01 = GameObject.Find("Ui_ScoreNext");
				if(obj01 != null)
				{
					Destroy(obj01);
				}

				// The keys cleared here match the lines printed in step 14 for each language.
				if(Application.systemLanguage == SystemLanguage.Japanese)
				{
					this.ui_maker.Off("PRINT00");
					this.ui_maker.Off("PRINT01");
					this.ui_maker.Off("PRINT02");
				}
				else
				{
					this.ui_maker.Off("PRINT00");
					this.ui_maker.Off("PRINT01");
					this.ui_maker.Off("PRINT02");
					this.ui_maker.Off("PRINT03");
					this.ui_maker.Off("PRINT04");
				}
			}
		}
		else if(this.progress == 17)
		{
			this.wait_time += Time.deltaTime;
			if(this.wait_time > 1.0f)
			{
				this.progress++;
				this.end_flg = true;

				GameObject obj1 = GameObject.Find("Ui_DummyHit");	//仮オブジェクト
				if(obj1 != null)
				{
					Destroy(obj1);
				}
			}
		}
		else if(this.progress == 100)
		{
			this.wait_time += Time.deltaTime;
			if(this.wait_time > 1.0f)
			{
				this.progress++;

				// Placed lower than in step 1 (y -0.018 instead of -0.011) because this notice
				// panel is taller.
				this.objScoreNext = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Next"));
				this.objScoreNext.name = "Ui_ScoreNext";
				this.objScoreNext.transform.parent = this.uiCamera.transform;
				this.objScoreNext.transform.localPosition = new Vector3(0.01f, -0.018f, 0.011002f);
				this.objScoreNext.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.5f));
			}
		}
		else if(this.progress == 101)
		{
			if(this.ui_maker.down == "Ui_ScoreNext")
			{
				this.progress++;
				this.wait_time = 0.0f;
				this.audio_se.PlaySe(5);

				GameObject obj01 = GameObject.Find("Ui_ScoreNext");
				if(obj01 != null)
				{
					Destroy(obj01);
				}

				GameObject obj20 = GameObject.Find("Ui_Tray");
				if(obj20 != null)
				{
					Destroy(obj20);
				}

				// Clears PRINT00–08, which both languages print in step 4.
				this.ui_maker.Off("PRINT00");
				this.ui_maker.Off("PRINT01");
				this.ui_maker.Off("PRINT02");
				this.ui_maker.Off("PRINT03");
				this.ui_maker.Off("PRINT04");
				this.ui_maker.Off("PRINT05");
				this.ui_maker.Off("PRINT06");
				this.ui_maker.Off("PRINT07");
				this.ui_maker.Off("PRINT08");
				if(Application.systemLanguage != SystemLanguage.Japanese)
				{
					this.ui_maker.Off("PRINT09");
				}
			}
		}
		else if(this.progress == 102)
		{
			this.wait_time += Time.deltaTime;
			if(this.wait_time > 1.0f)
			{
				this.progress++;
				this.end_flg = true;

				GameObject obj1 = GameObject.Find("Ui_DummyHit");	//仮オブジェクト
				if(obj1 != null)
				{
					Destroy(obj1);
				}
			}
		}
		else if(this.progress == 200)
		{
			// Gives ShowRanking 1.5 seconds before the waiting panel appears.
			this.wait_time += Time.deltaTime;
			if(this.wait_time > 1.5f)
			{
				this.progress ++;
			}
		}
		else if(this.progress == 201)
		{
			this.progress++;

			this.objtray = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Tray"));
			this.objtray.name = "Ui_Tray";
			this.objtray.transform.parent = this.uiCamera.transform;
			this.objtray.transform.localPosition = new Vector3(0.0f, -0.0066f, 0.01208f);
			this.objtray.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0.4f));
			this.objtray.transform.localScale = new Vector3(0.0345f, 0.010f, 0.001f);

			if(Application.systemLanguage == SystemLanguage.Japanese)
			{
				this.common.Printf(-0.015f,-0.003f,"名前をサーバーへ登録しています","PRINT00",1.0f);
				this.common.Printf(-0.015f,-0.005f,"しばらくお待ちください。","PRINT01",1.0f);
			}
			else
			{
				this.common.Printf(-0.015f,-0.003f,"Connecting to the server…","PRINT00",1.0f);
				this.common.Printf(-0.015f,-0.005f,"Please wait for a while…","PRINT01",1.0f);
			}
			
			// The base and the growing line share a position; step 202 resizes and moves the line
			// each frame.
			this.obj_wait_meter_base = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_MeterBase"));
			this.obj_wait_meter_base.name = "Ui_WaitMeterBase";
			this.obj_wait_meter_base.transform.parent = this.uiCamera.transform;
			this.obj_wait_meter_base.transform.localPosition = new Vector3(0.0f, -0.0093f, 0.012f);
			
			this.obj_wait_meter_line = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_WaitMeterLine"));
			this.obj_wait_meter_line.name = "Ui_WaitMeterLine";
			this.obj_wait_meter_line.transform.parent = this.uiCamera.transform;
			this.obj_wait_meter_line.transform.localPosition = new Vector3(0.0f, -0.0093f, 0.012f);

			wait_meter_count = 0.0f;
		}
		else if(this.progress == 202)
		{
			// Width is 0.0002 times the count and the centre sits at -0.0096 plus half the width,
			// so the left edge stays at -0.0096. For example, count 48 gives width 0.0096 and
			// centre -0.0048, and count 96 gives width 0.0192, with the right edge at +0.0096.
			float start_scale_x = 0.0002f;

			float scale_x = start_scale_x * this.wait_meter_count;


			this.obj_wait_meter_line.transform.localScale = new Vector3(scale_x,0.0010f,1.0f);
			this.obj_wait_meter_line.transform.localPosition = new Vector3(-0.0096f + scale_x * 0.5f, -0.0093f, 0.0118f);

			// The count rises after the scale is applied, so each frame draws the previous frame's
			// width. Once it passes 96 the step ends and the count is clamped to 96.
			this.wait_meter_count += Time.deltaTime * 8.0f;
			if(wait_meter_count > 96.0f)
			{
				this.progress ++;

				this.wait_meter_count = 96.0f;

				this.wait_time = 0.0f;
			}

		}
		else if(this.progress == 203)
		{
			this.wait_time += Time.deltaTime;
			if(this.wait_time > 1.0f)
			{
				this.progress++;

				// Removes the waiting panel, the meter parts and both waiting lines before the
				// score is posted.
				GameObject obj_wait = GameObject.Find("Ui_Tray");
				if(obj_wait != null)
				{
					Destroy(obj_wait);
				}
				
				GameObject obj_base = GameObject.Find("Ui_WaitMeterBase");
				if(obj_base != null)
				{
					Destroy(obj_base);
				}
				
				GameObject obj_line = GameObject.Find("Ui_WaitMeterLine");
				if(obj_line != null)
				{
					Destroy(obj_line);
				}
				
				this.ui_maker.Off("PRINT00");
				this.ui_maker.Off("PRINT01");

				this.wait_time = 0.0f;
				// Jumps back to 13 so the first-time path reuses the half-second wait,
				// confirmation panel, Next button and end steps of the posting path, and posts the
				// score just before that.
				this.progress = 13;

				this.common.PostRanking(this.game.HiScoreGet());
			}
		}
	}

	/// <summary>
	/// The caller polls this; it becomes true only when step 7, 17 or 102 finishes.
	/// </summary>
	public bool EndFlgGet()
	{
		return this.end_flg;
	}
}
