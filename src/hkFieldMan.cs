/*
 * Keeps the board as two 13 by 12 arrays of orb type and colour, with row 0 at the top and columns
 * 0 and 11 as walls, and mirrors it onto an orb quad and a ring quad for each inner cell. awake
 * builds the quads; Init fills the top five rows; shotBall breaks orbs by chain, or every orb of
 * one colour when the mystery meter is full, then packs the columns upward; linePull swaps the
 * lowest orb with the held colour, which the next update hands to hkPlayer. update also runs the
 * descent timer. The lowercase awake and update escape the scene's exact-name lookup, so they run
 * only when called directly.
 */
using UnityEngine;

public class hkFieldMan : MonoBehaviour 
{
//----------------------------------------
//	内部定義
//----------------------------------------

public enum FIELD
{
	ROW_MAX		= 13,	// 行数 (0が一番上、12が一番下)
	LINE_MAX	= 12,	// 列数 (0と11は壁)
	INIT_ROW	= 5,	// 開始時に埋まっている行数
	LINK_RAND	= 16,	// リンクオーブの出現率 (1/16)
};

public enum FIELDSTATUS
{
	STOP	= 0,	// 停止
	PLAY	= 1,	// プレイ中
	DELBO	= 2,	// 連鎖を数えた直後 (1フレーム)
	OVER	= 8,	// ゲームオーバー
};

private GameInfo				game;
private hkPlayer				hk_player;
private GameObject				uiCamera;
private AudioSe					audio_se;
private SYSkillerBom			sys_killer_bom;

public int fieldStatus;
public int speedLevel;
public int levelUpCounter;
public int test_disp_flg;
/// <summary>
/// Set by a mystery shot and cleared by SYSMysteryDisp.MysteryDispCalc, not by this class.
/// </summary>
public bool mistery_shot_flg;

// 盤面 (hkBall.BALLTYPE と色 0..3)
public int[,] ball_type		= new int[(int)FIELD.ROW_MAX, (int)FIELD.LINE_MAX];
public int[,] ball_color	= new int[(int)FIELD.ROW_MAX, (int)FIELD.LINE_MAX];

/// <summary>
/// Only columns 1 to 10 get objects and the wall columns stay null, so every loop over these arrays
/// skips columns 0 and 11.
/// </summary>
private GameObject[,] obj_ball	= new GameObject[(int)FIELD.ROW_MAX, (int)FIELD.LINE_MAX];
private GameObject[,] obj_link	= new GameObject[(int)FIELD.ROW_MAX, (int)FIELD.LINE_MAX];

private GameObject objTitleReturn;
private GameObject objNext;

/// <summary>
/// pool_score adds up the orbs broken by chain shots since the last Init or BallBreakEventInit,
/// while pool_delbo holds only the latest shot's count; mystery shots change neither.
/// </summary>
private int pool_score;
private int pool_delbo;
/// <summary>
/// -1 means nothing is waiting; linePull sets it, and update delivers it and resets it.
/// </summary>
private int pull_color = -1;	// 引き寄せたオーブの色 (次の update で持たせる)

Vector2[] newUV = new Vector2[4];

//---------------------------------------------------------------
//	プレイ中 (引き寄せ可能) か
//---------------------------------------------------------------

public bool FieldStatusWeitFlgGet
{
	// Also false during the one-update DELBO state, not only when stopped or over.
	get { return fieldStatus == (int)FIELDSTATUS.PLAY; }
}

//---------------------------------------------------------------
//	タイトルに戻るボタン、次へボタンの表示/非表示
//---------------------------------------------------------------

public void TitleReturnShow(bool flg)
{
	objTitleReturn.GetComponent<Renderer>().enabled = flg;
	objTitleReturn.GetComponent<BoxCollider>().enabled = flg;
}

public bool TitleReturnShowFlgGet()
{
	// Reads only the renderer; TitleReturnShow keeps the collider in step with it.
	return objTitleReturn.GetComponent<Renderer>().enabled;
}

public void NextShow(bool flg)
{
	objNext.GetComponent<Renderer>().enabled = flg;
	objNext.GetComponent<BoxCollider>().enabled = flg;
}

//---------------------------------------------------------------
//	球の表示非表示
//---------------------------------------------------------------

public void BallDispFlgOn()
{
	test_disp_flg = 1;
	BallDraw();
}

public void BallDispFlgOff()
{
	test_disp_flg = 0;
	BallDraw();
}

//---------------------------------------------------------------
//	球の色を変える 
//---------------------------------------------------------------

private void setCellIndex(GameObject obj, int id) 
{
	// The texture is read as a strip of four equal cells side by side, one per colour: id 2 gives
	// u from 0.5 to 0.75. Unity copies the array on assignment, so the one buffer is reused for
	// every cell.
	float u = id * 0.25f;
	newUV[0] = new Vector2(u,0f);
	newUV[1] = new Vector2(u+0.25f,0f);
	newUV[2] = new Vector2(u,1f);
	newUV[3] = new Vector2(u+0.25f,1f);
	obj.GetComponent<MeshFilter>().mesh.uv = newUV;
}

//---------------------------------------------------------------
//	盤面の描画 
//---------------------------------------------------------------

private void BallDraw()
{
	for(int r=0;r<(int)FIELD.ROW_MAX;r++)
	{
		for(int c=1;c<(int)FIELD.LINE_MAX-1;c++)
		{
			// Nothing shows while test_disp_flg is 0; the ring quad shows only over a LINK orb,
			// and the colour is set only on shown cells.
			bool show = (test_disp_flg == 1 && ball_type[r,c] != (int)hkBall.BALLTYPE.NONE);
			obj_ball[r,c].GetComponent<Renderer>().enabled = show;
			obj_link[r,c].GetComponent<Renderer>().enabled = (show && ball_type[r,c] == (int)hkBall.BALLTYPE.LINK);
			if(show) setCellIndex(obj_ball[r,c], ball_color[r,c]);
		}
	}
}

//---------------------------------------------------------------
//	プレハブからカメラの下にオブジェクトを作る 
//---------------------------------------------------------------

private GameObject UiObjMake(string prefab, string name, Vector3 pos, float alpha)
{
	GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/" + prefab));
	obj.name = name;
	// uiCamera must be set before this runs, as awake does first.
	obj.transform.parent = uiCamera.transform;
	obj.transform.localPosition = pos;
	// The alpha comes from the caller: 1 for the orbs, 0.5 for the buttons.
	obj.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, alpha));
	return obj;
}

//---------------------------------------------------------------
//	初期化系の処理 
//---------------------------------------------------------------

public void	awake()
{
	game = Camera.main.GetComponent<GameInfo>();
	hk_player = Camera.main.GetComponent<hkPlayer>();
	// The same object as Camera.main; every quad made here is parented to it.
	uiCamera = GameObject.Find("Main Camera");
	audio_se = Camera.main.GetComponent<AudioSe>();
	sys_killer_bom = Camera.main.GetComponent<SYSkillerBom>();

	//=========================================
    // 盤面の球とリンクオーブの光の輪
    //=========================================

	for(int r=0;r<(int)FIELD.ROW_MAX;r++)
	{
		for(int c=1;c<(int)FIELD.LINE_MAX-1;c++)
		{
			// SYSkillerBom.KillerBomFlgOn と同じ位置
			Vector3 pos = new Vector3((c - 5.5f) * 0.00354f, (9 - r) * 0.00354f, 0.1f);

			// Cells are 0.00354 apart around x = 0: column 1 sits at -0.01593 and column 10 at
			// 0.01593, row 0 at y 0.03186 and row 12 at -0.01062.
			obj_ball[r,c] = UiObjMake("Ui_Ball", "Ui_FieldBall_" + r + "_" + c, pos, 1f);
			obj_link[r,c] = UiObjMake("Ui_Basp", "Ui_FieldBasp_" + r + "_" + c, pos, 1f);
		}
	}

	//=========================================
    // タイトルに戻るボタンと次へボタン (右下)
    //=========================================

	objTitleReturn = UiObjMake("Ui_TitleReturn", "Ui_TitleReturn", new Vector3(0.011f, -0.0265f, 0.011f), 0.5f);
	// Both buttons share one position and start hidden.
	TitleReturnShow(false);

	objNext = UiObjMake("Ui_Next", "Ui_Next", new Vector3(0.011f, -0.0265f, 0.011f), 0.5f);
	NextShow(false);

	// The board is cleared and then drawn hidden, so nothing shows until BallDispFlgOn.
	FieldClear();
	BallDispFlgOff();
}

//---------------------------------------------------------------
//	盤面を空にする (両端は壁)
//---------------------------------------------------------------

private void FieldClear()
{
	for(int r=0;r<(int)FIELD.ROW_MAX;r++)
	{
		for(int c=0;c<(int)FIELD.LINE_MAX;c++)
		{
			ball_type[r,c] = (int)hkBall.BALLTYPE.NONE;
			ball_color[r,c] = 0;
		}
		// The walls are written after the row is cleared, so every row keeps both walls.
		ball_type[r,0] = (int)hkBall.BALLTYPE.WALL;
		ball_type[r,(int)FIELD.LINE_MAX-1] = (int)hkBall.BALLTYPE.WALL;
	}
}

//---------------------------------------------------------------
//	新しい球 (ランダムな色、たまにリンクオーブ)
//---------------------------------------------------------------

private void BallSet(int r, int c)
{
	// Range with int bounds excludes the top value, so colours are 0 to 3 and about one orb in 16
	// is a LINK.
	ball_color[r,c] = Random.Range(0, 4);
	if(Random.Range(0, (int)FIELD.LINK_RAND) == 0)
	{
		ball_type[r,c] = (int)hkBall.BALLTYPE.LINK;
	}else
	{
		ball_type[r,c] = (int)hkBall.BALLTYPE.NORMAL;
	}
}

//---------------------------------------------------------------
//	ゲーム開始時の盤面 (上から5行)
//---------------------------------------------------------------

public void Init(bool flg)
{
	FieldClear();
	// Fills rows 0 to 4. Init does not redraw, so the quads change only at the next BallDraw.
	for(int r=0;r<(int)FIELD.INIT_ROW;r++)
	{
		for(int c=1;c<(int)FIELD.LINE_MAX-1;c++)
		{
			BallSet(r, c);
		}
	}

	fieldStatus = (int)FIELDSTATUS.PLAY;
	levelUpCounter = 60;
	pool_score = 0;
	pool_delbo = 0;
}

//---------------------------------------------------------------
//	連鎖イベントの初期化
//---------------------------------------------------------------

public void BallBreakEventInit()
{
	pool_score = 0;
	pool_delbo = 0;
	pull_color = -1;
	sys_killer_bom.KillerBomInit();
}

//---------------------------------------------------------------
//	列の球の数 (上から途切れず並んでいる)
//---------------------------------------------------------------

private int LineBallCount(int line)
{
	int r = 0;
	// Counts orbs from the top down to the first empty cell, which is where a shot lands; a full
	// column gives 13.
	while(r < (int)FIELD.ROW_MAX && ball_type[r,line] != (int)hkBall.BALLTYPE.NONE)
	{
		r++;
	}
	return r;
}

//---------------------------------------------------------------
//	着弾位置 (一番下の球の下)  hs = 着弾行 + 1
//---------------------------------------------------------------

public void getHitPos(int line, int color, out int hp, out int hs)
{
	hp = line;
	// hs is one past the landing row: for a column holding two orbs, hp is line and hs is 3, and
	// for an empty column hs is 1. color plays no part.
	hs = LineBallCount(line) + 1;
}

//---------------------------------------------------------------
//	球を割る 
//---------------------------------------------------------------

private void BallBreak(int r, int c)
{
	// Only the type is cleared and the colour stays, so every colour check must also check the
	// type.
	ball_type[r,c] = (int)hkBall.BALLTYPE.NONE;
	sys_killer_bom.KillerBomFlgOn(r, c);
}

//---------------------------------------------------------------
//	割れた列を上に詰める 
//---------------------------------------------------------------

private void LineClose()
{
	for(int c=1;c<(int)FIELD.LINE_MAX-1;c++)
	{
		int top = 0;
		for(int r=0;r<(int)FIELD.ROW_MAX;r++)
		{
			if(ball_type[r,c] == (int)hkBall.BALLTYPE.NONE) continue;
			ball_type[top,c] = ball_type[r,c];
			ball_color[top,c] = ball_color[r,c];
			// Compacts each column upward in order; the guard keeps a cell that is already in
			// place from being cleared after it is copied onto itself. Vacated cells keep their
			// old colour.
			if(top != r) ball_type[r,c] = (int)hkBall.BALLTYPE.NONE;
			top++;
		}
	}
}

//---------------------------------------------------------------
//	着弾した所から連鎖 (同じ色かリンクオーブが割れる)
//---------------------------------------------------------------

private int BallChain(int row, int line, int color)
{
	int[] dr = { -1, 1, 0, 0 };
	int[] dc = { 0, 0, -1, 1 };
	// Each cell is pushed at most once because it is broken as it is pushed, so the cell count
	// plus one for the shot always fits.
	int max = (int)FIELD.ROW_MAX * (int)FIELD.LINE_MAX + 1;
	int[] stack_r = new int[max];
	int[] stack_c = new int[max];
	int[] stack_color = new int[max];
	int sp = 0;
	int n = 0;

	// 撃った球もここで割れる
	sys_killer_bom.KillerBomFlgOn(row, line);
	// The shot orb is never written into the board; its empty landing cell only seeds the search
	// with the shot colour.
	stack_r[sp] = row; stack_c[sp] = line; stack_color[sp] = color; sp++;

	while(sp > 0)
	{
		sp--;
		int r = stack_r[sp], c = stack_c[sp], col = stack_color[sp];
		for(int i=0;i<4;i++)
		{
			int nr = r + dr[i], nc = c + dc[i];
			// Only rows are range-checked; columns stay in bounds while line is 1 to 10, because
			// wall cells are neither NORMAL nor LINK and are never entered.
			if(nr < 0 || nr >= (int)FIELD.ROW_MAX) continue;
			int t = ball_type[nr,nc];
			if(t != (int)hkBall.BALLTYPE.NORMAL && t != (int)hkBall.BALLTYPE.LINK) continue;
			// A LINK orb joins whatever its colour and is pushed with its own colour, so the chain
			// goes on in that colour. Shooting 0 into column 2 of 00|10|0d|332 breaks the 0s at
			// (1,2), (1,1) and (0,1), the LINK at (1,3), then the 3s at (1,4) and (0,4): n is 6,
			// with the shot not counted.
			if(t == (int)hkBall.BALLTYPE.NORMAL && ball_color[nr,nc] != col) continue;

			stack_r[sp] = nr; stack_c[sp] = nc; stack_color[sp] = ball_color[nr,nc]; sp++;
			BallBreak(nr, nc);
			n++;
		}
	}
	return n;
}

//---------------------------------------------------------------
//	球の発射 (ミステリー状態なら同じ色の球を全部割る)
//---------------------------------------------------------------

public void shotBall(int line, int color)
{
	int n = 0;

	if(game.MisteryCountFullFlgGet() == true)
	{
		for(int r=0;r<(int)FIELD.ROW_MAX;r++)
		{
			for(int c=1;c<(int)FIELD.LINE_MAX-1;c++)
			{
				// Every orb of the colour in columns 1 to 10 breaks, LINK orbs included, wherever
				// the shot lands.
				if(ball_type[r,c] != (int)hkBall.BALLTYPE.NONE && ball_color[r,c] == color)
				{
					BallBreak(r, c);
					n++;
				}
			}
		}
		game.MisteryCountFullFlgOff();
		game.MisteryCountSet(0);
		// The pools and fieldStatus are left as they were, so a mystery shot never enters DELBO.
		mistery_shot_flg = true;
		game.mistery_bonus_count = n;
		game.MisteryBigSujiNumberSet(n);
		game.MisteryBigSujiDispFlgOn();
		game.MisteryBigSujiDispFlameCountSet(0);
	}else
	{
		// The chain starts where getHitPos says the shot lands; DELBO is entered only when
		// something broke, and pool_delbo is overwritten even with 0.
		n = BallChain(LineBallCount(line), line, color);
		pool_score += n;
		pool_delbo = n;
		if(n > 0) fieldStatus = (int)FIELDSTATUS.DELBO;
	}

	// Packing runs after either kind of break, and the sound plays only when n is above 0.
	LineClose();
	if(n > 0) audio_se.PlaySe(8);
	BallDraw();
}

//---------------------------------------------------------------
//	列の一番下の球と持っている球を入れ替える 
//---------------------------------------------------------------

public void linePull(int line)
{
	// r is the lowest orb's row, or -1 for an empty column.
	int r = LineBallCount(line) - 1;
	// Taking the held colour before the empty check lets an empty column hand that colour straight
	// back at the next update.
	pull_color = game.PlayerColorGet();
	if(r < 0) return;	// 空の列は自分の色が戻る

	int color = ball_color[r,line];
	// The lowest cell becomes a NORMAL orb of the held colour even if it was a LINK, and its old
	// colour is the one handed over: column 0c with 1 held becomes 01, and the player gets 2.
	ball_type[r,line] = (int)hkBall.BALLTYPE.NORMAL;
	ball_color[r,line] = pull_color;
	pull_color = color;
}

//---------------------------------------------------------------
//	プール (スコアと連鎖数) 
//---------------------------------------------------------------

public int getPoolScore()
{
	return pool_score;
}

public void setPoolScore(int score)
{
	pool_score = score;
}

public int getPoolDelbo()
{
	return pool_delbo;
}

public void setPoolDelbo(int delbo)
{
	pool_delbo = delbo;
}

//---------------------------------------------------------------
// 毎フレームの処理 
//---------------------------------------------------------------

public void	update()
{
	sys_killer_bom.KillerBomCalc();

	// 引き寄せた球を持たせる
	if(pull_color >= 0)
	{
		// Delivery waits for update, so the swap and the hand-over happen in separate calls.
		hk_player.player_status = (int)hkPlayer.PLAYERSTATUS.NOBALL;
		hk_player.setHoldBall(pull_color);
		pull_color = -1;
	}

	if(fieldStatus == (int)FIELDSTATUS.DELBO)
	{
		// DELBO lasts one update and drops back to PLAY before the descent step, so the timer
		// still counts down in that same call.
		fieldStatus = (int)FIELDSTATUS.PLAY;
	}

	// フィールドを下げる
	if(fieldStatus == (int)FIELDSTATUS.PLAY)
	{
		// With the counter at 2, the first update leaves it at 1; the second reaches 0, brings the
		// board down and adds the current level's speed to 0.
		game.FieldDownCountSet(game.FieldDownCountGet() - 1);
		if(game.FieldDownCountGet() <= 0)
		{
			// An orb in row 12 ends the game instead of bringing the board down; in OVER this
			// block no longer runs, so the board stays as it is.
			if(BottomBallFlgGet())
			{
				fieldStatus = (int)FIELDSTATUS.OVER;
			}else
			{
				FieldDown();
				game.FieldDownCountSet(game.FieldDownCountGet() + game.FieldSpeedGet(game.OneLevelGet()));
			}
		}
	}

	BallDraw();
}

//---------------------------------------------------------------
// 一番下の行に球があるか
//---------------------------------------------------------------

private bool BottomBallFlgGet()
{
	for(int c=1;c<(int)FIELD.LINE_MAX-1;c++)
	{
		if(ball_type[(int)FIELD.ROW_MAX-1,c] != (int)hkBall.BALLTYPE.NONE) return true;
	}
	return false;
}

//---------------------------------------------------------------
// 全体を1行下げて一番上に新しい行を入れる 
//---------------------------------------------------------------

private void FieldDown()
{
	for(int c=1;c<(int)FIELD.LINE_MAX-1;c++)
	{
		// Copies from the bottom up so that each row is moved before it is overwritten; row 12's
		// content is dropped, and this runs only when row 12 is empty.
		for(int r=(int)FIELD.ROW_MAX-1;r>0;r--)
		{
			ball_type[r,c] = ball_type[r-1,c];
			ball_color[r,c] = ball_color[r-1,c];
		}
		// The new top row is random, with the same colour and LINK odds as at the start.
		BallSet(0, c);
	}
}
}
