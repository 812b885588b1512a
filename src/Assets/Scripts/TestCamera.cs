/*
 * Debug driver that collects the game's manager components from the main camera and spreads their
 * start-up over the first frames. Awake caches the components and prepares the UI builder and the
 * screen fade. Update then runs one routine each frame: it feeds the UI, advances the fade, and
 * uses a frame counter to run one-off setup on frames 0 and 1 before it starts polling for the
 * quit key.
 */
using UnityEngine;

// デバッグ用クラス
public class TestCamera : MonoBehaviour
{
    // Common
    private Common common;
    // ゲーム進行管理
    private hkGameTask hk_game_task;
    // フィールド管理
    private hkFieldMan hk_field_Man;
    // プレイヤー
    private hkPlayer hk_player;
    // ボール管理
    private hkBall hk_ball;
    // ネクストボール
    private hkNextBall hk_next_ball;
    // ゲームオーバーメニュー
    private hkOverMenu hk_over_menu;
    // baseCamera
    private GameObject uiCamera;
    // AudioSEデータ管理クラス
    private AudioSe audio_se;
    // Screenのフェード描画管理クラス
    private SYSscreenFade sys_screen_fade;
    // ロゴ表示管理クラス
    private SYSlogoDisp sys_logo_disp;
    // プレイ背景表示管理クラス
    private SYStitleDisp sys_title_disp;
    // UIの構築
    private UIMaker ui_maker;
    // 起動終了フェードのオブジェクト
    private GameObject boot_end_fade_obj;

    /// <summary>
    /// Counts frames since start and picks the start-up step. It stops at 100, so it cannot
    /// overflow, and every frame from 2 on takes the quit-key branch.
    /// </summary>
    private int delbo_start_count;


    /* ------------------------------------------------------------
	[ 処理概要 ]
	初期化処理
		※ コールバック処理

	[ 返値 ]
		なし
	------------------------------------------------------------ */
    private void Awake()
    {
        hk_game_task = Camera.main.GetComponent<hkGameTask>();
        common = Camera.main.GetComponent<Common>();
        hk_field_Man = Camera.main.GetComponent<hkFieldMan>();
        hk_player = Camera.main.GetComponent<hkPlayer>();
        hk_ball = Camera.main.GetComponent<hkBall>();
        hk_next_ball = Camera.main.GetComponent<hkNextBall>();
        hk_over_menu = Camera.main.GetComponent<hkOverMenu>();
        audio_se = Camera.main.GetComponent<AudioSe>();
        sys_screen_fade = Camera.main.GetComponent<SYSscreenFade>();
        sys_logo_disp = Camera.main.GetComponent<SYSlogoDisp>();
        sys_title_disp = Camera.main.GetComponent<SYStitleDisp>();

        uiCamera = GameObject.Find("Main Camera");
        ui_maker = GameObject.Find("UI").GetComponent<UIMaker>();
        ui_maker.Init();

        sys_screen_fade.awake();
        // The fade is set up and calculated once here, and is calculated again on every Update.
        sys_screen_fade.rareScreenFadeCalc();
    }

    /* ------------------------------------------------------------
	[ 処理概要 ]
	Update
		※ コールバック処理

	[ 返値 ]
		なし
	------------------------------------------------------------ */
    void Update()
    {
        RewardViewCameraCalc();
    }

    /* ------------------------------------------------------------
	[ 処理概要 ]
	報酬全て獲得画面カメラの処理

	[ 引数 ]
		なし
	[ 返値 ]
		なし
	------------------------------------------------------------ */
    private void RewardViewCameraCalc()
    {
        // This check and the Query call come before hk_game_task.awake, so on frame 0 the flag is
        // read before the game task's own setup has run.
        if (hk_game_task.game_play_now_flg)
        {
            ui_maker.down = "";
        }
        else
        {
            ui_maker.Query();
        }

        sys_screen_fade.rareScreenFadeCalc();

        // On frame 0 the other managers set themselves up, one frame after every Awake and in the
        // order shown. hkBall.awake parents its objects to the "Main Camera" object.
        if (delbo_start_count == 0)
        {
            hk_field_Man.awake();
            hk_player.awake();
            hk_game_task.awake();
            hk_ball.awake();
            hk_over_menu.awake();

            sys_screen_fade.rareScreenFadeInit();
            sys_logo_disp.LogoDispInit();
            sys_title_disp.TitleDispInit();
        }
        else if (delbo_start_count == 1)
        {
            Camera.main.nearClipPlane = 0.01f;
        }
        else
        {
            // From frame 2 on, holding the Menu key quits the application and returns before the
            // counter update.
            if (Input.GetKey(KeyCode.Menu))
            {
                Application.Quit();
                return;
            }
        }

        if (delbo_start_count < 100)
        {
            delbo_start_count++;
        }
    }

}
