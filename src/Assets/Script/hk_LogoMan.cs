/*
 * Shows chain feedback on the camera: a logo picked from a six-band texture that scales in and out
 * over about a second, and a three-digit chain number that eases down into view, holds, then eases
 * back up and hides. Awake builds both as quads parented to the main camera. update, which the
 * game task's vblank calls, steps the logo's status machine and eases the number's height toward
 * terget, hiding the digits while that height is above 300. setDelboToLogo is the entry point for
 * each chain result, and GameInfo's mystery flags can also request the big number.
 */
using UnityEngine;

public class hkLogoMan : MonoBehaviour {

    // キャッシュ用の変数一覧
    private GameInfo game;
    private GameObject uiCamera;
    private Common common;
    private AudioSe audio_se;
    private AudioSeLogo audio_logo_se;

    enum LOGOMODE
    {
        NONE=0x0,
        READY,
        GAME,
        OVER
    };

    enum LOGOSTATUS
    {
        NONE=0x0,
        START,
        EXEC,
        END,
        MAX
    };

    enum LOGOTYPE
    {
        NONE=0x0,
        GOOD0,
        GOOD1,
        GOOD2,
        GOOD3,
        GOOD4,
        GOOD5,
        REPLAY,
        GOTITLE,
        GAMEOVER
    };

    //画像切り替え用のONOFFフラグ
    private int status;
    private int type;
    private int mode;
    private short seSeqId;
    private bool disp_flg;
    private int num;
    private int count;
    private float terget;


    // 処理担当オブジェクトの宣言
    private GameObject objLogo;
    private GameObject[] obj_chain_number=new GameObject[3];

	// 処理担当変数
    private float   chain_number_work=310.0f;
    private int     chain_number_init_flg=0;
    private int     chain_number_count =0;

	// UV設定用
    private Vector2[] newUV = new Vector2[4];

    // ロゴアニメーション用のデータ
    private bool logo_anime_flg = false;
    private float logo_anime_time = 0.0f;
    private int logo_anime_progress = 0;
    private float logo_anime_scale_add = 0.0f;

    //表示復活処理
    void Logo_animRestart()
    {

        // アニメーション制御
        logo_anime_flg = true;
        logo_anime_time = 0.0f;
        logo_anime_progress = 0;

        logo_anime_scale_add = 0.0f;

        //　 アニメーション画像のサイズ変更
		objLogo.transform.localScale = new Vector3( 0.018f, 0.0044f, 0.001f );
    }

    void Logo_animCalc()
    {
        // Scale grows 2.2 times faster in x than in y. Phase 0 grows by 0.1 per second for 0.15 s,
        // phase 1 shrinks at the same rate for 0.1 s, phase 2 holds for 0.57 s and phase 3 shrinks
        // by 0.047 per second for 0.19 s. Phase 4 hides the logo and sets END. After phase 0 the
        // extra scale is about 0.015, giving roughly 0.051 by 0.0194.
        if( logo_anime_flg == true )
        {
            //パッと表示される処理 基本位置
            objLogo.transform.localScale = new Vector3( 0.018f+logo_anime_scale_add*2.2f, 0.0044f+logo_anime_scale_add, 0.001f );

            logo_anime_time += Time.deltaTime;

            if( logo_anime_progress == 0 )
            {
                // 拡大
                logo_anime_scale_add+=Time.deltaTime * 0.1f;

                if( logo_anime_time > 0.15f )                                 { logo_anime_time = 0.0f; logo_anime_progress++; }
            }
            else if( logo_anime_progress == 1 )
            {
                // 縮む
                logo_anime_scale_add-=Time.deltaTime * 0.1f;

                if( logo_anime_time > 0.1f )                                 { logo_anime_time = 0.0f; logo_anime_progress++; }
            }
            else if( logo_anime_progress == 2 )
            {
                // 待機
                if( logo_anime_time > 0.57f )                                 { logo_anime_time = 0.0f; logo_anime_progress++; }
            }
            else if( logo_anime_progress == 3 )
            {
                // 縮小

                logo_anime_scale_add-=Time.deltaTime * 0.047f;
                if( logo_anime_time > 0.19f )                                 { logo_anime_time = 0.0f; logo_anime_progress++; }
            }
            else if( logo_anime_progress == 4 )
            {
                // 表示終了
                logo_anime_flg = false;
                LogoShow(false);

                // 終了状態へ
                 status=(int)LOGOSTATUS.END;
            }
        }
    }

    // ロゴ画像のUV設定
    void Logo_animSetSeq(int id)
    {
        // The texture holds six logos in horizontal bands one sixth high: id 1 takes the top band
        // (0.833 to 1) and id 6 the bottom (0 to 0.167). Other ids write nothing, so the mesh gets
        // whatever newUV last held; animSetSeq writes to the same array.
        if(id == 1){
	        newUV[0] = new Vector2( 0, 0.833333f );
	        newUV[1] = new Vector2( 1, 0.833333f );
	        newUV[2] = new Vector2( 0, 1.0f );
	        newUV[3] = new Vector2( 1, 1.0f );
        }else
        if(id == 2){
	        newUV[0] = new Vector2( 0, 0.666666f );
	        newUV[1] = new Vector2( 1, 0.666666f );
	        newUV[2] = new Vector2( 0, 0.833333f );
	        newUV[3] = new Vector2( 1, 0.833333f );
        }else
        if(id == 3){
	        newUV[0] = new Vector2( 0, 0.499999f );
	        newUV[1] = new Vector2( 1, 0.499999f );
	        newUV[2] = new Vector2( 0, 0.666666f );
	        newUV[3] = new Vector2( 1, 0.666666f );
        }else
        if(id == 4){
	        newUV[0] = new Vector2( 0, 0.333333f );
	        newUV[1] = new Vector2( 1, 0.333333f );
	        newUV[2] = new Vector2( 0, 0.499999f );
	        newUV[3] = new Vector2( 1, 0.499999f );
        }else
        if(id == 5){
	        newUV[0] = new Vector2( 0, 0.166666f );
	        newUV[1] = new Vector2( 1, 0.166666f );
	        newUV[2] = new Vector2( 0, 0.333333f );
	        newUV[3] = new Vector2( 1, 0.333333f );
        }else
        if(id == 6){
	        newUV[0] = new Vector2( 0, 0 );
	        newUV[1] = new Vector2( 1, 0 );
	        newUV[2] = new Vector2( 0, 0.166666f );
	        newUV[3] = new Vector2( 1, 0.166666f );
        }

        objLogo.GetComponent<MeshFilter>().mesh.uv = newUV;
    }

    //連鎖数値のUV設定
    void animSetSeq(int id,int num_)
    {
	    // The digit strip has ten columns 0.1 wide and full height; for example, digit 7 maps to u
	    // 0.7 to 0.8.
	    float set_u=num_;
	    set_u*=0.1f;

        newUV[0] = new Vector2( set_u, 0 );
        newUV[1] = new Vector2( set_u+0.1f, 0 );
        newUV[2] = new Vector2( set_u, 1 );
        newUV[3] = new Vector2( set_u+0.1f, 1 );

        obj_chain_number[id].GetComponent<MeshFilter>().mesh.uv = newUV;
    }

    void LogoShow(bool flg)
    {
        objLogo.GetComponent<Renderer>().enabled = flg;
    }

    void NumComboShow(int id,bool flg)
    {
        obj_chain_number[id].GetComponent<Renderer>().enabled = flg;
    }

	void Awake()
	{
		//外部とのリンク用オブジェクト取得
		game = Camera.main.GetComponent<GameInfo>();
		uiCamera = GameObject.Find("Main Camera");
		common = Camera.main.GetComponent<Common>();
		audio_se = Camera.main.GetComponent<AudioSe>();
		audio_logo_se = GameObject.Find("AudioSeLogo").GetComponent<AudioSeLogo>();

        objLogo = Instantiate(Resources.Load("Prefabs/Ui_Logo"))as GameObject;
        objLogo.name = "Ui_Logo";
        objLogo.transform.parent = uiCamera.transform;
        objLogo.transform.localPosition = new Vector3(0.0f, 0.009f, 0.09f);
        objLogo.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1.0f));
        LogoShow(false);

		//数字の表示処理が３つある。
		int id;

		float xadd=0.0f;
		// Three digit quads, hundreds to units from left to right and 0.008 apart, each starting
		// on digit 0 and hidden.
		for(id=0;id<3;id++)
		{
            obj_chain_number[id] = Instantiate(Resources.Load("Prefabs/Ui_NumCombo"))as GameObject;
            obj_chain_number[id].name = "Ui_NumCombo";
            obj_chain_number[id].transform.parent = uiCamera.transform;
            obj_chain_number[id].transform.localPosition = new Vector3(xadd, 0.0f, 0.09f);
            obj_chain_number[id].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1.0f));
		    xadd+=0.008f;
            //UV指定3つを全て0にする
            animSetSeq(id,0);
            NumComboShow(id,false);
		}

        // Only GAME mode drives the logo status in update. READY and OVER do nothing, and this
        // class sets mode only here.
        mode = (int)LOGOMODE.GAME;
        seSeqId = -1;

		disp_flg=false;
		num=0;
		count=0;

		// Starting at 310, like chain_number_work, keeps the number above the 300 hide line until
		// SujiBigDispFlgOn lowers the target.
		terget=310.0f;
	}

    public void update()
    {
        switch( mode )
        {
        case (int)LOGOMODE.READY:
            break;

        case (int)LOGOMODE.GAME:
            // START moves to EXEC after one frame, EXEC runs the animation until phase 4 sets END,
            // and END hides the logo and returns to NONE.
            switch( status )
            {

                // 何もしない
                case (int)LOGOSTATUS.NONE:
                break;

                //セリフのセッティング
                case (int)LOGOSTATUS.START:
                    {
                        status = (int)LOGOSTATUS.EXEC;; //再生する位置
                    }
                    break;

                //アニメーション表示処理
                case (int)LOGOSTATUS.EXEC:
                    Logo_animCalc();

                    break;

                //セリフ終了処理
                case (int)LOGOSTATUS.END:
                    LogoShow( false );
                    status = (int)LOGOSTATUS.NONE;
                    break;
            }
            break;

        case (int)LOGOMODE.OVER:
            break;
        }

        //--------------------------スコア登場アニメーション終了


        //連鎖関連の処理

        //連鎖用のカウンター前進
        chain_number_count++;

        //カウンターを一周させる
        if(chain_number_count>220){
            // The counter wraps back to 0 after passing 220.
            chain_number_count=0;
        }

        //連鎖数値の動きを目標値にイージングさせる関数を呼ぶ
        chain_number_work=common.H_Calc_Trace_Idast_1d_Calc(chain_number_work,terget,0.18f);

        //連鎖数値が３００を超えている時は消す
        if(chain_number_work>300.0f){
            // While the eased height is above 300, all three digits are hidden; otherwise
            // SujiBigDisp lays them out at that height, truncated to int.
            NumComboShow(0,false);
            NumComboShow(1,false);
            NumComboShow(2,false);
        }else{
            SujiBigDisp((int)chain_number_work,num);

        }


        //ミステリーの大数値表示要求があれば表示する
        if(game.MisteryBigSujiDispFlgGet()){
            // A mystery request is handled once and its flag and number are cleared, so it acts on
            // a single frame.
            SujiBigDispFlgOn(game.MisteryBigSujiNumberGet());

            //■１フレーム分処理が終わったので、フラグを下げる
            game.MisteryBigSujiDispFlgOff();
            game.MisteryBigSujiNumberSet(0);

        }

        // The shared frame counter stops rising at 1000; setDelboToLogo compares it with 71.
        if(game.MisteryBigSujiDispFlameCountGet()<1000){
            game.MisteryBigSujiDispFlameCountSet(game.MisteryBigSujiDispFlameCountGet()+1);
        }
    }

    //連鎖ロゴの表示開始
    private void setLogo(int nn){
        //セリフを設定
        Logo_animSetSeq( nn );

        LogoShow( true );

        Logo_animRestart();
        status = (int)LOGOSTATUS.START;

        //演出効果音
        if(nn>3){
            // Chains of 30 or more (logo ids 4 to 6) get sound 1; smaller ones get sound 0.
            audio_logo_se.PlaySe(1);
        }else{
            audio_logo_se.PlaySe(0);
        }

    }

    //デルボをロゴに変える処理。
    //フィールドから送られるデータを受け取る工夫
    public void setDelboToLogo(int nn){
        // A chain of 5 or more also shows the big number, but only once the shared frame counter
        // is past 71. Logo ids rise with chain size: 10 to 14 gives 1, 15 to 19 gives 2, then one
        // more per ten up to 6 for 50 and above. Chains under 10 show no logo.
        if(game.MisteryBigSujiDispFlameCountGet()>71 && nn>=5){
            SujiBigDispFlgOn(nn);
        }

        ///連鎖ロゴ表示処理
        if(nn>=50){
            setLogo(6);
        }else if(nn>=40){
            setLogo(5);
        }else if(nn>=30){
            setLogo(4);
        }else if(nn>=20){
            setLogo(3);
        }else if(nn>=15){
            setLogo(2);
        }else if(nn>=10){
            setLogo(1);
        }
    }

    //連鎖数値の変化
    void SujiBigDisp(int y,int no2)
    {

        int i;

        // Digits are taken hundreds first: for 47, 47/100%10 is 0, 47/10%10 is 4 and 47/1%10 is 7.
        // The UVs are written only while count is 0, the first call after SujiBigDispFlgOn, so the
        // digits stay fixed while the number moves.
        int no2_nyu=100;

        int d;
        int tcou=3;

        //数値イージング処理値の追加ずらし。
        float set_num_diff=(float)y;

        for(i=0;i<tcou;i++){
            //各桁の数字
            d=no2/no2_nyu%10;
            no2_nyu/=10;

            if(count==0){
                animSetSeq(i,d);
            }

        }

        //数値の高さ設定
        set_num_diff*=0.00015f;

        //数値表示用
        float x_wk=0;
        // Height is the eased value times 0.00015; for example, 140 gives 0.021. The row shifts
        // left less as the number gets longer, so the visible digits sit around the centre. Values
        // of 1000 or more keep their earlier positions.
        for(i=0;i<3;i++){

            //数値横並び用////////////
            if(no2<10){
                obj_chain_number[i].transform.localPosition = new Vector3(x_wk-0.0159f,set_num_diff,0.09f);
            }else if(no2<100){
                obj_chain_number[i].transform.localPosition = new Vector3(x_wk-0.012f,set_num_diff,0.09f);
            }else if(no2<1000){
                obj_chain_number[i].transform.localPosition = new Vector3(x_wk-0.008f,set_num_diff,0.09f);
            }
            ///////////////////////
            x_wk+=0.008f;
        }

        // Leading zeros are hidden; for example, 47 shows only the tens and units quads.
        if(no2>99){
            NumComboShow(0,true);
            NumComboShow(1,true);
            NumComboShow(2,true);
        }else{
            if(no2>9){
                NumComboShow(0,false);
                NumComboShow(1,true);
                NumComboShow(2,true);
            }else{
                NumComboShow(0,false);
                NumComboShow(1,false);
                NumComboShow(2,true);
            }
        }

        //処理終了間近で、数値チェンジ
        if(count<1000){
            // count stops at 1000. At the 55th call the display switches off and the target
            // returns to 310, so the number eases back up and is hidden once past 300.
            count++;
        }

        //一定フレーム経過で表示を終える
        if(count==55){
            //フラグをオフにする
            SujiBigDispFlgOff();
        }
    }

    //鬼数値演出
    void SujiBigDispFlgOn(int n){
        // A new value is ignored while one is already showing, so a later chain cannot replace it
        // until count reaches 55.
        if(disp_flg==false){
            disp_flg=true;
            num=n;
            count=0;

            terget=140;

        }
    }

    void SujiBigDispFlgOff(){
        disp_flg=false;
        terget=310;

    }

    //表示フラグの取得
    bool SujiBigDispFlgGet(){
        return disp_flg;
    }
}
