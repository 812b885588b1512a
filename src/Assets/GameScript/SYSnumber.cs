/*
 * Draws numbers as rows of digit quads under the camera: up to 16 independent rows (ids), each
 * with up to 7 digits. For each id, NumberDigitSet must record the digit count before NumberInit
 * creates and places that many quads. NumberDisp then writes a value's decimal digits into the
 * quads by moving each one's UVs onto a strip of ten cells, and NumberShow toggles their
 * visibility. NumberRelease destroys the quads by looking up the names NumberInit gave them.
 */
using UnityEngine;
//------------------------------------------------------------------------------
// ファイル名   : SYSnumber.cs
// 概  要       : 数字表示
// 注  意       :
//------------------------------------------------------------------------------
public class SYSnumber : MonoBehaviour
{
    GameObject uiCamera; //カメラObjectを代入

    private enum NUMBER_BUF
    {
        MAX = 16,
    }

    private enum NUMBER_DIGIT
    {
        MAX = 7,
    }

    /// <summary>
    /// Indexed [id, digit]. Digit 0 is the leftmost, most significant place.
    /// </summary>
    public GameObject[,] obj_number = new GameObject[(int)NUMBER_BUF.MAX,(int)NUMBER_DIGIT.MAX];

    /// <summary>
    /// Digit count per id. It stays 0 until NumberDigitSet is called, and while it is 0 every loop
    /// over that id does nothing.
    /// </summary>
    int[] number_digit = new int[(int)NUMBER_BUF.MAX];

    Vector2[] newUV = new Vector2[4];

    //-------------------------------------------------------------------------
    // 関数名   : Awake
    // 概  要   : Awake処理
    // 注  意   :
    //-------------------------------------------------------------------------
    public void Awake()
    {
        uiCamera = GameObject.Find("Main Camera"); //カメラObjectをシーン中から取得してuiCameraに代入
    }

    //-------------------------------------------------------------------------
    // 関数名   : setCellIndexNumber
    // 概  要   : ナンバーセット
    // 注  意   :
    //-------------------------------------------------------------------------
    void setCellIndexNumber(int id, int digit, int num_)
    {
       
        // Each digit takes one tenth of the texture width over its full height. For example, digit
        // 7 maps to u 0.7..0.8.
        float work = num_;
        work = work * 0.1f; //分母をUV設定と整合性を・・

        newUV[0] = new Vector2(work, 0.0f);
        newUV[1] = new Vector2((work + 0.1f), 0.0f);
        newUV[2] = new Vector2(work, 1.0f);
        newUV[3] = new Vector2((work + 0.1f), 1.0f);

        obj_number[id, digit].GetComponent<MeshFilter>().mesh.uv = newUV;
    }

    //-------------------------------------------------------------------------
    // 関数名   : NumberDigitSet
    // 概  要   : オブジェクト表示設定
    // 注  意   : 
    //-------------------------------------------------------------------------
    public void NumberDigitSet(int id, int digit)
    {
        // digit must be between 0 and 7 to fit the second dimension of obj_number.
        number_digit[id] = digit;
    }

    //-------------------------------------------------------------------------
    // 関数名   : NumberShow
    // 概  要   : オブジェクト表示
    // 注  意   : Start時に一度実行すること
    //-------------------------------------------------------------------------
    public void NumberShow(int id, bool flg)
    {
        int digit;
        //表示
        for (digit = 0; digit < number_digit[id]; digit++)
        {
            if (flg == true)
            {
                obj_number[id, digit].GetComponent<Renderer>().enabled = true;
            }
            else
            {
                obj_number[id, digit].GetComponent<Renderer>().enabled = false;
            }
        }
    }

    //-------------------------------------------------------------------------
    // 関数名   : NumberInit
    // 概  要   : ナンバー初期化
    // 注  意   : 
    //-------------------------------------------------------------------------
    public void NumberInit(int id, float x, float y)
    {
        int digit;
        int s_id;

        s_id = id;

        for (digit = 0; digit < number_digit[s_id]; digit++)
        {
            obj_number[s_id, digit] = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_CountNo"));
            // The name encodes id and digit, so NumberRelease can find the quad by name later.
            obj_number[s_id, digit].name = "Ui_Num_" + (s_id) + "_" + digit;
            obj_number[s_id, digit].transform.parent = uiCamera.transform;
            obj_number[s_id, digit].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1.0f));

            obj_number[s_id, digit].transform.localScale = new Vector3(0.0014f, 0.002f, 0.001f);
            //ヒット数
            float wk = digit;
            // Digits step 0.0015 to the right of x. For example, digit 3 of a row at x=0.01 sits
            // at 0.0145.
            wk = wk * 0.0015f;

            obj_number[id, digit].transform.localPosition = new Vector3(x + wk, y, 0.0115f);


        }
        // Quads are shown as soon as they exist and keep the prefab's own UVs until NumberDisp
        // runs.
        NumberShow(s_id, true);
    }

    //-------------------------------------------------------------------------
    // 関数名   : NumberDisp
    // 概  要   : ナンバー表示
    // 注  意   : 
    //-------------------------------------------------------------------------
    public void NumberDisp(int id, int no2)
    {
        int digit;

        int work_base = 1;
        int work_a;

        int work_no;

        int work_digit;


        // The chain below sets work_base to 10^(digits-1), the place value of the leftmost quad.
        // For example, 3 digits gives 100.
        work_digit = number_digit[id];

        if (work_digit == 1)
        {
            work_base = 1;
        }
        if (work_digit == 2)
        {
            work_base = 10;
        }
        if (work_digit == 3)
        {
            work_base = 100;
        }
        if (work_digit == 4)
        {
            work_base = 1000;
        }
        if (work_digit == 5)
        {
            work_base = 10000;
        }
        if (work_digit == 6)
        {
            work_base = 100000;
        }
        if (work_digit == 7)
        {
            work_base = 1000000;
        }


        // Digits come out from the top down. For no2=4071 with 3 digits: 4071/100=40 gives 0,
        // 4071/10=407 gives 7, and 4071/1 gives 1, so "071" is shown. Higher places are dropped
        // and leading zeros are kept. A negative no2 yields negative remainders, which fall
        // outside the 0..9 cells.
        for (digit = 0; digit < work_digit; digit++)
        {

            //--------
            work_a = no2 / work_base;
            work_no = work_a % 10;

            work_base = work_base / 10;

            setCellIndexNumber(id, digit, work_no);
        }
    }

    /// <summary>
    /// Finds the quads by name rather than through obj_number, and leaves number_digit and the
    /// array entries unchanged.
    /// </summary>
    public void NumberRelease()
    {
        int id;
        int digit;
        for (id = 0; id < (int)NUMBER_BUF.MAX; id++)
        {
            for (digit = 0; digit < number_digit[id]; digit++)
            {
                //ナンバー解放
                GameObject temp_gameobject;
                temp_gameobject = GameObject.Find("Ui_Num_" + (id) + "_" + digit);
                if (temp_gameobject != null)
                    Destroy(temp_gameobject);
            }
        }
    }
}
