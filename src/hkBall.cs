/*
 * Defines the ball status and ball type enums and owns two background quads that sit in front of
 * the main camera. awake creates both quads from prefabs and must run before either show method,
 * because the objects are only assigned there. After that, each show method turns its quad's
 * renderer on or off.
 */
using UnityEngine;

public class hkBall : MonoBehaviour
{
    private GameObject uiCamera;

    // プレイバック
    private GameObject objPlayBg;
    // プレイバックDOWN
    private GameObject objPlayBgDown;
    // プレイバックUP
    private GameObject objPlayBgUp;

    // ボールステータス状態
    public enum BALLSTATUS
    {
        /// <summary>
        /// NONE is fixed at 0, so the members count up from it: CREATE is 1, WALL is 11 and MAX is
        /// 12.
        /// </summary>
        NONE = 0,
        CREATE,
        WAIT,
        DOWN,
        VANISH,
        VANISHING,
        VANISHED,
        DELETEWAIT,
        DELETED,
        CREATEREQUEST,
        GAMEOVER,
        WALL,
        MAX,
    };

    // ボールタイプ
    public enum BALLTYPE
    {
        /// <summary>
        /// Counting from NONE at 0, NORMAL is 1, WALL is 5 and MAX is 6.
        /// </summary>
        NONE = 0,
        NORMAL,
        LINK,
        METAL,
        MISTERY,
        WALL,
        MAX,
    };

    /* ------------------------------------------------------------
	[ 処理概要 ]
	プレイ背景表示のオンオフ切り替え

	[ 引数 ]
		flg : 表示フラグ
	[ 返値 ]
		なし
	  ------------------------------------------------------------ */
    public void PlayBgShow(bool flg)
    {
        if (flg)
        {
            objPlayBg.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            objPlayBg.GetComponent<Renderer>().enabled = false;
        }
    }

    /* ------------------------------------------------------------
	[ 処理概要 ]
	プレイ背景DOWN表示のオンオフ切り替え

	[ 引数 ]
		flg : 表示フラグ
	[ 返値 ]
		なし
	  ------------------------------------------------------------ */
    public void PlayBgDownShow(bool flg)
    {
        if (flg)
        {
            objPlayBgDown.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            objPlayBgDown.GetComponent<Renderer>().enabled = false;
        }
    }

    /* ------------------------------------------------------------
	[ 処理概要 ]
	初期処理
		awakeからではなく、描画位置をUICameraのあとに移動させる

	[ 引数 ]
		なし
	[ 返値 ]
		なし
	  ------------------------------------------------------------ */
    public void awake()
    {
        uiCamera = GameObject.Find("Main Camera");

        // プレイバック
        objPlayBg = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_PlayBg"));
        objPlayBg.name = "Ui_PlayBg";
        objPlayBg.transform.parent = uiCamera.transform;
        // The quad is a child of the camera, so it follows the camera and sits 0.2 ahead along its
        // local z axis.
        objPlayBg.transform.localPosition = new Vector3(0f, 0f, 0.2f);
        // Reading Renderer.material gives this object its own material copy, so this mid-grey,
        // opaque tint leaves the prefab's shared material unchanged.
        objPlayBg.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));
        PlayBgShow(true);

        // プレイバックダウン
        objPlayBgDown = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_PlayBgDown"));
        objPlayBgDown.name = "Ui_PlayBgDown";
        objPlayBgDown.transform.parent = uiCamera.transform;
        // This quad sits slightly below the main background and at z 0.19, just nearer the camera,
        // and it starts hidden.
        objPlayBgDown.transform.localPosition = new Vector3(0f, -0.0227f, 0.19f);
        objPlayBgDown.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));
        PlayBgDownShow(false);
    }
}
