/*
 * Gathers shared helpers: integer min and max, distances, a step that eases toward a target, a
 * descending sort that carries ids along, sine-weighted interpolation, a rotation in the XZ plane,
 * a line-side test, text output, an OS check, ranking calls through the Android Java bridge, and
 * flick detection. Awake caches GameInfo, which the flick tests use for their threshold, and
 * UIMaker, which Printf uses. The flick tests only read the public delta buffers, so the buffers
 * must be filled from outside.
 */
using UnityEngine;

public class Common : MonoBehaviour {

	private GameInfo game;
	private UIMaker ui_maker;

	/// <summary>
	/// These fields are public, set in Awake, and not read anywhere in this class.
	/// </summary>
	public float scale_y;
	public float offset_x;
	public float offset_y;

	/// <summary>
	/// The four directional flick tests read only index 0. FlickNotFlgGet reads all three entries.
	/// </summary>
	public float[] delta_buf_x = new float[3];
	public float[] delta_buf_y = new float[3];

	public enum BGM { TITLE = 3, };
	public enum SE { TOUCH_SYS_03 = 5, };

	//========================
	// common
	//========================
	void  Awake()
	{
		game = Camera.main.GetComponent<GameInfo>();
		// Needs a GameObject named "UI" carrying UIMaker; without one, Find returns null and the
		// GetComponent call throws.
		ui_maker = GameObject.Find ("UI").GetComponent<UIMaker> ();

		scale_y = 0.00354f;
		offset_x = 0.00185f;
		offset_y = (-0.0008f);
	}

	public int hkMin( int a,int b){
		if (a > b) {
			return b;
		}
		return a;
	}

	public int hkMax( int a,int b){
		if (a > b) {
			return a;
		}
		return b;
	}
	
	/// <summary>
	/// SCRX and SCRY return their input unchanged.
	/// </summary>
	public int  SCRX(int x){	
			return x; 
	}
	
	public int SCRY( int y ){	
			return y; 
	}

	/// <summary>
	/// The square root of a square gives the absolute difference, so 2 and 5 give 3.
	/// </summary>
	public float H_Calc_Length_1d(float v0 ,float v1 ){	
		float sa = v0 - v1; 
		return Mathf.Sqrt( sa*sa );
	}

	public float CalcLength2d (float v0_x,float v0_y,float v1_x,float v1_y){
		float sax = v0_x - v1_x;
		float say = v0_y - v1_y;
		return Mathf.Sqrt( sax*sax + say*say );
	}

	/// <summary>
	/// Each call closes alpha/(1+alpha) of the gap to pos. With work 0, pos 10 and alpha 1 the
	/// result is 5, and the next call gives 7.5. Once the result is within 0.5 of pos it snaps to
	/// pos, so repeated calls land exactly on the target. An alpha of -1 divides by zero.
	/// </summary>
	public  float H_Calc_Trace_Idast_1d_Calc( float work , float pos , float alpha )
	{
		//------------------------------------------------------
		work = pos - ( pos - work ) / (1.0f + alpha );
		
		if( H_Calc_Length_1d( work , pos ) < 0.5f ){	work = pos;	}
		//------------------------------------------------------
		return work;
	}

	/// <summary>
	/// Bubble sort into descending order that swaps id_buf in step with sort_buf, so each id stays
	/// paired with its value. It always runs max full passes. Equal values are not swapped, so ties
	/// keep their order. Both arrays need at least max elements.
	/// </summary>
	public void H_Calc_Max_Sort_Int( int max , int[] sort_buf , int[] id_buf ){
		int  buf_loop_02;
		int buf_loop_03;
		int buf_work_01 = 0;
		int buf_work_01_id = 0;

		
		for( buf_loop_03 = 0 ; buf_loop_03 < max ; buf_loop_03++ ){
			for( buf_loop_02 = 0 ; buf_loop_02 < max - 1 ; buf_loop_02++ ){				
				if( sort_buf[ buf_loop_02 ] < sort_buf[ buf_loop_02 + 1 ] ){
					buf_work_01 = sort_buf[ buf_loop_02 ];
					buf_work_01_id = id_buf[ buf_loop_02 ];
					
					sort_buf[ buf_loop_02 ] = sort_buf[ buf_loop_02 + 1 ];
					sort_buf[ buf_loop_02 + 1 ] = buf_work_01;
					
					id_buf[ buf_loop_02 ] = id_buf[ buf_loop_02 + 1 ];
					id_buf[ buf_loop_02 + 1 ] = buf_work_01_id;
				}
			}
		}
	}

	/// <summary>
	/// The constant converts degrees to radians. rot 0 gives x1, 90 gives x2, 30 gives their
	/// midpoint, and 270 gives x1 - (x2 - x1).
	/// </summary>
	public float  CalcSinTblGet( float x1 , float x2 , float rot ){ 
		float work = x1 + ( - x1 + x2 ) * Mathf.Sin( 0.017453292f * rot ); 
		return work;
	}


	/// <summary>
	/// rad is in radians and y is dropped. For v1 = (1,0,0), rad 0 gives (0,0,1) and rad π/2 gives
	/// (1,0,0).
	/// </summary>
	public void H_Calc_Rot(Vector3 v1, float rad, out Vector3 dst )
	{
		float s = Mathf.Sin( rad );
		float c = Mathf.Cos( rad );
		dst.x =   v1.x * s - v1.z * c;
		dst.y =   0.0f;
		dst.z =   v1.x * c + v1.z * s;
	}


	/// <summary>
	/// Uses the sign of the XZ cross-product expression. With v0 at the origin and v1 = (0,0,1),
	/// pos (1,0,0) gives -1 &lt; 0 and returns 1, while pos (-1,0,0) gives 1 and returns -1. A
	/// point exactly on the line also returns -1.
	/// </summary>
	public int CalcLineWrongSideOut2d(Vector3 pos,Vector3 v0,Vector3 v1)
	{
		if(( ( v1.z - pos.z ) * v0.x + ( pos.z - v0.z ) * v1.x + ( v0.z - v1.z ) * pos.x  ) < 0.0f ){
			return 1;
		}else{
			return -1;
		}
	}

	//============================
	// printf
	//============================
	public void  Printf(float x, float y , string msg, string obj_name ,float size = 1.0f)
	{
		// The text object is named obj_name + "_text", and the object found under obj_name is then
		// reset to a fixed local position.
		ui_maker.MakeText(msg,obj_name + "_text",size ,x,y , 0.01f , false );		

		ui_maker.GetObj(obj_name).transform.localPosition = new Vector3( 0.0f , 0.0f , -0.099f );
	}

	/// <summary>
	/// Returns true only when the OS string contains none of the three substrings. "Android OS
	/// 2.3.4 / API-10" contains "Android OS 2." and gives false. "Android OS 11.0 (REL)" has a
	/// digit after the 1, so it does not contain "Android OS 1." and gives true. "Windows 10" gives
	/// false.
	/// </summary>
	public bool  AndroidScoreCheckFlg()
	{
		string work = string.Empty;
		bool android_flg = false;
		bool android_2_flg = false;
		bool windows_flg = false;
		int index = (-1);
		bool out_flg = false;

		work = SystemInfo.operatingSystem;
		
		
		//-- memo
		//NVIDIA Tegra3 CPU 4Core / 2GB Memory / I.Oedge
		
		//-- player info --
		
		//Android OS 11.0 (REL)
		//Android OS 16.2 (eng.git.20140128.111449)
		
		//Android OS 2.2 / API-8 (FRF91/1358265_256575)
		//Android OS 2.3.4 / API-10 (GRI40/335726)
		//Android OS 2.3.5 / API-10 (GINGERBREAD/eng.se.infra.20130924.151933)
		//Android OS 4.1.1 / API-16 (100.4.B.0.568/RU_user.1211216)

		//Windows 10 (10.0.0) 64bit
		
		
		//--- android
		index = work.IndexOf( "Android OS 1." );
		if( index != -1 ){	android_flg = true;	}

		//---- android over 2
		index = work.IndexOf( "Android OS 2." );
		if( index != -1 ){	android_2_flg = true;	}

		//---- edittor check
		index = work.IndexOf( "Windows" );
		if( index != -1 ){	windows_flg = true;	}

		if( android_flg == false && android_2_flg == false && windows_flg == false ){
			out_flg = true;
		}

		return out_flg;
	}
	
	/// <summary>
	/// Wraps the ranking id and the score text in one-element arrays. It gets the controller
	/// instance from the static getIncetance using the current Unity activity, then calls
	/// sendScore. It works only where the Android Java bridge exists.
	/// </summary>
	public void PostRanking(int score)
	{
		string[] ranking_array = new string[1];
		string[] score_array = new string[1];
		AndroidJavaClass ranking_controller = new AndroidJavaClass ("jp.basicinc.gamefeat.ranking.android.sdk.controller.GFRankingController");
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		ranking_array[0] = "YOUR_RANKING_ID";
		score_array[0] = score.ToString();
		AndroidJavaObject instance = ranking_controller.CallStatic <AndroidJavaObject>("getIncetance",currentActivity);
		instance.Call("sendScore",ranking_array,score_array);
	}
	
	/// <summary>
	/// Calls the static show with the current activity and the same ranking id literal that
	/// PostRanking uses.
	/// </summary>
	public void ShowRanking()
	{
		AndroidJavaClass ranking_controller = new AndroidJavaClass ("jp.basicinc.gamefeat.ranking.android.sdk.controller.GFRankingController");
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		ranking_controller.CallStatic ("show", activity,"YOUR_RANKING_ID");
	}

	/// <summary>
	/// The threshold is FlickGet() + 3, and the x delta must pass it while |dy| &lt; |dx|. With
	/// FlickGet 2 the threshold is 5: dx 6, dy 4 is true, but dx 6, dy 7 is false.
	/// </summary>
	public bool FlickRightFlgGet(){
		float range = game.FlickGet() + 3.0f;
		float work = delta_buf_x[0];
		if( work < 0 ){ work *= -1.0f; }
		if( delta_buf_x[0] > range && delta_buf_y[0] < work && delta_buf_y[0] > -work ){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Mirror of the right test: dx must be below -threshold, with |dy| &lt; |dx|.
	/// </summary>
	public bool FlickLeftFlgGet(){
		float range = game.FlickGet() + 3.0f;
		float work = delta_buf_x[0];
		if( work < 0 ){ work *= -1.0f; }
		if( delta_buf_x[0] < -range && delta_buf_y[0] < work && delta_buf_y[0] > -work ){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Same test on the y axis with positive dy and |dx| &lt; |dy|; pull below uses negative dy.
	/// </summary>
	public bool FlickUpFlgGet(){
		float range = game.FlickGet() + 3.0f;
		float work = delta_buf_y[0];
		if( work < 0 ){ work *= -1.0f; }
		if( delta_buf_y[0] > range && delta_buf_x[0] < work && delta_buf_x[0] > -work ){
			return true;
		}
		return false;
	}
	
	public bool FlickPullFlgGet(){
		float range = game.FlickGet() + 3.0f;
		float work = delta_buf_y[0];
		if( work < 0 ){ work *= -1.0f; }
		if( delta_buf_y[0] < -range && delta_buf_x[0] < work && delta_buf_x[0] > -work ){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// True when all six entries lie strictly inside ±threshold and entry 0 equals entry 1 on both
	/// axes. With threshold 5, x {1,1,-2} and y {0,0,4} is true, while x {1,2,0} is false.
	/// </summary>
	public bool FlickNotFlgGet(){
		float range = game.FlickGet() + 3.0f;
		if( (delta_buf_x[0] < range && delta_buf_x[0] > -range && delta_buf_x[1] < range && delta_buf_x[1] > -range && delta_buf_x[2] < range && delta_buf_x[2] > -range && delta_buf_y[0] < range && delta_buf_y[0] > -range && delta_buf_y[1] < range && delta_buf_y[1] > -range && delta_buf_y[2] < range && delta_buf_y[2] > -range  && delta_buf_x[0] == delta_buf_x[1] && delta_buf_y[0] == delta_buf_y[1] ) ){
			return true;
		}
		return false;
	}
	
	
}
