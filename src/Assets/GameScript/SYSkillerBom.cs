/*
 * Keeps a pool of 20 effect quads under the main camera and plays a short sprite animation on one
 * of them for each burst request. Awake creates every quad hidden, and KillerBomInit resets all
 * slots. KillerBomFlgOn claims the slot at cur, places it and shows it. KillerBomCalc, called once
 * per update, steps each active slot's frame and hides the slot when its animation ends. cur walks
 * round the pool in order, so a request that lands on a slot still playing is dropped instead of
 * taking another slot.
 */
using UnityEngine;

//------------------------------------------------------------------------------
// ファイル名   : SYSkillerBom.cs
// 概  要       : キラーボムエフェクト表示
//------------------------------------------------------------------------------
public class SYSkillerBom : MonoBehaviour
{
    GameObject uiCamera; //カメラObjectを代入
    GameObject res_ball_bom_eff;


    /// <summary>
    /// Next slot to hand out. It advances only when a request is accepted, and it wraps from 19
    /// back to 0.
    /// </summary>
    public int cur;

    private enum KILLER_BOM
    { 
        MAX = 20,
    }

    private enum KILLER_BOM_WEIT
    {
        MAX_FLAME = 10,
    }

    /// <summary>
    /// Per-slot state: flg marks a slot as playing, anime_count is the frame step from 0 to 10, and
    /// weit_count counts the update calls spent on the current step.
    /// </summary>
    public struct SYS_KILLER_BOM
    {        
        public GameObject obj_anime;
        public bool flg;
        public int x;
        public int y;
        public int anime_count;
        public int scale;
        public int weit_count;
    }

    public SYS_KILLER_BOM[] sys_killer_bom = new SYS_KILLER_BOM[(int)KILLER_BOM.MAX];

    private Vector2[] newUV = new Vector2[4];

    //-------------------------------------------------------------------------
    // 関数名   : setCellIndex
    // 概  要   : キラーボムインデックスセット
    // 注  意   :
    //-------------------------------------------------------------------------
    void setCellIndex(int id, int anime_id)
    {
        // Maps frame step 0..10 to atlas columns 0,1,2,3,4,5,4,3,2,1,0, so the effect plays
        // forward and then back. Any other step falls back to column 0.
        float wk = 0.0f;

        if (anime_id == 0) { wk = 0.0f; }
        if (anime_id == 1) { wk = 1.0f; }
        if (anime_id == 2) { wk = 2.0f; }
        if (anime_id == 3) { wk = 3.0f; }
        if (anime_id == 4) { wk = 4.0f; }
        if (anime_id == 5) { wk = 5.0f; }
        if (anime_id == 6) { wk = 4.0f; }
        if (anime_id == 7) { wk = 3.0f; }
        if (anime_id == 8) { wk = 2.0f; }
        if (anime_id == 9) { wk = 1.0f; }
        if (anime_id == 10) { wk = 0.0f; }

        // Each column is 0.125 wide and the row band runs from v 0.25 to 0.5. For example, step 7
        // picks column 3, so u runs from 0.375 to 0.5.
        newUV[0] = new Vector2(0.0f + (wk * 0.125f), (0.25f));
        newUV[1] = new Vector2(0.125f + (wk * 0.125f), (0.25f));
        newUV[2] = new Vector2(0.0f + (wk * 0.125f), (0.5f));
        newUV[3] = new Vector2(0.125f + (wk * 0.125f), (0.5f));

        // Reading MeshFilter.mesh gives this object its own mesh instance, so the UV change
        // touches only this slot.
        sys_killer_bom[id].obj_anime.GetComponent<MeshFilter>().mesh.uv = newUV;
    }

    //-------------------------------------------------------------------------
    // 関数名   : Show
    // 概  要   : キラーボム表示切替
    // 注  意   :
    //-------------------------------------------------------------------------
    public void Show(int id, bool flg)
    {
        sys_killer_bom[id].obj_anime.GetComponent<Renderer>().enabled = flg;
    }

    //-------------------------------------------------------------------------
    // 関数名   : Awake
    // 概  要   : Awake処理
    // 注  意   :
    //-------------------------------------------------------------------------
    public void Awake()
    {
        uiCamera = GameObject.Find("Main Camera"); //カメラObjectをシーン中から取得してuiCameraに代入
        int id;

        for (id = 0; id < (int)KILLER_BOM.MAX; id++)
        {
            // Each slot gets its own prefab instance, parented to the camera so it follows the
            // view. Show hides it until a request arrives.
            sys_killer_bom[id].obj_anime = (GameObject)Instantiate(Resources.Load("Prefabs/ball_bom_eff_1"));
            sys_killer_bom[id].obj_anime.name = "ball_bom_eff_1";
            sys_killer_bom[id].obj_anime.transform.parent = uiCamera.transform;
            sys_killer_bom[id].obj_anime.transform.localPosition = new Vector3(0.007f, -0.025f, 0.011002f);
            sys_killer_bom[id].obj_anime.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
            sys_killer_bom[id].obj_anime.transform.localScale = new Vector3(0.025f, 0.025f, 0.001f);

            Show(id, false);//全て非表示
        }

    }

    //-------------------------------------------------------------------------
    // 関数名   : KillerBomInit
    // 概  要   : キラーボム初期化
    // 注  意   :
    //-------------------------------------------------------------------------
    public void KillerBomInit()
    {
        int id;

        for (id = 0; id < (int)KILLER_BOM.MAX; id++)
        {
            sys_killer_bom[id].flg = false;
            sys_killer_bom[id].anime_count = 0;
            sys_killer_bom[id].scale = 4096;
            sys_killer_bom[id].weit_count = 0;            
            // Puts the mesh back on the first frame, so a reused slot does not show its previous
            // frame when it is displayed again.
            setCellIndex(id, 0);
            Show(id, false);//全て非表示
        }

        cur = 0;
    }

    //-------------------------------------------------------------------------
    // 関数名   : KillerBomCalc
    // 概  要   : キラーボム計算処理
    // 注  意   :
    //-------------------------------------------------------------------------
    public void KillerBomCalc()
    {
        int id;

        for (id = 0; id < (int)KILLER_BOM.MAX; id++)
        {
            if (sys_killer_bom[id].flg == true)
            {
                // The frame is drawn before counting, so each step stays on screen for four calls.
                // weit_count goes 1, 2, 3, 4; on the fourth call it resets and the step advances.
                setCellIndex(id, sys_killer_bom[id].anime_count);
                sys_killer_bom[id].weit_count++;
                if (sys_killer_bom[id].weit_count > 3)
                {
                    sys_killer_bom[id].weit_count = 0;
                    sys_killer_bom[id].anime_count++;
                }

                // Once the step passes 10 the slot is freed. With four calls for each of steps
                // 0..10, an effect is visible for 44 calls and is hidden during the 44th.
                if (sys_killer_bom[id].anime_count > (int)KILLER_BOM_WEIT.MAX_FLAME)
                {
                    sys_killer_bom[id].flg = false;
                    Show(id, false);//全て非表示
                }
            }
        }
    }

    //-------------------------------------------------------------------------
    // 関数名   : KillerBomFlgOn
    // 概  要   : キラーボムフラグオン
    // 注  意   :
    //-------------------------------------------------------------------------
    public void KillerBomFlgOn(int x, int y)
    {
        float uic_x;
        float uic_y;

        // When the slot at cur is busy, the request does nothing and cur stays where it is. Every
        // later request is then dropped as well until that slot finishes.
        if (sys_killer_bom[cur].flg == false)
        {
            sys_killer_bom[cur].flg = true;
            sys_killer_bom[cur].weit_count = 0;
            sys_killer_bom[cur].anime_count = 0;

            // Converts the cell values to camera-local units: x is negated and shifted by 9, y is
            // shifted by -5.5, and both are scaled by 0.00354. For example, x=9 and y=5.5 land at
            // the local origin.
            uic_x = -x;
            uic_y = y;

            uic_x += 9.0f;
            uic_y -= 5.5f;

            uic_x *= 0.00354f;
            uic_y *= 0.00354f;

            Show(cur, true);
            sys_killer_bom[cur].x = x;
            sys_killer_bom[cur].y = y;

            // The y result goes into local X and the x result into local Y, so the axes are
            // swapped as well as flipped.
            sys_killer_bom[cur].obj_anime.transform.localPosition = new Vector3(uic_y, uic_x, 0.011002f);

            cur++;
            if (cur >= (int)KILLER_BOM.MAX)
            {
                cur = 0;
            }
        }
    }

}
