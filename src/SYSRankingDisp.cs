/*
 * Drives a two-screen end-of-game sequence, a local top-ten ranking followed by a result summary,
 * as a state machine that RankingDispCalc advances one step per call from progress 0 up to 6. Each
 * screen is built once when it is entered. It then waits for the screen fade to report finished
 * before it reacts to buttons read from UIMaker.down, and finally fades out and destroys its
 * objects by name. RankingOrderCalc merges the current score into ranking_tbl and records the row
 * it landed on in ranking_in_rank, which the ranking screen uses to place a marker beside that
 * row. SYSSaveInfo reads and writes ranking_tbl through RankingTableGet and RankingTableSet.
 */
using UnityEngine;

public class SYSRankingDisp : MonoBehaviour {
	/// <summary>
	/// One ranking row; because it is a struct, assigning ranking_tbl[i].score changes the array
	/// element in place.
	/// </summary>
	public struct RANKING_TBL {
		public int score;
	};
	
	private GameObject		objRankingBg;
	private GameObject		objRankingPoint;
	private GameObject		objResultFlame;

	private GameObject		obj_net_button_yes;
	
	private GameInfo		game;
	private Common			common;
	private SYSscreenFade	sys_screen_fade;
	private SYSnumber		sys_number;
	private hkFieldMan		hk_field_Man;
	private UIMaker			ui_maker;
	private GameObject		uiCamera;

	private AudioSe			audio_se;

	/// <summary>
	/// Live ranking scores, slot 0 first; loaded and saved through RankingTableSet and
	/// RankingTableGet, and rewritten by RankingOrderCalc(true).
	/// </summary>
	public RANKING_TBL[]	ranking_tbl = new RANKING_TBL[(int)GameInfo.RANKING_TBL.MAX];
	/// <summary>
	/// Values that RankingTableInit copies back into ranking_tbl; only Awake fills it.
	/// </summary>
	public RANKING_TBL[]	ranking_tbl_org = new RANKING_TBL[(int)GameInfo.RANKING_TBL.MAX];

	/// <summary>
	/// Row where the last merged score landed, or -1 before any merge; values outside 0..9 hide the
	/// marker. Only RankingOrderCalc(true) changes it.
	/// </summary>
	private int	ranking_in_rank = -1;

	private int[]	tmp_local_move_pos_y = new int[(int)GameInfo.RANKING_TBL.MAX];

	/// <summary>
	/// Step counter and completion flag of the sequence; RankingDispInit resets them so the
	/// sequence can run again.
	/// </summary>
	private struct SYS_RANKING_DISP {
		public	int		progress;
		public	int		flame;
		public	bool	end_flg;//0: no 1: end
	};
	private SYS_RANKING_DISP sys_ranking_disp;

	/// <summary>
	/// Scratch arrays one longer than the table: the extra slot holds the current score during a
	/// merge, and the id table is passed to the sort along with the scores.
	/// </summary>
	private int[]	tmp_local_sort_id_tbl = new int[(int)GameInfo.RANKING_TBL.MAX + 1];
	private int[]	tmp_local_sort_score = new int[(int)GameInfo.RANKING_TBL.MAX + 1];

	/// <summary>
	/// Counter advanced by frame time in progress 1 and wrapped so it stays bounded around
	/// -180..180.
	/// </summary>
	private float	blink_scale_sin;// sin counter

	/// <summary>
	/// Shows or hides the rank marker by toggling only its Renderer, so the object and its position
	/// are kept; objRankingPoint must already exist, which progress 0 ensures.
	/// </summary>
	public void RankingPointShow(bool flg)
	{
		if(flg){
			objRankingPoint.GetComponent<Renderer>().enabled = true;
		}else{
			objRankingPoint.GetComponent<Renderer>().enabled = false;
		}
	}

	// awake
	public void Awake(){
		game = Camera.main.GetComponent<GameInfo>();
		common = Camera.main.GetComponent<Common>();
		uiCamera = GameObject.Find("Main Camera");
		sys_screen_fade = Camera.main.GetComponent<SYSscreenFade>();
		sys_number = Camera.main.GetComponent<SYSnumber>();
		hk_field_Man = Camera.main.GetComponent<hkFieldMan>();
		ui_maker = GameObject.Find("UI").GetComponent<UIMaker>();
		audio_se = Camera.main.GetComponent<AudioSe>();

		//table
		ranking_tbl[0].score				=	0;
		ranking_tbl[1].score				=	0;
		ranking_tbl[2].score				=	0;
		ranking_tbl[3].score				=	0;
		ranking_tbl[4].score				=	0;
		ranking_tbl[5].score				=	0;
		ranking_tbl[6].score				=	0;
		ranking_tbl[7].score				=	0;
		ranking_tbl[8].score				=	0;
		ranking_tbl[9].score				=	0;

		ranking_tbl_org[0].score			=	0;
		ranking_tbl_org[1].score			=	0;
		ranking_tbl_org[2].score			=	0;
		ranking_tbl_org[3].score			=	0;
		ranking_tbl_org[4].score			=	0;
		ranking_tbl_org[5].score			=	0;
		ranking_tbl_org[6].score			=	0;
		ranking_tbl_org[7].score			=	0;
		ranking_tbl_org[8].score			=	0;
		ranking_tbl_org[9].score			=	0;
	}

	// disp init
	public void RankingDispInit(){
		// Resets the state machine so a finished run, whose progress has passed 6, starts again
		// from step 0.
		sys_ranking_disp.progress = 0;
		sys_ranking_disp.flame = 0;
		sys_ranking_disp.end_flg = false;
	}

	// disp calc
	public void RankingDispCalc(){
		// Runs one step per call and is meant to be called every frame. rareScreenFadeSet starts a
		// fade; later steps poll rareScreenFadeResultGet for 1 after a fade started with first
		// argument 0, and for 3 after one started with 1.
		int i;

		if(sys_ranking_disp.progress == 0){
			sys_ranking_disp.progress++;

			objRankingBg = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_RankingBg"));
			// The name matters: progress 2 finds this object by this name to destroy it.
			objRankingBg.name = "Ui_RankingBg";
			objRankingBg.transform.parent = uiCamera.transform;
			objRankingBg.transform.localPosition = new Vector3(0.0f,
				0.0022f,
				0.1001f);

			objRankingPoint = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_RankingPoint"));
			objRankingPoint.name = "Ui_RankingPoint";
			objRankingPoint.transform.parent = uiCamera.transform;
			objRankingPoint.transform.localPosition = new Vector3(0.0f,
				0.0f,
				0.1f);
			RankingPointShow(false);

			//init
			sys_number.NumberDigitSet(0, 7);
			sys_number.NumberDigitSet(1, 7);
			sys_number.NumberDigitSet(2, 7);
			sys_number.NumberDigitSet(3, 7);
			sys_number.NumberDigitSet(4, 7);
			sys_number.NumberDigitSet(5, 7);
			sys_number.NumberDigitSet(6, 7);
			sys_number.NumberDigitSet(7, 7);
			sys_number.NumberDigitSet(8, 7);
			sys_number.NumberDigitSet(9, 7);
			sys_number.NumberDigitSet(10, 7);
			
			// Rows step down 0.00295 per slot from y 0.015, so slot 2 sits at 0.015 - 0.0059 =
			// 0.0091; the marker in progress 1 uses the same formula so it lines up with its row.
			for(i = 0; i < (int)GameInfo.RANKING_TBL.MAX + 1; i++){
				float x = i;

				sys_number.NumberInit(i
					, 0.004f
					, 0.015f - (x * 0.002950f));
			}

			sys_screen_fade.rareScreenFadeSet(0, 1, 32);

			// With false this only copies scores into the scratch array; ranking_tbl and
			// ranking_in_rank keep what an earlier RankingOrderCalc(true) left.
			RankingOrderCalc(false);

			//android? show ranking button
			if(common.AndroidScoreCheckFlg() == true){
				if(game.NetRankingFirstFlgGet() == 0){
					obj_net_button_yes = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_NetButtonYes"));
					obj_net_button_yes.name = "Ui_NetButtonYes";
					obj_net_button_yes.transform.parent = uiCamera.transform;
					obj_net_button_yes.transform.localPosition = new Vector3(0.0f,
						-0.01899f,
						0.01203f);

					if(Application.systemLanguage == SystemLanguage.Japanese){
						common.Printf(			-0.0100f
							, -0.01769f
							, "ネットワークランキングを見る"
							, "PRINT00"
							, 0.94f);
					}else{
						common.Printf(			-0.01030f
							, -0.01799f
							, "Review the Network Ranking"
							, "PRINT00"
							, 0.72f);
					}
				}
			}

			for(i = 0; i < (int)GameInfo.RANKING_TBL.MAX; i++){
				sys_number.NumberDisp(i, ranking_tbl[i].score);
			}
			sys_number.NumberDisp(10, game.LastScoreGet());
		}
		else if(sys_ranking_disp.progress == 1){
			float		ofsx = 0.0f;

			// Advances by 520 per second of frame time; once past 180 it drops by 360, so 185
			// becomes -175.
			blink_scale_sin = blink_scale_sin + (Time.deltaTime * 520.00f);
			if(blink_scale_sin > 180.00f){
				blink_scale_sin = blink_scale_sin - 360.00f;
			}

			ofsx = common.CalcSinTblGet(0.0f, 0.0011f, blink_scale_sin);
			for(i = 0; i < (int)GameInfo.RANKING_TBL.MAX; i++){
				tmp_local_move_pos_y[i] = 0;
			}

			// When the sequence is called from the title, no score was merged, so the marker stays
			// hidden.
			if(game.RankingCallTypeGet() == (int)GameInfo.SYS_RANKING_CALL_TYPE.TITLE){
				//no update
				RankingPointShow(false);
			}else{
				//update
				if((ranking_in_rank >= 0) && (ranking_in_rank <= 9)){
					float x = ranking_in_rank;

					objRankingPoint.transform.localPosition = new Vector3(-0.0022f + ofsx,
						0.015f - (x * 0.002950f),
						0.1f);
					RankingPointShow(true);
				}else{
					//no update
					RankingPointShow(false);
				}
			}

			// Input is ignored until the fade-in reports 1.
			if(sys_screen_fade.rareScreenFadeResultGet() == 1){
				hk_field_Man.NextShow(true);

				if(common.AndroidScoreCheckFlg() == true){
					if(game.NetRankingFirstFlgGet() == 0){
						if(ui_maker.down == "Ui_NetButtonYes"){
							audio_se.PlaySe(5);

							common.ShowRanking();
						}
					}
				}

				// Pressing Next moves to step 2, starts the fade-out and hides the button so it
				// cannot fire again.
				if(ui_maker.down == "Ui_Next"){
					sys_ranking_disp.progress++;

					audio_se.PlaySe(5);

					sys_screen_fade.rareScreenFadeSet(1, 1, 32);
					hk_field_Man.NextShow(false);
				}
			}
		}
		else if(sys_ranking_disp.progress == 2){
			// Tears the ranking screen down only after the fade-out finishes; the network button
			// is left in place for the result screen.
			if(sys_screen_fade.rareScreenFadeResultGet() == 3){
				sys_ranking_disp.progress++;

				sys_number.NumberRelease();
				GameObject kill_obj = GameObject.Find("Ui_RankingBg");
				if(kill_obj != null){
					Destroy(kill_obj);
				}
				kill_obj = GameObject.Find("Ui_RankingPoint");
				if(kill_obj != null){
					Destroy(kill_obj);
				}
			}
		}
		else if(sys_ranking_disp.progress == 3){
			// Builds the result screen in one call, reusing the number slots released in step 2
			// with new digit counts and positions.
			sys_ranking_disp.progress++;

			objResultFlame = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_ResultFlame"));
			objResultFlame.name = "Ui_ResultFlame";
			objResultFlame.transform.parent = uiCamera.transform;
			objResultFlame.transform.localPosition = new Vector3(0.0f,
				0.0022f,
				0.1001f);

			sys_screen_fade.rareScreenFadeSet(0, 1, 32);

			sys_number.NumberDigitSet(0, 7);
			sys_number.NumberDigitSet(1, 7);
			sys_number.NumberDigitSet(2, 3);
			sys_number.NumberDigitSet(3, 3);
			sys_number.NumberDigitSet(4, 3);
			sys_number.NumberDigitSet(5, 3);

			sys_number.NumberInit(0, 0.0045f, 0.009f);
			sys_number.NumberInit(1, 0.0045f, 0.0054f);
			sys_number.NumberInit(2, 0.011f, 0.0017f);
			sys_number.NumberInit(3, 0.011f, -0.0018f);
			sys_number.NumberInit(4, 0.011f, -0.0055f);
			sys_number.NumberInit(5, 0.011f, -0.009f);

			sys_number.NumberDisp(0, game.HiScoreGet());
			sys_number.NumberDisp(1, game.ScoreGet());
			sys_number.NumberDisp(2, game.MaxLevelGet());
			// Shown as the stored value plus one.
			sys_number.NumberDisp(3, game.OneLevelGet() + 1);
			sys_number.NumberDisp(4, game.MaxDelboGet());
			sys_number.NumberDisp(5, game.OneDelboGet());
		}
		else if(sys_ranking_disp.progress == 4){
			// Mirrors step 1: after the fade-in it offers the network button and waits for the
			// title-return button.
			if(sys_screen_fade.rareScreenFadeResultGet() == 1){
				hk_field_Man.TitleReturnShow(true);
				
				if(common.AndroidScoreCheckFlg() == true){
					if(game.NetRankingFirstFlgGet() == 0){
						if(ui_maker.down == "Ui_NetButtonYes"){
							audio_se.PlaySe(5);

							common.ShowRanking();
						}
					}
				}

				if(ui_maker.down == "Ui_TitleReturn"){
					sys_ranking_disp.progress++;

					audio_se.PlaySe(5);

					sys_screen_fade.rareScreenFadeSet(1, 1, 32);

					hk_field_Man.TitleReturnShow(false);
				}
			}
		}
		else if(sys_ranking_disp.progress == 5){
			// Removes the result screen and, under the same checks that created them, the network
			// button and its PRINT00 label.
			if(sys_screen_fade.rareScreenFadeResultGet() == 3){
				sys_ranking_disp.progress++;

				GameObject kill_obj = GameObject.Find("Ui_ResultFlame");
				if(kill_obj != null){
					Destroy(kill_obj);
				}
				sys_number.NumberRelease();

				if(common.AndroidScoreCheckFlg() == true){
					if(game.NetRankingFirstFlgGet() == 0){
						kill_obj = GameObject.Find("Ui_NetButtonYes");
						if(kill_obj != null){
							Destroy(kill_obj);
						}
						ui_maker.Off("PRINT00");
					}
				}
			}
		}
		else if(sys_ranking_disp.progress == 6){
			// Raises the end flag and moves to 7, which matches no branch, so later calls do
			// nothing until RankingDispInit.
			sys_ranking_disp.progress++;

			sys_ranking_disp.end_flg = true;
		}
	}

	// master取得
	public bool RankingDispEndFlgGet(){
		// Polled by the caller to learn that step 6 has run; stays true until RankingDispInit.
		return (sys_ranking_disp.end_flg);
	}

	// ranking 順位計算
	public void RankingOrderCalc(bool flg){
		// The ten table scores fill the first scratch slots, and with flg true the score from
		// game.ScoreGet fills the eleventh. common.H_Calc_Max_Sort_Int then reorders all eleven
		// and only the first ten are copied back, so whatever ends up in the eleventh slot is
		// dropped.
		tmp_local_sort_id_tbl[0] = 0;
		tmp_local_sort_id_tbl[1] = 1;
		tmp_local_sort_id_tbl[2] = 2;
		tmp_local_sort_id_tbl[3] = 3;
		tmp_local_sort_id_tbl[4] = 4;
		tmp_local_sort_id_tbl[5] = 5;
		tmp_local_sort_id_tbl[6] = 6;
		tmp_local_sort_id_tbl[7] = 7;
		tmp_local_sort_id_tbl[8] = 8;
		tmp_local_sort_id_tbl[9] = 9;
		tmp_local_sort_id_tbl[10] = 10;

		int i;
		int score = game.ScoreGet();

		for(i = 0; i < (int)GameInfo.RANKING_TBL.MAX; i++){
			tmp_local_sort_score[i] = ranking_tbl[i].score;
		}

		//only dispinit
		if(flg == false){
		}else{
			ranking_in_rank = -1;

			tmp_local_sort_score[(int)GameInfo.RANKING_TBL.MAX] = score;

			common.H_Calc_Max_Sort_Int((int)GameInfo.RANKING_TBL.MAX + 1, tmp_local_sort_score, tmp_local_sort_id_tbl);

			for(i = 0; i < (int)GameInfo.RANKING_TBL.MAX; i++){
				ranking_tbl[i].score = tmp_local_sort_score[i];
			}

			// ranking_in_rank becomes the first row at or below the score: rows 900, 700, 350, 200
			// with score 350 stop at 2, and if no row qualifies the loop ends at MAX.
			for(i = 0; i < (int)GameInfo.RANKING_TBL.MAX; i++){
				if(ranking_tbl[i].score <= score){
					break;
				}
			}
			ranking_in_rank = i;
		}
	}

	// ランキングテーブルを初期値に戻す
	public void RankingTableInit(){
		// Restores every row from ranking_tbl_org through RankingTableSet.
		for(int i = 0; i < (int)GameInfo.RANKING_TBL.MAX; i++){
			RankingTableSet(i, ranking_tbl_org[i].score);
		}
	}

	// ランキングテーブル設定
	public void RankingTableSet(int ranking_id, int score){
		// ranking_id must lie in 0..MAX-1, or array indexing throws; no reordering is done here.
		ranking_tbl[ranking_id].score		= score;
	}
	public int RankingTableGet(int ranking_id){
		return (ranking_tbl[ranking_id].score);
	}
}
