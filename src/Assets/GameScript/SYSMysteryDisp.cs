/*
 * Plays the closing step of the mystery effect. MysteryDispFlgOn arms it when the meter fills.
 * While it is armed, each MysteryDispCalc call watches the field's mistery_shot_flg, which
 * hkFieldMan.shotBall sets after a mystery shot. The first call that sees both flags calls
 * PlaySe(false) on the AudioSeMysteryLoop object's script and clears both flags, so it acts once
 * per shot. MysteryDispInit and MysteryDispCancel disarm it.
 */
using UnityEngine;

//------------------------------------------------------------------------------
// ファイル名   : SYSMysteryDisp.cs
// 概  要       : ミステリー演出 (メーター満タンからミステリーオーブの発射まで)
//------------------------------------------------------------------------------
public class SYSMysteryDisp : MonoBehaviour
{
    hkFieldMan hk_field_Man;
    AudioSeMysteryLoop audio_se_mystery_loop;

    bool disp_flg;

    //-------------------------------------------------------------------------
    // 関数名   : Awake
    // 概  要   : Awake処理
    //-------------------------------------------------------------------------
    public void Awake()
    {
        hk_field_Man = Camera.main.GetComponent<hkFieldMan>();
        // The object is found by name, so it must already exist when Awake runs; DelboPlayer.Build
        // creates every object before Scene.Awake.
        audio_se_mystery_loop = GameObject.Find("AudioSeMysteryLoop").GetComponent<AudioSeMysteryLoop>();
    }

    //-------------------------------------------------------------------------
    // 関数名   : MysteryDispInit
    // 概  要   : ミステリー演出初期化 (ゲーム開始毎)
    //-------------------------------------------------------------------------
    public void MysteryDispInit()
    {
        disp_flg = false;
    }

    //-------------------------------------------------------------------------
    // 関数名   : MysteryDispFlgOn
    // 概  要   : メーターが満タンになった
    //-------------------------------------------------------------------------
    public void MysteryDispFlgOn()
    {
        disp_flg = true;
    }

    //-------------------------------------------------------------------------
    // 関数名   : MysteryDispCalc
    // 概  要   : ミステリーオーブが撃たれたらループ音を発射音に替えて終わる
    //-------------------------------------------------------------------------
    public void MysteryDispCalc()
    {
        // The field flag is cleared only here, so a shot made while this is unarmed leaves it set
        // until the next armed call.
        if (disp_flg && hk_field_Man.mistery_shot_flg)
        {
            audio_se_mystery_loop.PlaySe(false);
            hk_field_Man.mistery_shot_flg = false;
            disp_flg = false;
        }
    }

    //-------------------------------------------------------------------------
    // 関数名   : MysteryDispCancel
    // 概  要   : ゲームオーバー時の取り消し
    //-------------------------------------------------------------------------
    public void MysteryDispCancel()
    {
        disp_flg = false;
    }
}
