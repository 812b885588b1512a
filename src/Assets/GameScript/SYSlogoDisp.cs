/*
 * Runs the boot logo sequence as a step counter that advances on repeated LogoDispCalc calls,
 * after LogoDispInit resets it. The steps create the logo under the camera and start a fade. Once
 * the fade reports 1, the logo holds for a counted number of calls. A second fade follows, and
 * when it reports 3 the logo is destroyed. The last step sets end_flg and hk_game_task.g_logo_flg.
 * Step 0 jumps straight to step 4, so a fresh run finishes on its second call without creating the
 * logo.
 */
using UnityEngine;

//------------------------------------------------------------------------------
// ファイル名   : SYSlogoDisp.cs
// 概  要       : ロゴ関連
//------------------------------------------------------------------------------
public class SYSlogoDisp : MonoBehaviour
{
    GameObject uiCamera; //カメラObjectを代入
    SYSscreenFade sys_screen_fade;
    hkGameTask hk_game_task;

    /// <summary>
    /// progress is the current step, flame counts the calls held in step 2, and end_flg reports
    /// that the sequence is done.
    /// </summary>
    public struct SYS_LOGO_DISP
    {
        public GameObject obj;
        public int progress;
        public int flame;
        public bool end_flg;
    }

    public SYS_LOGO_DISP sys_logo_disp;

    //-------------------------------------------------------------------------
    // 関数名   : Awake
    // 概  要   : Awake処理
    // 注  意   :
    //-------------------------------------------------------------------------
    public void Awake()
    {
        uiCamera = GameObject.Find("Main Camera"); //カメラObjectをシーン中から取得してuiCameraに代入

        sys_screen_fade = Camera.main.GetComponent<SYSscreenFade>();

        hk_game_task = Camera.main.GetComponent<hkGameTask>();


    }

    //-------------------------------------------------------------------------
    // 関数名   : LogoDispInit
    // 概  要   : ロゴ表示初期化
    // 注  意   :
    //-------------------------------------------------------------------------
    public void LogoDispInit()
    {
        sys_logo_disp.progress = 0;        
        sys_logo_disp.flame = 0;        
        sys_logo_disp.end_flg = false;
    }

    //-------------------------------------------------------------------------
    // 関数名   : LogoDispCalc
    // 概  要   : ロゴ表示計算
    // 注  意   :
    //-------------------------------------------------------------------------
    public void LogoDispCalc()
    {
        if (sys_logo_disp.progress == 0)
        {
            sys_logo_disp.progress++;

            // This overwrites the increment just above, so step 0 always goes directly to step 4,
            // and the next call finishes the sequence.
            sys_logo_disp.progress = 4;//4までスキップ

        }
        else if (sys_logo_disp.progress == 1)
        {
            sys_logo_disp.progress++;

            //ロゴ読み込み生成
            sys_logo_disp.obj = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Boot"));
            sys_logo_disp.obj.name = "Ui_Boot";
            sys_logo_disp.obj.transform.parent = uiCamera.transform;
            sys_logo_disp.obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.1f);
            sys_logo_disp.obj.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1.0f));

            // Step 2 waits until the fade object reports result 1 before it counts any hold calls.
            sys_screen_fade.rareScreenFadeSet(0, 1, 20);

        }
        else if (sys_logo_disp.progress == 2)
        {
            if (sys_screen_fade.rareScreenFadeResultGet() == 1)
            {
                sys_logo_disp.flame++;

                // Because flame is incremented before the check, the logo stays for
                // GameInfo.SYS_LOGO_DISP.TIME + 1 counted calls before the fade-out starts.
                if (sys_logo_disp.flame > (int)GameInfo.SYS_LOGO_DISP.TIME)
                {
                    sys_logo_disp.progress++;
       
                    //フェードアウト開始
                    sys_screen_fade.rareScreenFadeSet(1, 1, 32);
                }
            }
        }
        else if (sys_logo_disp.progress == 3)
        {
            if (sys_screen_fade.rareScreenFadeResultGet() == 3)
            {
                //////ロゴ解放
                GameObject temp_gameobject;
                // The logo is found by the name set at creation, not through sys_logo_disp.obj.
                temp_gameobject = GameObject.Find("Ui_Boot");
                if (temp_gameobject != null)
                    Destroy(temp_gameobject);

                sys_logo_disp.progress++;
            }
            
        }
        else if (sys_logo_disp.progress == 4)
        {
            // Step 5 matches no branch, so later calls do nothing until LogoDispInit resets
            // progress.
            sys_logo_disp.progress++;
            sys_logo_disp.end_flg = true;

            hk_game_task.g_logo_flg = true;
        }
    }

    /// <summary>
    /// Marks the sequence finished without running the remaining steps. hk_game_task.g_logo_flg is
    /// not set by this path.
    /// </summary>
    public void LogoDispEndFlgOn()
    {
        sys_logo_disp.end_flg = true;
    }

    public bool LogoDispEndFlgGet()
    {
        return sys_logo_disp.end_flg;
    }

}
