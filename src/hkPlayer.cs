/*
 * Drives the player's launcher ball: it builds a ball sprite, a two-part aiming guide and a
 * surround effect under the main camera, and each frame reads touch flicks to move across ten
 * lanes, pull rows or fire. awake() must run first, because it looks up the shared GameInfo,
 * hkFieldMan, Common and audio components and then calls Init(). update() is called from outside
 * each frame and calls control() before placing the sprites. player_status is the shared state:
 * control() sets SHOTREQUEST or PULLLINE, update() moves SHOT to SHOTHIT, and setHoldBall()
 * accepts a color only in NOBALL.
 */
using UnityEngine;

public class hkPlayer : MonoBehaviour 
{
//----------------------------------------
//	内部定義
//----------------------------------------

public enum PLAYERSTATUS//バルーンのモード
{
	WAIT = 0,		// どの込み中
	NOBALL,			// 球無し
	BALLHOLD,		// 球有り
	SHOTREQUEST,	// 発射要求
	SHOT,			// 発射中
	/// <summary>
	/// update() enters this state itself once a SHOT ball reaches targetPos_y, and hides the ball,
	/// guide and effect while it lasts.
	/// </summary>
	SHOTHIT,		// 発射中着弾
	PULLLINE,		// 残り列引き寄せ中
	FREEZE,			// フリーズ状態
	OVER,			// バルーン停止
	MAX,
	
};
private GameInfo				game;
private hkFieldMan				hk_field_Man;
private GameObject				uiCamera;
private Common					common;
private AudioSe					audio_se;
private AudioSeMysteryLoop		audio_se_mystery_loop;
private hkGameTask				hk_game_task;
private UIMaker					ui_maker;
private SYSnumber 				sys_number;

/// <summary>
/// Lane index in 0..9: control() keeps a flick from moving it below 0 or above 9, and update()
/// multiplies it by 16 to get the ball's x.
/// </summary>
public int currentLine;
private int currentLine_old = 4;
/// <summary>
/// Holds a PLAYERSTATUS value as an int, so every comparison casts the enum.
/// </summary>
public int player_status;

/// <summary>
/// Cooldown in frame units: while above 0.0001 control() only counts it down, and no shot or pull
/// is accepted.
/// </summary>
private float 	freezeCount;

// 球周りのエフェクト
private bool 	ball_surround_eff_flg;
/// <summary>
/// Ramps between 2200 and 4096 and is used only as a threshold: the effect is drawn while it
/// exceeds 2300.
/// </summary>
private int 	ball_surround_eff_scale;
private int 	ball_surround_eff_anime_id;
private int 	ball_surround_eff_anime_wait;

/// <summary>
/// Outside SHOT, update() resets both of these to the lane's x and to 16 each frame, so a shot
/// always starts from y = 16.
/// </summary>
public int pos_x;
public float pos_y;
/// <summary>
/// Set through setHitPos() in screen units; only targetPos_y is read here, as the point where a
/// shot ends.
/// </summary>
int targetPos_x;
int targetPos_y;

private GameObject 	obj_currentBall;
private GameObject 	obj_GuideBar_base;
private GameObject 	obj_GuideBar_arrow;
private GameObject 	res_main_ball_surround_eff;
	
/// <summary>
/// Scratch UV array reused by all three UV setters; each one rewrites all four corners for ids 0 to
/// 3 before assigning it.
/// </summary>
Vector2[] newUV = new Vector2[4];

/// <summary>
/// Init() sets these: PLAYER_OFFSET_X = 24 - 104 = -80, and GUIDEOFFSET = 72 - 72 = 0, since
/// FX32_CONST returns its input.
/// </summary>
int PLAYER_OFFSET_X;
int PLAYER_OFFSET_Y;
int GUIDEOFFSET;

float player_ball_mystery_rot;

float anime;

private Vector3 tmp_local_ball_pos;
private int pull_weit_count;
//---------------------------------------------------------------
//	演算ヘルパー(int固定小数点冗談)
//---------------------------------------------------------------
public int FX32_CONST(int val)
{
	// Identity conversion, so the offsets in Init() are plain integers.
	return val;
}

//---------------------------------------------------------------
//	球の表示非表示  
//---------------------------------------------------------------

public void PlayerBallShow(bool flg)
{
	obj_currentBall.GetComponent<Renderer>().enabled = flg;
}

//---------------------------------------------------------------
// 先が示す太さのガイド等々の表示/非表示
//---------------------------------------------------------------

public void GuideBar_show(bool flg)
{
	obj_GuideBar_base.GetComponent<Renderer>().enabled = flg;
	obj_GuideBar_arrow.GetComponent<Renderer>().enabled = flg;
}

//---------------------------------------------------------------
// 球周りのエフェクトの表示/非表示
//---------------------------------------------------------------

private void BallSurroundEff_show(bool flg)
{
	res_main_ball_surround_eff.GetComponent<Renderer>().enabled = flg;
}

//---------------------------------------------------------------
//	球の色を変える 
//---------------------------------------------------------------

private void setCellIndex(int id) 
{
	// The texture holds four cells side by side; id picks a quarter of the u range over the full
	// height, e.g. id 2 maps u 0.50 to 0.75.
	if(id == 0)
	{
		newUV[0] = new Vector2(0.00f,0f);
		newUV[1] = new Vector2(0.25f,0f);
		newUV[2] = new Vector2(0.00f,1f);
		newUV[3] = new Vector2(0.25f,1f);
	}else
	if(id == 1)
	{
		newUV[0] = new Vector2(0.25f,0f);
		newUV[1] = new Vector2(0.50f,0f);
		newUV[2] = new Vector2(0.25f,1f);
		newUV[3] = new Vector2(0.50f,1f);
	}else
	if(id == 2)
	{
		newUV[0] = new Vector2(0.50f,0f);
		newUV[1] = new Vector2(0.75f,0f);
		newUV[2] = new Vector2(0.50f,1f);
		newUV[3] = new Vector2(0.75f,1f);
	}else
	if(id == 3)
	{
		newUV[0] = new Vector2(0.75f,0f);
		newUV[1] = new Vector2(1.00f,0f);
		newUV[2] = new Vector2(0.75f,1f);
		newUV[3] = new Vector2(1.00f,1f);
	}
	obj_currentBall.GetComponent<MeshFilter>().mesh.uv = newUV;
}

//---------------------------------------------------------------
//	球の(アニメーションで使う)ガイドの矢印の絵を差し替え 
//---------------------------------------------------------------

private void setCellIndex_GuideBar(int id) 
{
	// Insets each cell by 0.04 on both sides, so id 1 uses u 0.29 to 0.46 instead of 0.25 to 0.50.
	float ss = 0.040f;
	
	if(id == 0)
	{
		newUV[0] = new Vector2(0.00f+ss,0f);
		newUV[1] = new Vector2(0.25f-ss,0f);
		newUV[2] = new Vector2(0.00f+ss,1f);
		newUV[3] = new Vector2(0.25f-ss,1f);
	}else
	if(id == 1)
	{
		newUV[0] = new Vector2(0.25f+ss,0f);
		newUV[1] = new Vector2(0.50f-ss,0f);
		newUV[2] = new Vector2(0.25f+ss,1f);
		newUV[3] = new Vector2(0.50f-ss,1f);
	}else
	if(id == 2)
	{
		newUV[0] = new Vector2(0.50f+ss,0f);
		newUV[1] = new Vector2(0.75f-ss,0f);
		newUV[2] = new Vector2(0.50f+ss,1f);
		newUV[3] = new Vector2(0.75f-ss,1f);
	}else
	if(id == 3)
	{
		newUV[0] = new Vector2(0.75f+ss,0f);
		newUV[1] = new Vector2(1.00f-ss,0f);
		newUV[2] = new Vector2(0.75f+ss,1f);
		newUV[3] = new Vector2(1.00f-ss,1f);
	}
	
	obj_GuideBar_arrow.GetComponent<MeshFilter>().mesh.uv = newUV;
	
	// The base reuses the arrow's cell but only the bottom 30% of its height (v 0 to 0.3).
	if(id == 0)
	{
		newUV[0] = new Vector2(0.00f+ss,0f);
		newUV[1] = new Vector2(0.25f-ss,0f);
		newUV[2] = new Vector2(0.00f+ss,0.3f);
		newUV[3] = new Vector2(0.25f-ss,0.3f);
	}else
	if(id == 1)
	{
		newUV[0] = new Vector2(0.25f+ss,0f);
		newUV[1] = new Vector2(0.50f-ss,0f);
		newUV[2] = new Vector2(0.25f+ss,0.3f);
		newUV[3] = new Vector2(0.50f-ss,0.3f);
	}else
	if(id == 2)
	{
		newUV[0] = new Vector2(0.50f+ss,0f);
		newUV[1] = new Vector2(0.75f-ss,0f);
		newUV[2] = new Vector2(0.50f+ss,0.3f);
		newUV[3] = new Vector2(0.75f-ss,0.3f);
	}else
	if(id == 3)
	{
		newUV[0] = new Vector2(0.75f+ss,0f);
		newUV[1] = new Vector2(1.00f-ss,0f);
		newUV[2] = new Vector2(0.75f+ss,0.3f);
		newUV[3] = new Vector2(1.00f-ss,0.3f);
	}
	
	obj_GuideBar_base.GetComponent<MeshFilter>().mesh.uv = newUV;
}

//---------------------------------------------------------------
//	球周りのエフェクトの演算 
//---------------------------------------------------------------

private void setCellIndex_BallSurroundEff(int id) 
{
	if(id == 0)
	{
		newUV[0] = new Vector2(0.00f,0f);
		newUV[1] = new Vector2(0.25f,0f);
		newUV[2] = new Vector2(0.00f,1f);
		newUV[3] = new Vector2(0.25f,1f);
	}else
	if(id == 1)
	{
		newUV[0] = new Vector2(0.25f,0f);
		newUV[1] = new Vector2(0.50f,0f);
		newUV[2] = new Vector2(0.25f,1f);
		newUV[3] = new Vector2(0.50f,1f);
	}else
	if(id == 2)
	{
		newUV[0] = new Vector2(0.50f,0f);
		newUV[1] = new Vector2(0.75f,0f);
		newUV[2] = new Vector2(0.50f,1f);
		newUV[3] = new Vector2(0.75f,1f);
	}else
	if(id == 3)
	{
		newUV[0] = new Vector2(0.75f,0f);
		newUV[1] = new Vector2(1.00f,0f);
		newUV[2] = new Vector2(0.75f,1f);
		newUV[3] = new Vector2(1.00f,1f);
	}
	
	res_main_ball_surround_eff.GetComponent<MeshFilter>().mesh.uv = newUV;
}

//---------------------------------------------------------------
//	球周りのエフェクトのアニメーション演算 
//---------------------------------------------------------------

private void BallSurroundEffAnimeCalc()
{
	// Shows the current cell before counting: the counter reaches 4 on the fourth call, so each
	// cell lasts four calls and ids cycle 0, 1, 2, 3, 0.
	setCellIndex_BallSurroundEff(ball_surround_eff_anime_id);
	ball_surround_eff_anime_wait++;
	if(ball_surround_eff_anime_wait > 3)
	{
		ball_surround_eff_anime_wait = 0;
		ball_surround_eff_anime_id++;
		if(ball_surround_eff_anime_id > 3)ball_surround_eff_anime_id =0;
		}
}

//---------------------------------------------------------------
//	初期化系の処理 
//---------------------------------------------------------------

public void	awake()
{
	//先に動かなければいけない……
	game = Camera.main.GetComponent<GameInfo>();
	// Every lookup but the mystery loop audio and UI comes from components on Camera.main, which
	// must exist before this runs.
	hk_field_Man = Camera.main.GetComponent<hkFieldMan>();
	uiCamera = GameObject.Find("Main Camera");
	common = Camera.main.GetComponent<Common>();
	audio_se = Camera.main.GetComponent<AudioSe>();
		audio_se_mystery_loop = GameObject.Find("AudioSeMysteryLoop").GetComponent<AudioSeMysteryLoop>();
	hk_game_task = Camera.main.GetComponent<hkGameTask>();	
	ui_maker = GameObject.Find("UI").GetComponent<UIMaker>();
	sys_number = Camera.main.GetComponent<SYSnumber>();
	
	//=========================================
    // １個目の球…… 
    //=========================================

	obj_currentBall = (GameObject)Instantiate( 
							Resources.Load("Prefabs/Ui_Ball")
						);
	obj_currentBall.name="Ui_Ball";		//後で消す必要が有る場合忘れないため……

	// Parenting to the camera makes every later localPosition a camera-relative offset, which is
	// what update() writes.
	obj_currentBall.transform.parent = uiCamera.transform; 
	obj_currentBall.transform.localPosition = new Vector3(0,0,0.1f);
		obj_currentBall.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));
	// Starts on cell 0 and hidden; update() shows it and sets the real color once the field
	// display flag is on.
	setCellIndex(0);
	PlayerBallShow(false);

		
	//=========================================
    // ガイドラインと、その先に付いているアーム部分 
    //=========================================

	obj_GuideBar_base = (GameObject)Instantiate( 
							Resources.Load("Prefabs/Ui_Line")
						);
	obj_GuideBar_base.name="Ui_Line";	

	obj_GuideBar_base.transform.parent = uiCamera.transform; 
	obj_GuideBar_base.transform.localPosition = new Vector3(0,0,0.1f);
	// Only the base gets this thin, tall scale; the arrow keeps the prefab's scale.
	obj_GuideBar_base.transform.localScale = new Vector3(0.0031f,0.0525f,0.001f);//  線の太さ……
	obj_GuideBar_base.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));

	obj_GuideBar_arrow = (GameObject)Instantiate( 
							Resources.Load("Prefabs/Ui_Line")
						);
	obj_GuideBar_arrow.name="Ui_Line";	

	obj_GuideBar_arrow.transform.parent = uiCamera.transform; 
	obj_GuideBar_arrow.transform.localPosition = new Vector3(0,0,0.1f);
	obj_GuideBar_arrow.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));

	// Both guide parts start hidden, textured with cell 0 until setHoldBall() picks the ball's
	// color.
	GuideBar_show(false);
	setCellIndex_GuideBar(0);

	//=========================================
    // 球周りのエフェクト 
    //=========================================

	res_main_ball_surround_eff = (GameObject)Instantiate( 
							Resources.Load("Prefabs/Ui_Basp")
						);
	res_main_ball_surround_eff.name="Ui_Basp";	

	res_main_ball_surround_eff.transform.parent = uiCamera.transform; 
	res_main_ball_surround_eff.transform.localPosition = new Vector3(0,0,0.1f);
	res_main_ball_surround_eff.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));

	BallSurroundEff_show(false);
	setCellIndex_BallSurroundEff(0);

	// Init() reads common, so it has to follow the lookups above.
	Init();

}
	
//---------------------------------------------------------------
//---------------------------------------------------------------

public void 	Init()
{
	// Lane 4 of 0..9, with no ball held until setHoldBall() is called.
	player_status = (int)PLAYERSTATUS.NOBALL;
	currentLine = 4;
	pos_x = common.SCRX(currentLine*16);
	pos_y = common.SCRY(248);
	freezeCount		= 0;

	ball_surround_eff_flg = false;
	// The floor of the effect's ramp, 100 below the 2300 visibility threshold, so the effect
	// starts hidden.
	ball_surround_eff_scale = 2200;

	PLAYER_OFFSET_X = FX32_CONST(24) - 104;
	PLAYER_OFFSET_Y = 10;
	GUIDEOFFSET 	= FX32_CONST(72) - 72;
}

		/// <summary>
		/// Latches one action per touch gesture; cleared only when all touches lift or common
		/// reports no flick.
		/// </summary>
		bool test_flg;
//---------------------------------------------------------------
// エンドレスギャラクシーの update
//---------------------------------------------------------------

	public void	update()
	{
		//設置手法の関係上。どうしてもこの位置なので、ここで……
		BallSurroundEffAnimeCalc();

		
		// While the field display flag is 0, everything is hidden and input is not read at all.
		if(hk_field_Man.test_disp_flg == 0) 
		{
			PlayerBallShow(false);
			GuideBar_show(false);
			BallSurroundEff_show(false);
			return;
		}
		
		control();
	
		int pos_y;
		int pos_x;
		int px=0;
		int py=0;
		
		int offset_y = 20;		
		// For lane 4 this gives 64; the SHOT branch uses the field pos_x instead.
		pos_x = currentLine * 16;

		switch(player_status)
		{
		case (int)PLAYERSTATUS.SHOTHIT:
		
			PlayerBallShow(false);
			GuideBar_show(false);
			BallSurroundEff_show(false);
			break;
			
		case (int)PLAYERSTATUS.SHOT:
			// Moves up at 90 units per second (1.5 per frame at 60 fps); y is negated, so a
			// falling pos_y raises the ball on screen.
			if(this.pos_y>targetPos_y)
			{
				this.pos_y = this.pos_y - (Time.deltaTime*1.5f*60);
				float xx,yy;
				xx = PLAYER_OFFSET_X + this.pos_x;
				yy = -this.pos_y + PLAYER_OFFSET_Y;
					// 0.00022 maps screen units to camera-local x; y uses common.scale_y instead.
					xx = xx*0.00022f;
					yy = yy*common.scale_y;
				obj_currentBall.transform.localPosition = new Vector3(xx+common.offset_x,yy,0.1f);
			}else
			{
				player_status = (int)PLAYERSTATUS.SHOTHIT;
			}

			break;

		default:
			offset_y = 16;
			pos_x = currentLine * 16;
			pos_y=offset_y;

			this.pos_y = pos_y;
			this.pos_x = pos_x;
			
			PlayerBallShow(true);
			float x,y;
			// For lane 4: px = -80 + 64 = -16 and py = -16 + 10 = -6, giving x = -0.00352 +
			// common.offset_x and y = -6 * scale_y.
			px = PLAYER_OFFSET_X + pos_x;
			py = -pos_y + PLAYER_OFFSET_Y;
			x = (float)px*0.00022f;
			y = (float)py*common.scale_y;
			x = x+common.offset_x;
			obj_currentBall.transform.localPosition = new Vector3(x,y,0.1f);
			// Recolors the ball every frame from GameInfo, so a change of the stored color shows
			// without calling setHoldBall().
			setCellIndex(game.PlayerColorGet());
			
			#region アニメーションガイドの部分表示
			//画面真ん中の下だけど…… （画面の解像度変えると使えなくなるらしい）
			float px2 = GUIDEOFFSET + PLAYER_OFFSET_X + pos_x;
				float py2 = 128;
			px2 = px2*0.00022f;
			py2 = py2*common.scale_y;
				py2 = 3 * 0.001f;
			
			obj_GuideBar_base.transform.localPosition = new Vector3(px2+common.offset_x,py2,0.105f);
			// The arrow sits slightly nearer the camera than the base (z 0.103 vs 0.105) and
			// slides from -0.019 to +0.021 above it.
			obj_GuideBar_arrow.transform.localPosition = new Vector3(px2+common.offset_x,py2+(anime-0.019f),0.103f);
			
			// Grows 0.1 per second and wraps past 0.04, so the arrow slide repeats about every 0.4
			// seconds.
			anime+=Time.deltaTime*0.1f;
			if(anime> 0.040f)
			{
				anime = 0;
			}
			#endregion 
			
			GuideBar_show(true);
	
			//--------------------------------------
			//ミステリーボールの時のエフェクト 
			//--------------------------------------

			if(game.MisteryCountFullFlgGet() == true)//ミステリー状態
			{
				// Spins 800 degrees per second clockwise, keeping the angle in -180..180 by adding
				// 360 once it passes -180.
				obj_currentBall.transform.localEulerAngles = new Vector3(0,0,player_ball_mystery_rot);
				player_ball_mystery_rot-=Time.deltaTime*800.0f;
				if(player_ball_mystery_rot < -180.0f)player_ball_mystery_rot += 360.0f;
			}else
			{
				// Resets the rotation once when mystery ends, instead of writing it every frame.
				if(player_ball_mystery_rot != 0)
				{
					player_ball_mystery_rot = 0;
					obj_currentBall.transform.localEulerAngles = new Vector3(0,0,0);
				}
			}

			res_main_ball_surround_eff.transform.localPosition = new Vector3(x,y+0.0017f,0.1f);
		
			// The test runs before this frame's ramp step, so the effect appears one frame after
			// the flag turns on, and after it turns off, it takes nine steps of 200 from 4096 to
			// drop below 2300.
			if(ball_surround_eff_scale>2300)
			{
				BallSurroundEff_show(true);
			}else
			{
				BallSurroundEff_show(false);
			}

			
			if(ball_surround_eff_flg == false)
			{
				ball_surround_eff_scale-=(100*2);
				if(ball_surround_eff_scale<2200)ball_surround_eff_scale=2200;
				
				}else
			if(ball_surround_eff_flg == true)
			{
				ball_surround_eff_scale+=(100*2);
				if(ball_surround_eff_scale>(4096))ball_surround_eff_scale=4096;
			}
			break;
		}
		
		// Sets the flag after the switch, so the ramp above uses the previous frame's mystery
		// state.
		if(game.MisteryCountFullFlgGet() == true)//ミステリー状態
		{
			BallSurroundEffFlgOn();
		}else
		{
			BallSurroundEffFlgOff();
		}
		
		}

//=================================


//---------------------------------------------------------------
// コントロール 
//---------------------------------------------------------------

private void control()
{
	bool shot = false;
	bool pull = false;
	
	// OVER ignores all input, and the cooldown is not counted down either.
	if(player_status == (int)PLAYERSTATUS.OVER)return;

	for(int i=0;i<Input.touchCount;i++)
	{
		// Only Began and Moved touches count; stationary or ending touches cannot trigger
		// anything.
		if(	(Input.GetTouch(i).phase != TouchPhase.Moved)
			&&(Input.GetTouch(i).phase != TouchPhase.Began))continue;
		
		Vector2 delta = Input.GetTouch (i).deltaPosition;
		if(i==0)
		{
			//フリックしようよ……
			common.delta_buf_x[0] = delta.x;
			common.delta_buf_y[0] = delta.y;
		}

		// Lane moves and pulls are skipped during SHOT and SHOTHIT, but the upward-flick check
		// below still runs in those states.
		if(player_status != (int)PLAYERSTATUS.SHOT && player_status != (int)PLAYERSTATUS.SHOTHIT)
		{
		if(test_flg == false)	
		{
			if(common.FlickLeftFlgGet() == true)
			{
				currentLine--;
				test_flg = true;
				
				// At lane 0 a left flick gives -1, so no move sound plays, and common.hkMax with 0
				// sets the result.
				if(currentLine >= 0)	audio_se.PlaySe((int)AudioSe.SeName.Se_CursorMove);
				currentLine = common.hkMax(currentLine,0);
					
			}else
			if(common.FlickRightFlgGet() == true)
			{
				currentLine++;
				test_flg = true;
				
				if(currentLine <= 9)	audio_se.PlaySe((int)AudioSe.SeName.Se_CursorMove);
				currentLine = common.hkMin(currentLine,9);
			}
		}
				
		if(test_flg == false)	
		{
			if(common.FlickPullFlgGet() == true)
			{
				test_flg = true;				
				pull = true;
			}	
		}
		
		}

		if(test_flg == false)		
		{
			if(common.FlickUpFlgGet() == true)
			{
					test_flg = true;
						shot = true;		
			}
		}
	}

	// With no touches, the latch and the whole delta history are cleared, so a new gesture starts
	// from zero.
	if(Input.touchCount == 0)
	{
		test_flg = false;
		common.delta_buf_x[0] = 0;
		common.delta_buf_y[0] = 0;
		common.delta_buf_x[1] = 0;
		common.delta_buf_y[1] = 0;
		common.delta_buf_x[2] = 0;
		common.delta_buf_y[2] = 0;
	}

	if(common.FlickNotFlgGet() == true)
	{
		test_flg = false;
	}
	common.delta_buf_x[2] = common.delta_buf_x[1];
	common.delta_buf_y[2] = common.delta_buf_y[1];
	common.delta_buf_x[1] = common.delta_buf_x[0];
	common.delta_buf_y[1] = common.delta_buf_y[0];
	
	if(freezeCount <= 0.0001f)
	{

		// ミステリーボールで、「フルにする」場合はスタートとかも出来ない 
		if(game.MisteryCountFullFlgGet() == true
			&&game.MisteryFullCountGet() == 0){}else
		{
		if(shot == true)
		{
			shot = false;
			
			audio_se.PlaySe((int)AudioSe.SeName.Se_Shot);
			
			// control() only requests the shot; it does not check that a ball is held or that
			// player_status is not already SHOT.
			player_status = (int)PLAYERSTATUS.SHOTREQUEST;
			
			// With 0 or 1 balls in stock the longer no-stock wait is used, otherwise WEIT_COUNT.
			if(game.NextBallCountGet() == 0)
			{
				freezeCount = (int)GameInfo.PARAM_PLAYER_FREEZE.WEIT_COUNT_NO_STOK;
			}else	
			if(game.NextBallCountGet() == 1)
			{
				freezeCount = (int)GameInfo.PARAM_PLAYER_FREEZE.WEIT_COUNT_NO_STOK;
			}else
			{
				freezeCount = (int)GameInfo.PARAM_PLAYER_FREEZE.WEIT_COUNT;
			}

		}
		
		// A pull needs the field to report its wait state; the cooldown of 5 then lasts about 5 /
		// 55 = 0.09 seconds.
		if(hk_field_Man.FieldStatusWeitFlgGet == true)
		if(pull == true)
		{
			pull = false;
			player_status = (int)PLAYERSTATUS.PULLLINE;
			freezeCount = 5;

			//ライン引き寄せSE
			audio_se.PlaySe((int)AudioSe.SeName.Se_PullLine);
		}
		}
	}else
	{
		// Counts down 55 units per second, about 0.92 per frame at 60 fps, so the frame-count
		// constants still last about that many frames.
		freezeCount-=Time.deltaTime*55.0f; //何フレームか前の使っていた…… ここは兎も角、本体実装当時は60fpsだったはずだし……
	}


}

//---------------------------------------------------------------
// 球の状態が、nobill の時に呼ばれる関数 ……
//---------------------------------------------------------------

	public void	setHoldBall(int color)
	{
		// Accepts only colors 0 to 3, and only in NOBALL, so repeat calls while a ball is held are
		// ignored.
		if(player_status != (int)PLAYERSTATUS.NOBALL)return;
		if(color<0 || color >3)return;

		

		game.PlayerColorSet(color);
		player_status = (int)PLAYERSTATUS.BALLHOLD;
		
		// Only the guide is recolored here; update() recolors the ball on its next frame.
		setCellIndex_GuideBar(game.PlayerColorGet());
	}
//---------------------------------------------------------------
// ヒットポジションを外部から設定する
//---------------------------------------------------------------

public void	setHitPos(int tpos_x,int tpos_y)
{
		// Both are converted through common's screen mapping; update() compares targetPos_y
		// against pos_y to end a shot.
		targetPos_y = common.SCRY(tpos_y);
		targetPos_x = common.SCRX(tpos_x);
	
	
}
//---------------------------------------------------------------
//	実際に発射要求処理  
//---------------------------------------------------------------
	private void shotBall()
	{
		
		}

//---------------------------------------------------------------
//	球の回りのエフェクトを出現させる 
//---------------------------------------------------------------
	private void BallSurroundEffFlgOn()
	{
		// update() reads this flag through its scale ramp, so the effect appears a frame later,
		// not at once.
		ball_surround_eff_flg = true;
	}

public void BallSurroundEffFlgOff()
{
	ball_surround_eff_flg = false;
}
}
