/*
 * Shows the staff credit screen as a small state machine that Calc advances one step per call,
 * with Init resetting it and EndFlgGet reporting completion. Step 0 starts a fade-in, prints
 * twenty-five text labels with ids PRINT00 to PRINT24 and adds a translucent backing panel. Step 1
 * waits for the fade-in and shows the title-return button, and step 2 waits for that button and
 * starts a fade-out. Step 3 removes the labels and the panel once the fade-out ends, and step 4
 * sets the end flag.
 */
using UnityEngine;

public class SYSStaffCredit : MonoBehaviour {
	private GameObject		uiCamera;
	private Common			common;
	private SYSscreenFade	sys_screen_fade;
	private UIMaker			ui_maker;
	private hkFieldMan		hk_field_Man;
	private AudioSe			audio_se;

	/// <summary>
	/// Current step; Init resets it so the screen can be shown again.
	/// </summary>
	private int				progress;
	private bool			end_flg;//0: no 1: end

	private GameObject objtray;

	public void Awake(){
		uiCamera = GameObject.Find("Main Camera");
		sys_screen_fade = Camera.main.GetComponent<SYSscreenFade>();
		common = Camera.main.GetComponent<Common>();
		ui_maker = GameObject.Find("UI").GetComponent<UIMaker>();
		hk_field_Man = Camera.main.GetComponent<hkFieldMan>();
		audio_se = Camera.main.GetComponent<AudioSe>();
	}

	public void Init(){
		progress = 0;
		end_flg = false;
	}

	public void Calc(){
		if(progress == 0){
			progress++;

			// The fade-in starts at once; step 1 polls for its result of 1 before showing any
			// button.
			sys_screen_fade.rareScreenFadeSet(0, 1, 32);
			//■■■■開発スタッフ(左)■■■■
			common.Printf(			-0.0070f
				,  0.02065f
				, "STAFF CREDIT"
				, "PRINT00"
				, 0.9f);

			//■プロデューサー
			common.Printf(			-0.0160f
				,  0.0165f
				, "Producer"
				, "PRINT01"
				, 0.9f);

			//■ゲームデザイン
			common.Printf(			-0.0160f
				,  0.0138f
				, "Game designer"
				, "PRINT02"
				, 0.9f);

			//■プログラム
			common.Printf(			-0.0160f
				,  0.0111f
				, "Programmer"
				, "PRINT03"
				, 0.9f);

			//●アートデザイン
			common.Printf(			-0.0160f
				,  0.0084f
				, "Graphic artist"
				, "PRINT04"
				, 0.9f);

			//●アートデザイン
			common.Printf(			-0.0160f
				,  0.00570f
				, "Graphic artist"
				, "PRINT05"
				, 0.9f);

			//●アートデザイン
			common.Printf(			-0.0160f
				,  0.0030f
				, "Graphic artist"
				, "PRINT06"
				, 0.9f);

			//●サウンド
			common.Printf(			-0.0160f
				,  0.0003f
				, "Music Composer"
				, "PRINT07"
				, 0.9f);

			//●サウンド
			common.Printf(			-0.0160f
				, - 0.00105f
				, "& Sound effect"
				, "PRINT08"
				, 0.9f);

			//●オープニングBGM
			common.Printf(			-0.0160f
				, - 0.00375f
				, "Opening BGM"
				, "PRINT09"
				, 0.9f);

			//●演奏
			common.Printf(			-0.0160f
				, -0.00510f
				, "Performed by"
				, "PRINT10"
				, 0.9f);

			//●翻訳
			common.Printf(			-0.0160f
				, -0.00780f
				, "Translation"
				, "PRINT11"
				, 0.9f);

			//●シナリオ
			common.Printf(			-0.0160f
				, -0.01050f
				, "Scenario"
				, "PRINT12"
				, 0.9f);

			//●翻訳
			common.Printf(			-0.0160f
				, -0.01185f
				, "Translation"
				, "PRINT13"
				, 0.9f);

			//プロデューサー(右)
			common.Printf(			-0.0011f
				,  0.0165f
				, "Kenta Mori"
				, "PRINT14"
				, 0.9f);

			// The right-hand column at x -0.0011 reuses the left column's row y values, rows
			// 0.0027 apart, so each entry sits beside its label; left rows with no entry on the
			// right are skipped.
			common.Printf(			-0.0011f
				,  0.0138f
				, "Ryo Fujita"
				, "PRINT15"
				, 0.9f);

			common.Printf(			-0.0011f
				,  0.0111f
				, "Daiki Ueno"
				, "PRINT16"
				, 0.9f);

			common.Printf(			-0.0011f
				,  0.0084f
				, "Shun Ishida"
				, "PRINT17"
				, 0.9f);

			common.Printf(			-0.0011f
				,  0.0057f
				, "Yui Nakano"
				, "PRINT18"
				, 0.9f);

			common.Printf(			-0.0011f
				,  0.0030f
				, "Haruto Sano"
				, "PRINT19"
				, 0.9f);

			common.Printf(			-0.0011f
				,  -0.00105f
				, "Ren Kimura"
				, "PRINT20"
				, 0.9f);

			common.Printf(			-0.0011f
				,  -0.0051f
				, "Ren Kimura"
				, "PRINT21"
				, 0.9f);

			common.Printf(			-0.0011f
				,  -0.0078f
				, "Sota Ikeda"
				, "PRINT22"
				, 0.9f);

			common.Printf(			-0.0011f
				,  -0.0105f
				, "Anna Reed"
				, "PRINT23"
				, 0.9f);

			// The last label sits below both columns at y -0.0153; its id PRINT24 is the last one
			// step 3 switches off.
			common.Printf(			-0.0159f
				,  -0.01530f
				, "Presented by Sample Works Inc.,"
				, "PRINT24"
				, 0.9f);

			// The panel reuses the fade prefab but is renamed Ui_Tray, the name step 3 searches
			// for in order to destroy it.
			objtray = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Fade"));
			objtray.name = "Ui_Tray";
			objtray.transform.parent = uiCamera.transform;
			objtray.transform.localPosition = new Vector3(0.0f,
				0.0020f,
				0.1300f);
			//物体の大きさを決める
			objtray.GetComponent<Renderer>().material.SetColor("_Color",new Color(0.5f, 0.5f, 0.5f, 0.22f));
			// The scale stretches it into a panel behind the text at z 0.13, tinted mid-gray with
			// alpha 0.22 on the line above.
			objtray.transform.localScale = new Vector3( 0.0345f, 0.0400f, 0.0010f);
		}
		else if(progress == 1){
			// Waits for the fade-in to report 1 before offering the title-return button, so no
			// press is taken during the fade.
			if(sys_screen_fade.rareScreenFadeResultGet() == 1){
				progress++;

				hk_field_Man.TitleReturnShow(true);
			}
		}
		else if(progress == 2){
			// Only a press on Ui_TitleReturn moves on; the button is hidden at once so it cannot
			// fire twice.
			if(ui_maker.down == "Ui_TitleReturn"){
				progress++;

				audio_se.PlaySe(5);

				sys_screen_fade.rareScreenFadeSet(1, 1, 32);
				hk_field_Man.TitleReturnShow(false);
			}
		}
		else if(progress == 3){
			// Waits for the fade-out to report 3 before removing the labels; every id printed in
			// step 0 must be listed here, or its text stays on screen.
			if(sys_screen_fade.rareScreenFadeResultGet() == 3){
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
				ui_maker.Off("PRINT11");
				ui_maker.Off("PRINT12");
				ui_maker.Off("PRINT13");
				ui_maker.Off("PRINT14");
				ui_maker.Off("PRINT15");
				ui_maker.Off("PRINT16");
				ui_maker.Off("PRINT17");
				ui_maker.Off("PRINT18");
				ui_maker.Off("PRINT19");
				ui_maker.Off("PRINT20");
				ui_maker.Off("PRINT21");
				ui_maker.Off("PRINT22");
				ui_maker.Off("PRINT23");
				ui_maker.Off("PRINT24");

				GameObject tmpObjForKill = GameObject.Find("Ui_Tray");
				if(tmpObjForKill != null){
					Destroy(tmpObjForKill);
				}
				progress++;
			}
		}
		else if(progress == 4){
			// Progress stays at 4, so every later call sets the flag again until Init resets it.
			end_flg = true;
		}
	}

	// master取得
	public bool EndFlgGet(){
		return (end_flg);
	}
}
