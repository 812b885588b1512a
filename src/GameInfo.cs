/*==========================================================================================

	画面遷移、カーソル位置、タッチ位置などゲーム全体の情報を管理

==========================================================================================*/
using UnityEngine;

/// <summary>
/// Holds one shared GAME_INFO value plus a rolling level buffer, which other components read and
/// write through paired Set/Get and FlgOn/FlgOff methods, while Update advances the per-frame
/// counters and timers.
/// </summary>
public class GameInfo : MonoBehaviour {
	//ミステリーカウント数
	enum PARAM_MISTERY_COUNT {
		/// <summary>
		/// GameInfoInit copies this value of 10 into mistery_count_max at the start of every play,
		/// so a value changed through MisteryCountMaxSet lasts only until the next play reset.
		/// </summary>
		MAX				= 10,		//ミステリーカウント最大数
	};
	public enum PARAM_MISTERY_COUNT_POOL {
		MAX				= 9,		//MAX値
	};
	//シンクロサウンドバッファリード用定数
	public enum SOUND_BUF_TBL_ID {
		GAME_BGM_1 = 0,				//１面用　バトル中	BGMのID
		GAME_BGM_2,					//１面用　バトル中	BGMのID
		GAME_BGM_3,					//１面用　バトル中	BGMのID
		GAME_BGM_4,					//１面用　バトル中	BGMのID
		CURSOR_MOVE,				//カーソル移動した時の音
		CURSOR_DECIDE,				//カーソル決定の音
		CURSOR_DECIDE2,				//赤型だけが可能な、赤光メニューを押したとき
		CURSOR_CANSEL,				//カーソルキャンセルの音
		SE_VANISH_1,				//１番目のSEが消える効果音
		SE_LOGO_0,					//開発関係タイトルロゴが出しているSE
		SE_LOGO_1,					//会社名関係タイトルロゴが出しているSE
		SE_GAMEOVER,				//ゲームオーバー発生時の音
		SE_SPECIAL,					//リプレイ用チケットの花火
		SE_PULL,					//ミステリーカウントが溜まった時
		SE_MISTERY_LOOP,			//ミステリーカウントループ時間中
		SE_MISTERY_SHOOT,			//ミステリ射撃中
		SE_PLAYER_MOVE,				//プレイヤー移動時（自機、他機）
		SE_LEVEL_UP,				//レベルアップ音
		SE_PLAYER_ATTACK,			//プレイヤーの攻撃音
		MAX							//MAX値
	};
	
	public enum MODE {
		LOGO				= 0,		//ロゴ
		TITLE_INIT			= 1,		//タイトル表示初期化
		RETRY_INIT			= 2,		//リトライ時の再初期化
		TITLE				= 3,		//タイトル表示
		RANKING				= 4,		//ランキング表示
		OPTION				= 5,		//オプション表示
		MANUAL				= 6,		//マニュアル表示
		STAFF_CREDIT		= 7,		//スタッフ表示
	};

	//「NEXT」表示関連のパラメータ
	public enum PARAM_NEXT_BALL
	{
		/// <summary>
		/// Works out to 36 * 2 + 18 = 90; C# lets an enum constant refer to another enum declared
		/// further down, so the order of declarations does not matter here.
		/// </summary>
		ADD_TIME		= (int)PARAM_PLAYER_FREEZE.WEIT_COUNT * 2 + 18,	//次のボールまでの待ち時間
	};

	//ランキングタイプ
	public enum SYS_RANKING_CALL_TYPE {
		GAME_OVER		= 0,		//ゲームオーバーから遷移
		TITLE			= 1,		//タイトルから遷移
	};

	//プレイヤー関連パラメータ
	public enum PARAM_PLAYER_FREEZE {
		WEIT_COUNT		= 36,	//移動後次の移動が出来るまでの時間
		WEIT_COUNT_NO_STOK = 50,//武器無しで移動後次の移動が出来るまでの時間
	};

	//レベルアップに使うバッファ数
	private enum SYS_AVERAGE_LEVEL_BUF {
		/// <summary>
		/// Sizes average_level_buf at 10 slots and is also the upper bound on how many slots
		/// AverageLevelBufCalc averages.
		/// </summary>
		MAX				= 10,	//最大値
	};

	//ランキング用最大数
	public enum RANKING_TBL {
		MAX				= 10,	//最大値
	};

	//ロゴ表示時間
	public enum SYS_LOGO_DISP {
		TIME			= 140,	//ロゴが表示されている時間
	};

	//点滅速度
	public enum SYS_BLINK {
		SPEED			= 2800,	//点滅速度
	};

	//ゲーム情報構造体
	public struct GAME_INFO {
		public int progress;			//進行モード
		public int game_one_flame_count;//1フレーム進行カウント
		public int game_total_flame_count;//総合１フレーム進行カウント
		public bool game_play_flg;		//ゲームプレイ中フラグ
		public int play_count;			//プレイ回数（リトライ回数）※ランキング用
		public int score;				//スコア
		public int hi_score;			//ハイスコア
		public bool hi_score_flg;		//ハイスコア更新フラグ
		public int last_score;			//最後のスコア
		public int ball_one_count;		//現在のボール数
		public int ball_total_count;	//総合ボール数
		public int one_level;			//１面ずつ上昇するレベル値
		public int max_level;			//最大到達レベル数 ※ランキング用
		public bool level_up_flg_one_flame;//１フレームのみONになる
		public int average_level;		//平均レベル数（今回のレベル数含む）
		public int one_delbo;			//１面ずつ上昇するデルボ数
		public int max_delbo;			//最大デルボ数 ※ランキング用
		public int mistery_count;		//ミステリーカウントセット数
		public int mistery_count_max;	//ミステリー用スコアバッファ最大値
		public bool mistery_count_full_flg;//カウントが満レベル状態になっているか
		public bool mistery_count_full_flg_one_flame;//満タン状態になって１フレームのみON
		public int mistery_count_full_count;//カウントが満タンの状態が続いている秒数
		public bool mistery_big_suji_disp_flg;	//ビッグ数値の表示フラグ
		public int mistery_big_suji_number;		//何好機かをセットする
		public int mistery_big_suji_disp_flame_count;//ミステリーカウントビッグ数値表示タイム
		public int player_color;		//プレイヤーの色	0：赤 1：青

		/// <summary>
		/// VolumeBgmSet, VolumeSeSet and FlickSet store what they are given unchanged;
		/// GameInfoFirstInit starts both volumes at 8 and flick at 7.
		/// </summary>
		public int volume_bgm;			//BGM音量 0～8値で保持
		public int volume_se;			//SE音量 0～8値で保持
		public int flick;				//フリック感度 0～8値で保持

		public bool pause_flg;			//ポーズモード動作中
		public bool pause_in_side_flg;	//ポーズメニュー動作中

		public int  ranking_call_type;	//ランキングモードへのコールタイプ

		public bool manual_flg;			//マニュアル表示
		public bool manual_return_flg;	//マニュアルから何処へ戻るか

		public int bonus_time;			//ボーナスがくるまでの時間
		public bool ending_flg;			//エンディングフラグ

		public bool killer_shot_request_flg;//画面上部に玉が屯している状態では射撃出来ないようにしている時にONする

		/// <summary>
		/// Holds a value taken from FieldSpeedGet; GameInfoInit seeds it with the level-0 entry,
		/// 500.
		/// </summary>
		public float field_down_count;			//フィールドが何tick下がった処理を行うか

		public bool simpl_tutorial_msg_flg;		//チュートリアルを促すメッセージ表示フラグ

		public int bgm_count;			//BGM切り替え時間
		public int bgm_id;				//GAME_MNAGERが持っているBGMテーブルの番号
		public bool title_bgm_play_flg;	//タイトルBGMを優先再生している時のフラグ

		public int next_ball_count;		//NEXTボールまでの

		/// <summary>
		/// Kept as an int instead of a bool; GameInfoFirstInit and NetRankingFirstFlgOn write 1,
		/// NetRankingFirstFlgOff writes 0, and NetRankingFirstFlgSet accepts any value.
		/// </summary>
		public int net_ranking_first_flg;//ネットランキング初回フラグ
	};

	//エンディングオーロラパターンのウエイトテーブルカウンタ上限
	public enum PARAM_ENDING_AUBE_COUNT {
		MAX				= 80000,	//ウエイトテーブルカウンタ上限
	};

	private hkFieldMan hk_field_Man;			//フィールド管理
	private SYSRankingDisp sys_ranking_disp;	//ランキング表示
	public int mistery_bonus_count;				//ミステリーボーナス回数
	public GAME_INFO game_info;					//ゲーム情報
	/// <summary>
	/// Slot 0 holds the newest level and older ones move toward the end; GameInfoFirstInit fills
	/// every slot with 1.
	/// </summary>
	private int[] average_level_buf = new int[(int)SYS_AVERAGE_LEVEL_BUF.MAX];	//平均レベル算出用バッファ

	/// <summary>
	/// The two component lookups must come first, because GameInfoFirstInit calls into
	/// sys_ranking_disp and GameInfoInit writes to hk_field_Man; both are taken from Camera.main,
	/// so the main camera must carry those components when this Awake runs.
	/// </summary>
	void Awake() {
		hk_field_Man = Camera.main.GetComponent<hkFieldMan>();
		sys_ranking_disp = Camera.main.GetComponent<SYSRankingDisp>();
		GameInfoFirstInit();
		// GameInfoFirstInit already ends by calling GameInfoInit, so the per-play reset runs twice
		// at startup; it only assigns fixed values, so the second pass leaves the same state.
		GameInfoInit();
	}

	//起動時の初期化
	public void GameInfoFirstInit() {
		game_info.progress = 0;
		game_info.game_one_flame_count = 0;
		game_info.game_total_flame_count = 0;
		game_info.game_play_flg = false;
		game_info.hi_score = 0;
		game_info.hi_score_flg = false;
		game_info.last_score = 0;
		game_info.play_count = 0;
		game_info.ball_total_count = 0;
		game_info.max_level = 1;
		game_info.average_level = 1;
		game_info.max_delbo = 0;
		game_info.volume_bgm = 8;
		game_info.volume_se = 8;
		game_info.flick = 7;
		game_info.pause_flg = false;
		game_info.pause_in_side_flg = false;
		game_info.ranking_call_type = 0;
		for (int a = 0; a < (int)SYS_AVERAGE_LEVEL_BUF.MAX; a++) {
			average_level_buf[a] = 1;
		}
		game_info.manual_flg = false;
		game_info.manual_return_flg = false;
		game_info.ending_flg = false;
		game_info.simpl_tutorial_msg_flg = false;
		game_info.title_bgm_play_flg = false;
		mistery_bonus_count = 0;
		sys_ranking_disp.RankingTableInit();
		game_info.net_ranking_first_flg = 1;
		GameInfoInit();
	}

	//プレイ毎の初期化
	public void GameInfoInit() {
		game_info.score = 0;
		game_info.hi_score_flg = false;
		game_info.mistery_count = 0;
		game_info.mistery_count_max = (int)PARAM_MISTERY_COUNT.MAX;
		game_info.mistery_count_full_flg = false;
		game_info.mistery_count_full_flg_one_flame = false;
		game_info.mistery_count_full_count = 0;
		game_info.player_color = 0;
		game_info.one_level = 0;
		game_info.level_up_flg_one_flame = false;
		game_info.ball_one_count = 0;
		game_info.one_delbo = 0;
		game_info.bonus_time = 0;
		game_info.killer_shot_request_flg = false;
		game_info.bgm_count = 0;
		game_info.bgm_id = 0;
		// Also clears a flag on the field manager, so this needs hk_field_Man to have been fetched
		// in Awake.
		hk_field_Man.mistery_shot_flg = false;
		game_info.field_down_count = FieldSpeedGet(0);
		game_info.mistery_big_suji_disp_flg = false;
		game_info.mistery_big_suji_number = 0;
		game_info.mistery_big_suji_disp_flame_count = 1000;
		game_info.next_ball_count = 6;
	}

	//スコア
	public void ScoreSet(int score) {
		game_info.score = score;
	}
	public int ScoreGet() {
		return game_info.score;
	}

	//ハイスコア
	public void HiScoreSet(int hi_score) {
		game_info.hi_score = hi_score;
	}
	public int HiScoreGet() {
		return game_info.hi_score;
	}
	public void HiScoreFlgOn() {
		game_info.hi_score_flg = true;
	}
	public bool HiScoreFlgGet() {
		return game_info.hi_score_flg;
	}

	//最後のスコア
	public void LastScoreSet(int last_score) {
		game_info.last_score = last_score;
	}
	public int LastScoreGet() {
		return game_info.last_score;
	}

	//ボール数
	public void BallCountSet(int ball_count) {
		game_info.ball_one_count = ball_count;
	}
	public int BallCountGet() {
		return game_info.ball_one_count;
	}
	/// <summary>
	/// Only the upper end is capped: a value above 9999999 is stored as 9999999, while negative
	/// values are stored as given.
	/// </summary>
	public void BallTotalCountSet(int ball_total_count) {
		game_info.ball_total_count = ball_total_count;
		if (game_info.ball_total_count > 9999999) {
			game_info.ball_total_count = 9999999;
		}
	}
	public int BallTotalCountGet() {
		return game_info.ball_total_count;
	}

	//レベル
	public void OneLevelSet(int one_level) {
		game_info.one_level = one_level;
	}
	public int OneLevelGet() {
		return game_info.one_level;
	}
	public void MaxLevelSet(int max_level) {
		game_info.max_level = max_level;
	}
	public int MaxLevelGet() {
		return game_info.max_level;
	}
	public void LevelUpOneFlameFlgOn() {
		game_info.level_up_flg_one_flame = true;
	}
	public void LevelUpOneFlameFlgOff() {
		game_info.level_up_flg_one_flame = false;
	}
	public bool LevelUpOneFlameFlgGet() {
		return game_info.level_up_flg_one_flame;
	}

	//平均レベル
	public void AverageLevelBufSet(int id, int average_level) {
		average_level_buf[id] = average_level;
	}
	public int AverageLevelBufGet(int id) {
		return average_level_buf[id];
	}
	/// <summary>
	/// Pushes the new level into the front of the buffer, then averages as many newest slots as the
	/// current play count. Example: buffer 4,2,1,1,… with now_level 5 becomes 5,4,2,1,…; if
	/// play_count is 3 the result is (5+4+2)/3 = 11/3 = 3, since integer division truncates. The
	/// play count is read here, so whether the current play is counted depends on whether the
	/// caller updated it first.
	/// </summary>
	public void AverageLevelBufCalc(int now_level) {
		//古いレベルを後ろへずらし、今回のレベルを先頭に入れる
		for (int a = average_level_buf.Length - 1; a > 0; a--) {
			average_level_buf[a] = average_level_buf[a - 1];
		}
		average_level_buf[0] = now_level;

		//プレイ回数分（1～10）の平均を取る
		int count = PlayCountGet();
		// The clamp keeps count in 1 to 10: a play count of 0 would otherwise divide by zero, and
		// one above 10 would read past the end of the buffer.
		if (count < 1) {
			count = 1;
		} else if (count > average_level_buf.Length) {
			count = average_level_buf.Length;
		}
		int total = 0;
		for (int a = 0; a < count; a++) {
			total += AverageLevelBufGet(a);
		}
		game_info.average_level = total / count;
	}
	public int AverageLevelGet() {
		return game_info.average_level;
	}

	//デルボ数
	public void OneDelboSet(int one_delbo) {
		game_info.one_delbo = one_delbo;
	}
	public int OneDelboGet() {
		return game_info.one_delbo;
	}
	public void MaxDelboSet(int max_delbo) {
		game_info.max_delbo = max_delbo;
	}
	public int MaxDelboGet() {
		return game_info.max_delbo;
	}

	//ミステリーカウント
	public void MisteryCountSet(int mistery_count) {
		game_info.mistery_count = mistery_count;
	}
	public int MisteryCountGet() {
		return game_info.mistery_count;
	}
	public void MisteryCountMaxSet(int mistery_count_max) {
		game_info.mistery_count_max = mistery_count_max;
	}
	public int MisteryCountMaxGet() {
		return game_info.mistery_count_max;
	}
	/// <summary>
	/// Sets both flags at once. Update clears the one-frame flag only after
	/// mistery_count_full_count has risen above 0, so the first Update after this call still leaves
	/// it on (count goes 0 to 1) and the second clears it.
	/// </summary>
	public void MisteryCountFullFlgOn() {
		game_info.mistery_count_full_flg = true;
		game_info.mistery_count_full_flg_one_flame = true;
	}
	/// <summary>
	/// Resetting the counter to 0 means the next MisteryCountFullFlgOn again gives the one-frame
	/// flag a pass before Update clears it; the one-frame flag itself is not cleared here.
	/// </summary>
	public void MisteryCountFullFlgOff() {
		game_info.mistery_count_full_flg = false;
		game_info.mistery_count_full_count = 0;
	}
	public bool MisteryCountFullFlgGet() {
		return game_info.mistery_count_full_flg;
	}
	public bool MisteryCountFullFlgOneFlameGet() {
		return game_info.mistery_count_full_flg_one_flame;
	}
	public int MisteryFullCountGet() {
		return game_info.mistery_count_full_count;
	}

	//プレイヤーの色
	public void PlayerColorSet(int player_color) {
		game_info.player_color = player_color;
	}
	public int PlayerColorGet() {
		return game_info.player_color;
	}

	//プレイ回数
	public void PlayCountSet(int play_count) {
		// Caps at 9999999 like the ball total; this value also bounds how many slots
		// AverageLevelBufCalc averages.
		game_info.play_count = play_count;
		if (game_info.play_count > 9999999) {
			game_info.play_count = 9999999;
		}
	}
	public int PlayCountGet() {
		return game_info.play_count;
	}

	//音量
	public void VolumeBgmSet(int vol) {
		game_info.volume_bgm = vol;
	}
	public int VolumeBgmGet() {
		return game_info.volume_bgm;
	}
	public void VolumeSeSet(int vol) {
		game_info.volume_se = vol;
	}
	public int VolumeSeGet() {
		return game_info.volume_se;
	}

	//フリック感度
	public void FlickSet(int flick) {
		game_info.flick = flick;
	}
	public int FlickGet() {
		return game_info.flick;
	}

	//ポーズ
	public void PauseFlgOn() {
		game_info.pause_flg = true;
	}
	public void PauseFlgOff() {
		game_info.pause_flg = false;
	}
	public bool PauseFlgGet() {
		return game_info.pause_flg;
	}
	public void PauseInSideFlgOn() {
		game_info.pause_in_side_flg = true;
	}
	public void PauseInSideFlgOff() {
		game_info.pause_in_side_flg = false;
	}
	public bool PauseInSideFlgGet() {
		return game_info.pause_in_side_flg;
	}

	//ゲームプレイ中
	public void GamePlayFlgOn() {
		// Resets the per-play frame counter, which Update then increments each frame while this
		// flag is on.
		game_info.game_play_flg = true;
		game_info.game_one_flame_count = 0;
	}
	public void GamePlayFlgOff() {
		game_info.game_play_flg = false;
	}
	public bool GamePlayFlgGet() {
		return game_info.game_play_flg;
	}

	//フレームカウント
	public int GameOneFlameCountGet() {
		return game_info.game_one_flame_count;
	}
	/// <summary>
	/// Adds the current play's frame count to the total; it has to run before the next
	/// GamePlayFlgOn zeroes game_one_flame_count, or those frames are lost.
	/// </summary>
	public void GameTotalFlameCountAdd() {
		game_info.game_total_flame_count += game_info.game_one_flame_count;
	}
	public void GameTotalFlameCountSet(int game_total_flame_count) {
		game_info.game_total_flame_count = game_total_flame_count;
	}
	public int GameTotalFlameCountGet() {
		// The clamp is applied when the value is read, and the clamped value is written back, so
		// the total can exceed this limit between an add and the next read.
		if (game_info.game_total_flame_count > 215999999) {
			game_info.game_total_flame_count = 215999999;
		}
		return game_info.game_total_flame_count;
	}

	//ランキングコールタイプ
	public void RankingCallTypeSet(int call_type) {
		game_info.ranking_call_type = call_type;
	}
	public int RankingCallTypeGet() {
		return game_info.ranking_call_type;
	}

	//マニュアル
	public void ManualFlgOn() {
		game_info.manual_flg = true;
	}
	public void ManualFlgOff() {
		game_info.manual_flg = false;
	}
	public bool ManualFlgGet() {
		return game_info.manual_flg;
	}
	public void ManualReturnFlgOn() {
		game_info.manual_return_flg = true;
	}
	public void ManualReturnFlgOff() {
		game_info.manual_return_flg = false;
	}
	public bool ManualReturnFlgGet() {
		return game_info.manual_return_flg;
	}

	//ボーナス時間
	public void BonusTimeSet(int bonus_time) {
		game_info.bonus_time = bonus_time;
	}
	public int BonusTimeGet() {
		return game_info.bonus_time;
	}

	//エンディング
	public void EndingFlgOn() {
		game_info.ending_flg = true;
	}
	public void EndingFlgOff() {
		game_info.ending_flg = false;
	}
	public bool EndingFlgGet() {
		return game_info.ending_flg;
	}

	//キラーショット要求
	public void KillerShotRequestFlgOn() {
		game_info.killer_shot_request_flg = true;
	}
	public void KillerShotRequestFlgOff() {
		game_info.killer_shot_request_flg = false;
	}

	//フィールド落下ウエイトテーブル
	public float FieldSpeedGet(int level) {
		float[] speed_tbl = new float[] {
			500f, 360f, 240f, 140f, 390f, 300f, 220f, 120f,
			340f, 270f, 210f, 110f, 327f, 257f, 207f, 107f,
			294f, 244f, 204f, 104f, 281f, 231f, 201f, 101f,
			277f, 227f, 197f,  97f, 273f, 223f, 193f,  93f,
			269f, 219f, 189f,  89f, 265f, 215f, 185f,  85f,
			261f, 211f, 181f,  81f, 257f, 207f, 177f,  77f,
			253f, 203f, 173f,  73f, 249f, 199f, 169f,  69f,
			244f, 194f, 164f,  64f, 240f, 190f, 160f,  60f,
			236f, 186f, 156f,  56f, 236f, 186f, 156f,  56f,
			236f, 186f, 156f,  56f, 236f, 186f, 156f,  56f,
			236f, 186f, 156f,  56f
		};
		if (level >= 80) {
			level = 80;
		}
		return speed_tbl[level];
	}
	public void FieldDownCountSet(float field_down_count) {
		game_info.field_down_count = field_down_count;
	}
	public float FieldDownCountGet() {
		return game_info.field_down_count;
	}

	//チュートリアルメッセージ
	public void SimplTutorialMsgFlgOn() {
		game_info.simpl_tutorial_msg_flg = true;
	}
	public void SimplTutorialMsgFlgOff() {
		game_info.simpl_tutorial_msg_flg = false;
	}
	public bool SimplTutorialMsgFlgGet() {
		return game_info.simpl_tutorial_msg_flg;
	}

	//BGM切り替え　切り替えるレベルならtrueを返す
	public bool BgmIdCalc(int game_level) {
		int level_mod = game_level % 4;
		bool change_flg = false;
		int[] bgm_tbl = new int[] {
			0, 0, 1, 1, 0, 0, 2, 2, 0, 0, 1, 1, 0, 0, 2, 2,
			0, 0, 1, 1, 0, 0, 2, 2, 0, 0, 1, 1, 0, 0, 2, 2,
			0, 0, 1, 1, 0, 0, 2, 2, 0, 0, 1, 1, 0, 0, 2, 2,
			0, 0, 1, 1, 0, 0, 2, 2, 0, 0, 1, 1, 0, 0, 2, 2,
			0, 0, 1, 1, 0, 0, 2, 2, 0, 0, 2, 2, 0, 0, 2, 2,
			0, 0, 2, 2
		};
		if (game_level >= 80) {
			game_level = 80;
		}
		game_info.bgm_id = bgm_tbl[game_level];
		if (level_mod == 0) {
			change_flg = true;
		}
		if (level_mod == 2) {
			change_flg = true;
		}
		return change_flg;
	}
	public int BgmIdGet() {
		return game_info.bgm_id;
	}

	//タイトルBGM
	public void TitleBgmPlayFlgOn() {
		game_info.title_bgm_play_flg = true;
	}
	public void TitleBgmPlayFlgOff() {
		game_info.title_bgm_play_flg = false;
	}
	public bool TitleBgmPlayFlgGet() {
		return game_info.title_bgm_play_flg;
	}

	//ミステリービッグ数値
	public void MisteryBigSujiDispFlgOn() {
		game_info.mistery_big_suji_disp_flg = true;
	}
	public void MisteryBigSujiDispFlgOff() {
		game_info.mistery_big_suji_disp_flg = false;
	}
	public bool MisteryBigSujiDispFlgGet() {
		return game_info.mistery_big_suji_disp_flg;
	}
	public void MisteryBigSujiNumberSet(int number) {
		game_info.mistery_big_suji_number = number;
	}
	public int MisteryBigSujiNumberGet() {
		return game_info.mistery_big_suji_number;
	}
	public void MisteryBigSujiDispFlameCountSet(int flame_count) {
		game_info.mistery_big_suji_disp_flame_count = flame_count;
	}
	public int MisteryBigSujiDispFlameCountGet() {
		return game_info.mistery_big_suji_disp_flame_count;
	}

	//NEXTボール
	public void NextBallCountSet(int next_ball) {
		game_info.next_ball_count = next_ball;
	}
	public int NextBallCountGet() {
		return game_info.next_ball_count;
	}

	//ネットランキング初回フラグ
	public int NetRankingFirstFlgGet() {
		return game_info.net_ranking_first_flg;
	}
	public void NetRankingFirstFlgSet(int flg) {
		game_info.net_ranking_first_flg = flg;
	}
	public void NetRankingFirstFlgOn() {
		game_info.net_ranking_first_flg = 1;
	}
	public void NetRankingFirstFlgOff() {
		game_info.net_ranking_first_flg = 0;
	}

	/// <summary>
	/// Runs once per frame in a fixed order: advances the full-gauge timer, counts play frames,
	/// counts bonus_time down, and finally clears the level-up flag.
	/// </summary>
	void Update() {
		//ミステリーカウント満タン状態の経過
		if (MisteryCountFullFlgGet()) {
			// Clearing the one-frame flag only once the counter is non-zero is what keeps it on
			// for exactly one Update after MisteryCountFullFlgOn.
			if (game_info.mistery_count_full_count > 0) {
				game_info.mistery_count_full_flg_one_flame = false;
			}
			// Counting stops at 1000, so MisteryFullCountGet never returns more than that while
			// the gauge stays full.
			if (game_info.mistery_count_full_count < 1000) {
				game_info.mistery_count_full_count++;
			}
		}
		if (GamePlayFlgGet()) {
			game_info.game_one_flame_count++;
		}
		// bonus_time goes down every frame whatever the play and pause flags say, and is held at 0
		// once it runs out.
		game_info.bonus_time--;
		if (game_info.bonus_time < 0) {
			game_info.bonus_time = 0;
		}
		// Because this runs every frame, a LevelUpOneFlameFlgOn set by another component is only
		// visible until this component's next Update.
		LevelUpOneFlameFlgOff();
	}
}
