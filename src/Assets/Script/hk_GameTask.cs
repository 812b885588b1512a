/*
 * Drives the whole game from one per-frame state machine in Update. test_prog first routes through
 * the logo, title, ranking, option, manual and staff-credit screens; each screen hands off to its
 * own display component and returns to the title when that component reports its end. When the
 * title ends without choosing a sub-screen, play runs in two phases tracked by game_prg: a
 * one-time setup, then a per-frame loop. The loop moves the player's ball through its shot states,
 * turns the field's pooled ball and chain counts into score, levels, music changes and mystery
 * progress, and handles game over and restart. awake must run first to look up every component
 * from the main camera and named scene objects. After the play logic, vblank advances the player,
 * field, logo and next-ball managers.
 */
using UnityEngine;

public class hkGameTask : MonoBehaviour {

    //初期処理
    private GameObject objGameLevel;

    //外部とのリンク用オブジェクト取得
    private GameObject uiCamera;
    private GameInfo game;

    //プレイヤーオブジェクト
    private hkPlayer hk_player;

    //フィールドオブジェクト
    private hkFieldMan hk_field_Man;

    //次の球を管理するオブジェクト
    private hkNextBall hk_next_ball;

    //ロゴを動かすための処理
    private hkLogoMan hk_logo_man;

    //スコアボードを動かすための処理
    private hkScoreBoard hk_score_board;

    //オーバーメニューを動かすための処理
    private hkOverMenu hk_over_menu;

    //球の情報を司る処理
    private hkBall hk_ball;

    //UI管理--------------

    //簡易チュートリアルメッセージの出力処理
    private SYSsimplTutorialMsgDisp tutorial_msg_disp;

    //タイトル表示処理
    private SYStitleDisp sys_title_disp;

    //オプション表示処理
    private SYSoptonDisp sys_opton_disp;

    //ランキング表示処理
    private SYSRankingDisp sys_ranking_disp;

    //数字表示処理
    private SYSnumber sys_number;

    //マニュアル表示処理
    private SYManualDisp sys_manual_disp;

    //スタッフクレジット表示処理
    private SYSStaffCredit sys_staff_credit;

    //ミステリー処理
    private SYSMysteryDisp sys_mystery_disp;

    //セーブ情報の管理
    private SYSSaveInfo sys_save_info;

    //効果音

    //効果音の再生
    private AudioSe audio_se;

    //レベルアップ音の再生
    private AudioSeLevelUp audio_se_level_up;

    //ミステリー演出中の音の再生問題が発生するので、下記の用に調整した
    private AudioSeMysteryLoop audio_se_mystery_loop;

    //音楽の再生
    private AudioBgm audio_bgm;

    //ロゴを表示する
    private SYSlogoDisp sys_logo_disp;

    //スクリーンフェード処理
    private SYSscreenFade sys_screen_fade;

    //ロゴ関連処理
    public bool g_logo_flg;

    //プレイしている場合にゲームプレイ用フラグをオンにする　わかりやすいネーミングで
    //ゲーム真っ最中、リザルト（終了シーケンス）バックグラウンドでマニュアル
    public bool game_play_now_flg;

    //画面遷移の進行状態
    public int test_prog;
    /// <summary>
    /// 0 means play setup is still pending; 1 means the per-frame play loop runs. RETRY_INIT sets
    /// it straight to 1, so a retry skips the one-time setup.
    /// </summary>
    public int game_prg;

    //スコアの倍率
    private int GAME_INFO_SCORE_SCALE = 10;

    /// <summary>
    /// Indexed by the level just reached; the entry picks the next level-up threshold: 1 gives 60,
    /// 2 gives 70, and 3 or anything else gives 80. The pattern repeats every four levels. For
    /// example, reaching level 5 reads entry 5, which is 2, so 70 more balls are needed.
    /// </summary>
    private int[] lv_down_tbl = new int[]
    {
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
        1,2,3,4,
    };

    //「レベル」と書かれたUI表示と　レベルの数
    private void ScoreAndLevelShow(bool flg)
    {
        // Only the level label's renderer is toggled here; the score and level digits are driven
        // separately through sys_number.
        if (flg)
        {
            objGameLevel.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            objGameLevel.GetComponent<Renderer>().enabled = false;
        }
    }


    //初期処理
    public void awake()
    {
        //外部とのリンク用オブジェクト取得
        uiCamera = GameObject.Find("Main Camera");
        // Lowercase awake is not Unity's Awake message, so it runs only when another script calls
        // it. Until then hk_player stays null and Update returns at once. Components missing from
        // the main camera come back as null from GetComponent.
        game = Camera.main.GetComponent<GameInfo>();
        hk_player = Camera.main.GetComponent<hkPlayer>();
        hk_field_Man = Camera.main.GetComponent<hkFieldMan>();
        hk_next_ball = Camera.main.GetComponent<hkNextBall>();
        hk_logo_man = Camera.main.GetComponent<hkLogoMan>();
        hk_score_board = Camera.main.GetComponent<hkScoreBoard>();
        hk_over_menu = Camera.main.GetComponent<hkOverMenu>();
        hk_ball = Camera.main.GetComponent<hkBall>();


        //効果音の再生
        audio_se = Camera.main.GetComponent<AudioSe>();

        //スコアレベルアップ音
        audio_se_level_up = GameObject.Find("AudioSeLevelUp").GetComponent<AudioSeLevelUp>();

        audio_se_mystery_loop = GameObject.Find("AudioSeMysteryLoop").GetComponent<AudioSeMysteryLoop>();

        //音楽の再生
        audio_bgm = GameObject.Find("AudioBgm").GetComponent<AudioBgm>();

        //ロゴの表示
        sys_logo_disp = Camera.main.GetComponent<SYSlogoDisp>();

        // 画面フェード処理
        sys_screen_fade = Camera.main.GetComponent<SYSscreenFade>();

        //従来の管理----

        //タイトル表示の初期処理
        sys_title_disp = Camera.main.GetComponent<SYStitleDisp>();

        //数字表示処理
        sys_number = Camera.main.GetComponent<SYSnumber>();

        //オプション表示処理
        sys_opton_disp = Camera.main.GetComponent<SYSoptonDisp>();

        //ランキング表示処理
        sys_ranking_disp = Camera.main.GetComponent<SYSRankingDisp>();

        //簡易チュートリアルメッセージの出力処理
        tutorial_msg_disp = Camera.main.GetComponent<SYSsimplTutorialMsgDisp>();

        //マニュアル表示処理
        sys_manual_disp = Camera.main.GetComponent<SYManualDisp>();

        //スタッフクレジット表示処理
        sys_staff_credit = Camera.main.GetComponent<SYSStaffCredit>();

        //ミステリー表示処理
        sys_mystery_disp = Camera.main.GetComponent<SYSMysteryDisp>();

        //セーブ情報表示
        sys_save_info = Camera.main.GetComponent<SYSSaveInfo>();

        // init uses hk_field_Man, tutorial_msg_disp and game, so it must come after the lookups
        // above.
        init();

        // The level label is parented to the camera so it stays fixed on screen; ScoreAndLevelShow
        // relies on it existing.
        objGameLevel = Instantiate(Resources.Load("Prefabs/Ui_GameLevel"))as GameObject;
        objGameLevel.name = "Ui_GameLevel";
        objGameLevel.transform.parent = uiCamera.transform;
        objGameLevel.transform.localPosition = new Vector3(0.0f, 0.0318f, 0.012f);
        objGameLevel.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));


        // Kept hidden until the play setup calls ScoreAndLevelShow(true).
        ScoreAndLevelShow(false);
    }

    //初期化処理
    private void init()
    {
        hk_field_Man.BallDispFlgOff();

        tutorial_msg_disp.SimplTutorialMsgDispFirstInit();

        //ゲーム情報の初期処理
        game.GameInfoFirstInit();
    }


    // Update is called once per frame
    void Update()
    {
        //プレイ中！ここにいる間だけ、ゲームをすすめている扱いになるという機能
        //初期処理でゼロに仕上げておき、ゲームオーバー時はフラグを復元する
        game_play_now_flg = false;

        //プレイヤーが取得できていなければ何もしない
        if (hk_player == null)
        {;
            // Nothing else runs until hk_player is set, not even vblank.
            return;
        }
        
        //ロゴ表示
        if (test_prog == (int)GameInfo.MODE.LOGO)
        {
            // The logo screen keeps running until its end flag is set. On the first frame after
            // that, saved data is checked once and the title takes over.
            if (!sys_logo_disp.LogoDispEndFlgGet())
            {
                sys_logo_disp.LogoDispCalc();
                return;
            }
            else
            {
                //保存データの有無を確認する
                sys_save_info.NandFirstCheck();
            }
            test_prog = (int)GameInfo.MODE.TITLE;
            return;
        }
        else if (test_prog == (int)GameInfo.MODE.TITLE_INIT)
        {
            // Returning to the title after a game goes through the ranking screen in its game-over
            // variant. Field events, player, number displays and the level label are reset here.
            // Because test_prog is now RANKING, the ranking block below also runs in this same
            // frame.
            hk_field_Man.BallDispFlgOff();
            hk_next_ball.hkNextBallRelease();
            test_prog = (int)GameInfo.MODE.RANKING;

            game.RankingCallTypeSet((int)GameInfo.SYS_RANKING_CALL_TYPE.GAME_OVER);
            sys_ranking_disp.RankingDispInit();

		    hk_field_Man.BallBreakEventInit();
		    hk_player.Init();
		    
		    sys_number.NumberRelease();
		    ScoreAndLevelShow(false);
        }
        else if (test_prog == (int)GameInfo.MODE.RETRY_INIT)
        {
            // A retry reinitialises game data and restarts music, then sets test_prog to TITLE and
            // game_prg to 1 so the setup phase is skipped. Play resumes this frame only if the
            // title display already reports its end; otherwise the title block returns first.
            game.GameInfoInit();

		    tutorial_msg_disp.SimplTutorialMsgDispInit();
		    audio_bgm.PlayBgm(0);
		    hk_field_Man.BallBreakEventInit();
		    hk_player.Init();

            //ゲームの初期処理
            test_prog = (int)GameInfo.MODE.TITLE;
            game_prg = 1;

            game.GamePlayFlgOn();

            hk_field_Man.Init(false);
            hk_field_Man.BallDispFlgOn();
        }
        

        //タイトルの表示
        if (test_prog == (int)GameInfo.MODE.TITLE)
        {
            // Play itself happens while test_prog stays TITLE. Once the title display ends, modes
            // 1 to 4 switch to a sub-screen, whose block below runs in the same frame; any other
            // mode falls through to the play code.
            if (!sys_title_disp.TitleDispEndFlgGet())
            {
                sys_title_disp.TitleDispCalc();
                return;
            }

            //スタッフクレジット表示
            if (sys_title_disp.TitleDispGameModeGet() == 4)
            {
                sys_staff_credit.Init();
                test_prog = (int)GameInfo.MODE.STAFF_CREDIT;
            }
            //マニュアル表示の準備をする
            else if (sys_title_disp.TitleDispGameModeGet() == 3)
            {
                sys_manual_disp.Init();
                test_prog = (int)GameInfo.MODE.MANUAL;
            }
            //オプション画面の準備をする
            else if (sys_title_disp.TitleDispGameModeGet() == 2)
            {
                sys_opton_disp.OptionDispInit();
                test_prog = (int)GameInfo.MODE.OPTION;
            }
            //ランキング画面の準備をする
            else if (sys_title_disp.TitleDispGameModeGet() == 1)
            {

                game.RankingCallTypeSet((int)GameInfo.SYS_RANKING_CALL_TYPE.TITLE);
                sys_ranking_disp.RankingDispInit();
                test_prog = (int)GameInfo.MODE.RANKING;
            }
        }

        //クレジットタイトルの表示
        if (test_prog == (int)GameInfo.MODE.STAFF_CREDIT)
        {
            // Each sub-screen block returns every frame, so play and vblank are suspended. When
            // the screen's end flag is set, the title display is reinitialised and control goes
            // back to TITLE.
            sys_staff_credit.Calc();
            if (sys_staff_credit.EndFlgGet() == true)
            {
                sys_title_disp.TitleDispInit();
                test_prog = (int)GameInfo.MODE.TITLE;
            }
            return;
        }

        //マニュアル表示を行う
        if (test_prog == (int)GameInfo.MODE.MANUAL)
        {
            sys_manual_disp.Calc();
            if (sys_manual_disp.EndFlgGet() == true)
            {
                sys_title_disp.TitleDispInit();
                test_prog = (int)GameInfo.MODE.TITLE;
            }
            return;
        }

        //ランキング表示
        if (test_prog == (int)GameInfo.MODE.RANKING)
        {
            sys_ranking_disp.RankingDispCalc();
            if (sys_ranking_disp.RankingDispEndFlgGet() == true)
            {
                //リセットをかける
                sys_title_disp.TitleDispInit();

                // Leaving the ranking also resets the game information, so the next start begins
                // from fresh values.
                game.GameInfoInit();

                test_prog = (int)GameInfo.MODE.TITLE;
            }
            return;
        }
        //オプション画面
        if (test_prog == (int)GameInfo.MODE.OPTION)
        {
            sys_opton_disp.OptionDispCalc();
            if (sys_opton_disp.OptionDispEndFlgGet() == true)
            {
                sys_title_disp.TitleDispInit();
                test_prog = (int)GameInfo.MODE.TITLE;
            }
            return;
        }

        //ポーズ中は何もしない
        if (game.PauseFlgGet())
        {
            // While paused, this return also skips vblank, so the player, field, logo and
            // next-ball managers stop advancing.
            return;
        }

        //ゲーム情報の初期処理
        if (game_prg == 0)
        {
			// One-time play setup; game_prg becomes 1 at the end, so this runs once per game
			// unless game_prg is reset.
			tutorial_msg_disp.SimplTutorialMsgDispInit();
            hk_field_Man.Init(false);

            //ミステリー処理
            sys_mystery_disp.MysteryDispInit();
            
            //次の情報の初期化
            hk_next_ball.awake();
            hk_field_Man.BallDispFlgOn();

            //ゲーム開始時のフェード
            sys_screen_fade.rareScreenFadeSet(0, 1, 32);

            //ゲームの開始時にBGMを再生するようにする
            audio_bgm.PlayBgm(0);

            //ゲームプレイフラグを立てる
            game.GamePlayFlgOn();

            //桁数の設定
		    sys_number.NumberDigitSet(0,7);
		    // Slot 0 shows the score with 7 digits and slot 1 the level with 2; both start at 0.
		    sys_number.NumberDigitSet(1,2);

            sys_number.NumberInit(0, 0.00458f, 0.0317f);//スコア
		    sys_number.NumberInit(1, -0.0101f, 0.0317f);//レベル
		    sys_number.NumberDisp(0,0);
		    sys_number.NumberDisp(1,0);

            ScoreAndLevelShow(true);

            hk_ball.PlayBgDownShow(true);

            game_prg ++;
        }

        else if (game_prg == 1)
        {
            //スコア
            sys_number.NumberDisp(0,game.ScoreGet());
		    // OneLevelGet is zero-based, so level 0 is displayed as 1.
		    sys_number.NumberDisp(1, 1 + game.OneLevelGet());//レベルに+1しています

            tutorial_msg_disp.SimplTutorialMsgDispCalc();

            //ミステリー数値計算処理たち
            sys_mystery_disp.MysteryDispCalc();

            // When GameInfo signals a full mystery meter, the mystery display is switched on and
            // its loop sound is started.
            if (game.MisteryCountFullFlgOneFlameGet())
            {
                //ミステリーマニュピレータのフラグ
                sys_mystery_disp.MysteryDispFlgOn();

                //ミステリー演出演出で音量を上げて、ミステリー完了のセリフが時間を開けてから再生されるように変更した
                audio_se_mystery_loop.PlaySe(true);
            }

		    //ゲームオーバー
            if (hk_field_Man.fieldStatus == (int)hkFieldMan.FIELDSTATUS.OVER)
            {
                //BGMを止める
                audio_bgm.StopBgm();

			    //結果発表の音
			    audio_se.PlaySe(11);

			    //ゲームオーバーになったら送る処理を追加
			    hk_next_ball.ButtonPutAndPullRelease();

			    //ゲームオーバーになったら
			    hk_score_board.updateScores();
			    hk_over_menu.active();
			    hk_player.player_status=(int)hkPlayer.PLAYERSTATUS.OVER;
			    // Setting the field to STOP right after seeing OVER keeps this block from running
			    // again on later frames; speedLevel 0 resets the field speed.
			    hk_field_Man.fieldStatus=(int)hkFieldMan.FIELDSTATUS.STOP;
			    hk_field_Man.speedLevel=0;
            }

		    //ゲームオーバーからの解除を可能とするコード
		    //ゲームオーバー演出後に
		    if(sys_screen_fade.rareScreenFadeResultGet()==3){
		    //リスタートか、
		    if(hk_over_menu.mode==(int)hkOverMenu.MENUMODE.END_GOTO_RETRY || hk_over_menu.mode==(int)hkOverMenu.MENUMODE.END_GOTO_TITLE)
		    {
			    //ゲームは継続する
			    hk_field_Man.fieldStatus=(int)hkFieldMan.FIELDSTATUS.PLAY;
			    // When the fade reports result 3 and the over menu has chosen retry or title, the
			    // field goes back to PLAY and the player to WAIT. The held ball and background are
			    // hidden and the score board restarts.
			    hk_player.player_status=(int)hkPlayer.PLAYERSTATUS.WAIT;
			    hk_player.PlayerBallShow(false);
			    hk_ball.PlayBgDownShow(false);
			    hk_score_board.restart();
		    }}

    		// These status checks are separate ifs in a fixed order, so one frame can go from
    		// SHOTHIT through NOBALL to BALLHOLD. The field numbers lines one higher than the
    		// player's currentLine. getHitPos returns two values through hp and hs, which are
    		// handed to setHitPos before the status becomes SHOT.
    		if (hk_player.player_status == (int)hkPlayer.PLAYERSTATUS.SHOTREQUEST)
            {
                int hp, hs;
                hk_field_Man.getHitPos(hk_player.currentLine + 1, game.PlayerColorGet(), out hp, out hs);
                hk_player.setHitPos(hp, hs);
                hk_player.player_status = (int)hkPlayer.PLAYERSTATUS.SHOT;
            }
            if (hk_player.player_status == (int)hkPlayer.PLAYERSTATUS.SHOTHIT)
            {
                hk_player.player_status = (int)hkPlayer.PLAYERSTATUS.NOBALL;
                hk_field_Man.shotBall(hk_player.currentLine + 1, game.PlayerColorGet());
            }
            if (hk_player.player_status == (int)hkPlayer.PLAYERSTATUS.NOBALL)
            {
                // pickupBall returns a negative value when no ball is available; the player then
                // stays in NOBALL and tries again next frame.
                int ph = hk_next_ball.pickupBall();
                //球を取得できたら
                if (ph >= 0)
                {
                    //球を持たせる
                    hk_player.setHoldBall(ph);
                    //状態を切り替える
                    hk_player.player_status = (int)hkPlayer.PLAYERSTATUS.BALLHOLD;
                }
            }

            if (hk_player.player_status == (int)hkPlayer.PLAYERSTATUS.PULLLINE)
            {
			    // PULLLINE is handled once: the field pulls the player's line, then the player
			    // returns to WAIT.
			    hk_field_Man.linePull(hk_player.currentLine + 1);
		        hk_player.player_status = (int)hkPlayer.PLAYERSTATUS.WAIT;
            }

            //１フレーム１０点で数が減っていくカウンター
            if (game.mistery_bonus_count > 0)
            {
                // The mystery bonus is paid out gradually. For example, a count of 30 adds 10
                // points a frame for 30 frames, 300 in total.
                game.mistery_bonus_count--;
                hk_score_board.addScore(10);
            }


            //プール集計処理
            if (hk_field_Man.getPoolScore() > 0)
            {
                // Pooled cleared balls count down the level-up counter, which must drop below
                // zero, not just reach it. For example, a counter of 5 and a pool of 7 give -2, so
                // the level rises by one and the counter is reset from lv_down_tbl, dropping the
                // extra 2. At most one level is gained per frame.
                hk_field_Man.levelUpCounter -= hk_field_Man.getPoolScore();
                if (hk_field_Man.levelUpCounter < 0)
                {//レベルアップ処理

                    game.OneLevelSet(game.OneLevelGet() + 1);
                    int ck = game.OneLevelGet();
                    if (lv_down_tbl[ck] == 1)
                    {

						//レベルアップまでの玉数
						hk_field_Man.levelUpCounter = 60;
                    }else if (lv_down_tbl[ck] == 2)
                    {

						//レベルアップまでの玉数
						hk_field_Man.levelUpCounter = 70;
                    }else if (lv_down_tbl[ck] == 3)
                    {

						//レベルアップまでの玉数
						hk_field_Man.levelUpCounter = 80;
                    }else
                    {
                        //レベルアップまでの玉数
                        hk_field_Man.levelUpCounter = 80;
                    }

					//レベルアップをここで入れる。
					game.LevelUpOneFlameFlgOn();

                    //レベルアップの音
                    audio_se_level_up.PlaySe();

                    //BGM番号用bool
                    bool bgmidChange = game.BgmIdCalc(game.OneLevelGet());
                    // Music changes only when BgmIdCalc reports a change; ids other than 0, 1 and
                    // 2 leave the current track playing.
                    if (bgmidChange)
                    {
                        if (game.BgmIdGet() == 0)
                        {
                            audio_bgm.PlayBgm(0);
                        }
                        else if (game.BgmIdGet() == 1)
                        {
                            audio_bgm.PlayBgm(1);
                        }
                        else if (game.BgmIdGet() == 2)
                        {
                            audio_bgm.PlayBgm(2);
                        }
                    }
                        //スピードレベルの更新処理
                    hk_field_Man.speedLevel = game.OneLevelGet() % 5 + 1;
                    // Speed cycles 1 to 5 with the level: index 4 gives 5, and index 5 goes back
                    // to 1. MaxLevel is stored one-based like the displayed level, so reaching
                    // index 6 records 7.
                    if (game.MaxLevelGet() < game.OneLevelGet() + 1)
                    {
                        game.MaxLevelSet(game.OneLevelGet() + 1);
                    }

                    hk_score_board.updateLevel();

                }

                // Score is the pool times GAME_INFO_SCORE_SCALE; for example, 7 balls give 70
                // points. The ball counters get the raw count.
                hk_score_board.addScore(hk_field_Man.getPoolScore() * GAME_INFO_SCORE_SCALE);


                game.BallCountSet(game.BallCountGet() + hk_field_Man.getPoolScore());
                game.BallTotalCountSet(game.BallTotalCountGet() + hk_field_Man.getPoolScore());

                // Clearing the pool after every use of it stops the same balls from being counted
                // again next frame.
                hk_field_Man.setPoolScore(0);
            }


            //でるぼ集計処理
            if (hk_field_Man.fieldStatus == (int)hkFieldMan.FIELDSTATUS.DELBO)
            {
                // Chain results are read only while the field is in DELBO status. The pooled chain
                // count drives the chain logo, the OneDelbo and MaxDelbo records and mystery
                // progress, and is then cleared.
                if (hk_field_Man.getPoolDelbo() > 0)
                {
                    //連鎖ロゴ表示
                    hk_logo_man.setDelboToLogo(hk_field_Man.getPoolDelbo());
                    if (game.OneDelboGet() < hk_field_Man.getPoolDelbo())
                    {
                        game.OneDelboSet(hk_field_Man.getPoolDelbo());
                        hk_score_board.updateOneDelbo();
                    }


                    if (game.MaxDelboGet() < hk_field_Man.getPoolDelbo())
                    {
                        game.MaxDelboSet(hk_field_Man.getPoolDelbo());
                    }

                    //ミステリー状況の確認
                    MisteryCheck(hk_field_Man.getPoolDelbo());

                    hk_field_Man.setPoolDelbo(0);
                }
            }
        }


        // game_play_now_flg is cleared at the top of Update and set only on frames that get this
        // far with the player not in OVER. Screens that return early therefore always leave it
        // false.
        if (hk_player.player_status == (int)hkPlayer.PLAYERSTATUS.OVER)
        {
            //プレイヤーがゲームオーバーに成った時
        }
        else
        {
            //プレイ中ですとする
            game_play_now_flg = true;
        }

        // vblank runs last, after the play logic has updated statuses for this frame.
        vblank();
    }

    private void vblank()
    {
        // The managers are advanced in a fixed order: player, field, logo, next ball.
        hk_player.update();
        hk_field_Man.update();
        hk_logo_man.update();
        hk_next_ball.update();
    }

    //ミステリーカウントとボーナスタイマーの更新
    private void MisteryCheck(int pool_delbo)
    {
        int dcou = pool_delbo;

        int get_time = 0;

        // Chains of 9 or fewer change nothing. From 10 up, the mystery meter rises by 1 for chains
        // of 10 to 19 and by 2 for 20 or more, unless the meter is already full. Reaching
        // MisteryCountMaxGet sets the full flag.
        if (dcou > 9)
        {
            if (dcou > 39)
            {
                if (!game.MisteryCountFullFlgGet())
                {
                    game.MisteryCountSet(game.MisteryCountGet() + 2);
                    //メーターのメッセージを点滅させる
                    hk_next_ball.MisteryMeterMsgBlinkFlgOn();
                }
            }
            else if (dcou > 29)
            {
                if (!game.MisteryCountFullFlgGet())
                {
                    game.MisteryCountSet(game.MisteryCountGet() + 2);
                    //メーターのメッセージを点滅させる
                    hk_next_ball.MisteryMeterMsgBlinkFlgOn();
                }
            }
            else if (dcou > 19)
            {
                if (!game.MisteryCountFullFlgGet())
                {
                    game.MisteryCountSet(game.MisteryCountGet() + 2);
                    //メーターのメッセージを点滅させる
                    hk_next_ball.MisteryMeterMsgBlinkFlgOn();
                }
            }
            else
            {
                if (!game.MisteryCountFullFlgGet())
                {
                    game.MisteryCountSet(game.MisteryCountGet() + 1);
                    //メーターのメッセージを点滅させる
                    hk_next_ball.MisteryMeterMsgBlinkFlgOn();
                }
            }

            //上限に達したら満タンにする
            if (game.MisteryCountGet() >= game.MisteryCountMaxGet())
            {
                game.MisteryCountFullFlgOn();
            }

        }

        //フィールド下げタイマー処理
        if (dcou > 9)
        {
            //カウント数が１０超えた時にフィールド下げタイマーを入れる工夫
            get_time = GetBonusTimer(pool_delbo);

            // Bonus time gains GetBonusTimer's value times 15 and is capped at 300. For example, a
            // chain of 25 gives 5, so 75 is added; starting from 260 that makes 335, which is
            // clamped to 300. The field-down count gets the same 75 with no cap.
            int phi = 15;
            int tmax = 20 * phi;
            game.BonusTimeSet(game.BonusTimeGet() + ((get_time) * phi));
            if (game.BonusTimeGet() > tmax)
            {
                game.BonusTimeSet(tmax);
            }

            //フィールド下げカウント加算
            game.FieldDownCountSet(game.FieldDownCountGet() + ((get_time) * phi));
        }
    }

    private int GetBonusTimer(int pool_delbo)
    {
        // Bonus units by chain size: above 39 gives 12, 30 to 39 gives 8, 20 to 29 gives 5,
        // anything lower gives 3. MisteryCheck calls this only for chains above 9.
        int t = 0;
        if (pool_delbo > 39)
        {
            t = 12;
        }
        else if (pool_delbo > 29)
        {
            t = 8;
        }
        else if (pool_delbo > 19)
        {
            t = 5;
        }
        else
        {
            t = 3;
        }

        return t;
    }

}
