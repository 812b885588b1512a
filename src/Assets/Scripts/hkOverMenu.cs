/*
 * Runs the game-over menu as a per-frame state machine held in mode. active() sets INIT, which
 * ends play, records play count, level, last score and rankings, saves, and resets name entry.
 * SELECT drops the game-over label in with a bounce and slides the Retry and Back to Title buttons
 * in from opposite sides. After a short delay it reads the button name that UIMaker reports as
 * pressed. The chosen button blinks and a screen fade starts; once the fade reports done, the menu
 * hides itself and sets hkGameTask's progress fields for a retry or a return to title.
 */
using UnityEngine;

public class hkOverMenu : MonoBehaviour {
	public enum MENUMODE{
		NONE,
		INIT,
		SELECT,
		DECIDE,
		RETRY,
		GOTITLE,
		END_GOTO_RETRY,
		END_GOTO_TITLE,
	}
	
	private GameObject objGameOver;
	private GameObject objRetry;
	private GameObject objBackToTitle;
	private GameObject uiCamera;
	
	private GameInfo		game;
	private SYSscreenFade	sys_screen_fade;
	private hkGameTask		hk_game_task;
	private SYStitleDisp	sys_title_disp;
	private SYSRankingDisp	sys_ranking_disp;
	private SYSMysteryDisp	sys_mystery_disp;
	private SYSSaveInfo		sys_save_info;
	private SYSNameEntry	sys_name_entry;
	private UIMaker			ui_maker;
	private Common			common;
	private AudioSe			audio_se;
	private AudioSeMysteryLoop	audio_se_mystery_loop;
	
	private hkPlayer		hk_player;
	private hkNextBall		hk_next_ball;
	
	private int sel;
	private int decide;
	private int type;
	private float timer;

	private int blink_scale_sin;
	private int blink_count;
	
	private int touch_pen_flg;
	
	private int game_over_pos_add_x;
	private int game_over_power;

	private float work;
	private float terget;
	
	private int sub_screen_prg;
	private int sub_screen_weit;
	
	/// <summary>
	/// Holds a MENUMODE value as an int; NONE leaves Update idle.
	/// </summary>
	public int mode;
	
	private int status;

	private int touchX;
	private int touchY;

	private int wait_count;
	
	/// <summary>
	/// Lowercase, so Unity does not call it as Awake; it must run before Update leaves NONE. All
	/// three objects start hidden.
	/// </summary>
	public void awake(){
		uiCamera	= GameObject.Find( "Main Camera" );
		
		game			= Camera.main.GetComponent<GameInfo>();
		sys_screen_fade	= Camera.main.GetComponent<SYSscreenFade>();
		hk_game_task	= Camera.main.GetComponent<hkGameTask>();
		sys_title_disp	= Camera.main.GetComponent<SYStitleDisp>();
		sys_ranking_disp= Camera.main.GetComponent<SYSRankingDisp>();
		sys_mystery_disp= Camera.main.GetComponent<SYSMysteryDisp>();
		sys_save_info	= Camera.main.GetComponent<SYSSaveInfo>();
		sys_name_entry	= Camera.main.GetComponent<SYSNameEntry>();
		ui_maker		= GameObject.Find( "UI" ).GetComponent<UIMaker>();
		common			= Camera.main.GetComponent<Common>();
		audio_se		= Camera.main.GetComponent<AudioSe>();

		audio_se_mystery_loop = GameObject.Find( "AudioSeMysteryLoop" ).GetComponent<AudioSeMysteryLoop>();
		
		hk_player		= Camera.main.GetComponent<hkPlayer>();
		hk_next_ball	= Camera.main.GetComponent<hkNextBall>();
		
		objGameOver = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_GameOver"));
		objGameOver.name = "Ui_GameOver";
		objGameOver.transform.parent = uiCamera.transform;
		objGameOver.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color( 0.5f, 0.5f, 0.5f, 1.0f ));
		objGameOver.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0950f);
		GameOverShow( false );
		
		objRetry = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Retry"));
		objRetry.name = "Ui_Retry";
		objRetry.transform.parent = uiCamera.transform;
		objRetry.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color( 0.5f, 0.5f, 0.5f, 1.0f ));
		objRetry.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0950f);
		RetryShow( false );
		
		objBackToTitle = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_BackToTitle"));
		objBackToTitle.name = "Ui_BackToTitle";
		objBackToTitle.transform.parent = uiCamera.transform;
		objBackToTitle.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color( 0.5f, 0.5f, 0.5f, 1.0f ));
		objBackToTitle.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0950f);
		BackToTitleShow( false );
		
		mode	= (int)MENUMODE.NONE;
	}
	

	//---------------
	void BackToTitleShow( bool flg ){
		// Renderer and BoxCollider are switched together, so a hidden button's collider is off
		// too.
		if( flg ){
			objBackToTitle.GetComponent<Renderer>().enabled = true;
			objBackToTitle.GetComponent<BoxCollider>().enabled = true;
		}else{
			objBackToTitle.GetComponent<Renderer>().enabled = false;
			objBackToTitle.GetComponent<BoxCollider>().enabled = false;
		}
	}
	void RetryShow( bool flg ){
		if( flg ){
			objRetry.GetComponent<Renderer>().enabled = true;
			objRetry.GetComponent<BoxCollider>().enabled = true;
		}else{
			objRetry.GetComponent<Renderer>().enabled = false;
			objRetry.GetComponent<BoxCollider>().enabled = false;
		}
	}
	void GameOverShow( bool flg ){
		if( flg ){
			objGameOver.GetComponent<Renderer>().enabled = true;
		}else{
			objGameOver.GetComponent<Renderer>().enabled = false;
		}
	}

	//---------------
	public void Update(){
		
		switch( mode ){
		case (int)MENUMODE.NONE:
			break;
		
		case (int)MENUMODE.INIT:
		{
			// INIT runs once per active() call and moves straight to SELECT.
			game.GamePlayFlgOff();
			game.GameTotalFlameCountAdd();
			
			audio_se_mystery_loop.StopSe();
			
			timer = 30;
			sel = 0;
			// The drop starts at 270, which is y 0.054, with power 16.
			game_over_pos_add_x = 270;
			game_over_power = 16;
			
			RetryShow( false );
			BackToTitleShow( false );
			
			GameOverShow( false );
			
			mode	= (int)MENUMODE.SELECT;
			work = 110.0f;
			terget = 0.0f;
			
			sys_mystery_disp.MysteryDispCancel();
			
			// Play count, level buffer and last score are set before RankingOrderCalc and
			// NandSave, so the saved data includes this game.
			game.PlayCountSet( game.PlayCountGet() + 1 );
			game.AverageLevelBufCalc( game.OneLevelGet() + 1 );
			game.LastScoreSet( game.ScoreGet() );
			
			sub_screen_prg = 0;
			sub_screen_weit = 0;
			sys_ranking_disp.RankingOrderCalc( true );
			sys_save_info.NandSave();
			
			sys_name_entry.Init();
			
			wait_count = 0;
			break;
		}
		case (int)MENUMODE.SELECT:
		{
			// Integer division makes the first steps subtract 16×2/20 = 1, more as power grows.
			// Below 30 the value clamps and power becomes −30, so the next step adds 3 (to 33).
			// Power then climbs back through zero, so the label rises, slows and falls again, a
			// bounce that re-clamps at 30. y = value × 0.0002.
			game_over_pos_add_x -= game_over_power*2 / 20;
			game_over_power++;
			if( game_over_pos_add_x < 30 ){
				game_over_pos_add_x = 30;
				game_over_power = -30;
			}
			
			float tmp_ofs_x;
			float tmp_ofs_y;
			tmp_ofs_x	= 0.0f;
			tmp_ofs_y	= (float)game_over_pos_add_x;
			tmp_ofs_x *= 0.0002f;
			tmp_ofs_y *= 0.0002f;
			objGameOver.transform.localPosition = new Vector3(tmp_ofs_x, tmp_ofs_y, 0.0950f);
			GameOverShow( true );
			
			if( game.HiScoreFlgGet() ){
				sys_name_entry.Calc();
			}
			
			
			touchX	= 0;
			touchY	= 0;
			
			// Common's helper moves work toward terget (0). Retry's x is work × 0.0015 and Back to
			// Title's is its negative, so they start at ±0.165 and meet at 0.
			work = common.H_Calc_Trace_Idast_1d_Calc( work, terget, 0.120f );
			float tmp_ofs_x_retry = work;
			float tmp_ofs_y_retry = -0.007f;
			tmp_ofs_x_retry *= 0.0015f;
			objRetry.transform.localPosition = new Vector3(tmp_ofs_x_retry, tmp_ofs_y_retry, 0.0950f);
			float tmp_ofs_x_backToTitle = -work;
			float tmp_ofs_y_backToTitle = -0.013f;
			tmp_ofs_x_backToTitle *= 0.0015f;
			objBackToTitle.transform.localPosition = new Vector3(tmp_ofs_x_backToTitle, tmp_ofs_y_backToTitle, 0.0950f);
			RetryShow( true );
			BackToTitleShow( true );
			
			//----
			if( wait_count > 45 ){
				if( ui_maker.down == "Ui_BackToTitle" ){
					audio_se.PlaySe( 5 );
					mode	= (int)MENUMODE.GOTITLE;
				}
				
				if( ui_maker.down == "Ui_Retry" ){
					audio_se.PlaySe( 5 );
					mode	= (int)MENUMODE.RETRY;
				}
			}
			if( wait_count < 200 ){
				wait_count++;
			}
			//----
			
			break;
		}
		case (int)MENUMODE.RETRY:
			// Only remainders 4 and 5 of 6 show the button: 2 frames on, 4 off. timer counts down
			// from INIT's 30, so the fade starts on the 31st frame.
			blink_count++;
			if( (blink_count % 6) > 3 ){
				RetryShow( true );
			}else{
				RetryShow( false );
			}
			
			timer--;
			if( timer < 0 ){
				sys_screen_fade.rareScreenFadeSet( 1, 1, 32 );
				mode	= (int)MENUMODE.END_GOTO_RETRY;
			}
			
			break;
		case (int)MENUMODE.GOTITLE:
			blink_count++;
			if( (blink_count % 6) > 3 ){
				BackToTitleShow( true );
			}else{
				BackToTitleShow( false );
			}
			
			timer--;
			if( timer < 0 ){
				sys_screen_fade.rareScreenFadeSet( 1, 1, 32 );
				mode	= (int)MENUMODE.END_GOTO_TITLE;
			}
			
			break;
		case (int)MENUMODE.END_GOTO_RETRY:
			// Nothing changes until the fade reports 3. Reset then refills the next-ball queue for
			// the new game before a fade with first argument 0 starts and test_prog becomes 2.
			if( sys_screen_fade.rareScreenFadeResultGet() == 3 ){
				RetryShow( false );
				BackToTitleShow( false );
				
				GameOverShow( false );
				mode	= (int)MENUMODE.NONE;
				
				hk_next_ball.Reset();
				
				sys_screen_fade.rareScreenFadeSet( 0, 1, 32 );
				hk_game_task.test_prog		= 2;
			}
			break;
		case (int)MENUMODE.END_GOTO_TITLE:
			// The title path sets test_prog 1 and game_prg 0, reinitialises the title display and
			// hides the player ball and guide bar.
			if( sys_screen_fade.rareScreenFadeResultGet() == 3 ){
				RetryShow( false );
				BackToTitleShow( false );
				
				GameOverShow( false );
				mode	= (int)MENUMODE.NONE;
				
				hk_game_task.test_prog		= 1;
				hk_game_task.game_prg		= 0;
				sys_title_disp.TitleDispInit();
				
				//---------
				hk_player.PlayerBallShow( false );
				hk_player.GuideBar_show( false );
			}
			break;
		}
	}
	
	//---------------
	public void active(){
		// Starts the menu; the next Update runs INIT.
		mode = (int)MENUMODE.INIT;
	}
}
