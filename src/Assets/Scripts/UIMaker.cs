/*
 * Reports which collider a newly begun touch hits, and builds, updates or removes named text
 * objects placed under the UI object. Query clears down before looking, so it is meant to run once
 * a frame before down is read. The text helpers reuse whatever object already carries the name and
 * create one only when the search fails.
 */
using UnityEngine;

// UIの構築 : タッチされたオブジェクトの取得と文字の表示
public class UIMaker : MonoBehaviour
{
    // このフレームでタッチされたオブジェクトの名前 (無ければ空)
    public string down = "";

    /* ------------------------------------------------------------
	[ 処理概要 ]
	初期化処理

	[ 返値 ]
		なし
	------------------------------------------------------------ */
    public void Init()
    {
        down = "";
    }

    /* ------------------------------------------------------------
	[ 処理概要 ]
	タッチの問い合わせ
		タッチが始まったフレームだけ、当たったオブジェクトの名前を down に入れる

	[ 返値 ]
		なし
	------------------------------------------------------------ */
    public void Query()
    {
        down = "";
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase != TouchPhase.Began) continue;

            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(i).position), out hit))
            {
                // When several touches begin in one frame, the last one that hits anything sets
                // down.
                down = hit.collider.name;
            }
        }
    }

    /* ------------------------------------------------------------
	[ 処理概要 ]
	文字の作成
		name から "_text" を除いた名前のオブジェクトの下に文字を置く

	[ 引数 ]
		text : 文字列
		name : 文字オブジェクトの名前
		size : 文字の大きさ
		x, y, z : 表示位置
	[ 返値 ]
		なし
	------------------------------------------------------------ */
    public void MakeText(string text, string name, float size, float x, float y, float z, bool flg)
    {
        // The parent is the name without "_text", so "score_text" goes under "score", which is
        // created under UI if it is missing.
        GameObject obj = GetObj(name.Replace("_text", ""));

        GameObject obj_text = GameObject.Find(name);
        if (obj_text == null)
        {
            obj_text = new GameObject(name);
            obj_text.AddComponent<TextMesh>();
            // A text found by name keeps its old parent; only newly made texts are attached here.
            obj_text.transform.parent = obj.transform;
        }
        obj_text.transform.localPosition = new Vector3(x, y, z);
        obj_text.GetComponent<TextMesh>().text = text;
        obj_text.GetComponent<TextMesh>().characterSize = size;
    }

    // オブジェクトの取得 (無ければUIの下に作る)
    public GameObject GetObj(string name)
    {
        GameObject obj = GameObject.Find(name);
        if (obj == null)
        {
            obj = new GameObject(name);
            obj.transform.parent = transform;
        }
        return obj;
    }

    // 表示を消す
    public void Off(string name)
    {
        GameObject obj = GameObject.Find(name);
        if (obj != null)
        {
            Destroy(obj);
        }
    }
}
