/*
 * Drives a full-screen translucent grey overlay that is parented to the main camera. awake creates
 * the overlay and must run first, because every other method uses the object it builds.
 * rareScreenFadeInit sets a fully covered state, and rareScreenFadeSet picks a direction and a
 * length. rareScreenFadeCalc is called once per frame: it steps alpha, reports progress through
 * result_id, and updates the material and renderer. A wait count holds back the END result for a
 * set number of frames after alpha reaches its limit.
 */
using UnityEngine;
public class SYSscreenFade : MonoBehaviour
{
	GameObject uiCamera;

	private enum SYS_RARE_SCREEN
	{
		FADE_FLAME = 15,
	};
	public enum SYS_RARE_SCREEN_FADE_COLOR
	{
		WHITE = 0,
		BLACK,
	};

	public enum SYS_RARE_SCREEN_FADE_MODE
	{
		IN = 0,
		OUT,
	};

	public enum SYS_RARE_SCREEN_FADE_RESULT
	{
		IN_NOW = 0,
		IN_END,
		OUT_NOW,
		OUT_END,
	};

	public struct SYS_RARE_SCREEN_FADE
	{
		public GameObject obj;
		public int	mode;
		public int	result_id;
		public int	color_id;
		public float	rate_div;
		public float	rate;
		public float alpha;
		public int result_weit_count;
		public int	result_weit_max;
		public bool invalid_flg;
	};

	public SYSscreenFade.SYS_RARE_SCREEN_FADE sys_rare_screen_fade;

	public void ScreenFadeShow(bool flg){
		if( flg ){
			sys_rare_screen_fade.obj.GetComponent<Renderer>().enabled = true;
		}else{
			sys_rare_screen_fade.obj.GetComponent<Renderer>().enabled = false;
		}
	}
	public bool ScreenFadeShowFlgGet(){
		return(sys_rare_screen_fade.obj.GetComponent<Renderer>().enabled);
	}
	/// <summary>
	/// The lowercase name means Unity does not call this as its Awake message, so it runs only when
	/// another script calls it.
	/// </summary>
	public void awake(){
		uiCamera = GameObject.Find("Main Camera");
		// プレハブからUi_Fadeのモデルデータを生成
		sys_rare_screen_fade.obj =	(GameObject)Instantiate(Resources.Load("Prefabs/Ui_Fade"));
		sys_rare_screen_fade.obj.name = "Ui_Fade";
		// 黒背景の親オブジェクトをuiCameraに設定
		// 親からの相対的な座標指定が可能…カメラからの座標だけで済む
		sys_rare_screen_fade.obj.transform.parent = uiCamera.transform;
		// カメラからある程度離して遠近問題が起こらない位置に設置...カメラの向きが変わっても映る
		sys_rare_screen_fade.obj.transform.localPosition = new Vector3(0f, 0f, 0.0113f);

		// This starting alpha of 0.5 matches a full cover, since rareScreenFadeCalc writes alpha
		// times 0.5.
		sys_rare_screen_fade.obj.transform.GetComponent<Renderer>().material.SetColor("_Color",
																						new Color(0.5f, 0.5f, 0.5f, 0.5f));
	}
	/// <summary>
	/// Starts in OUT mode with alpha 1 and rate_div 0. The next Calc therefore keeps the screen
	/// covered and, with a wait max of 0, reports OUT_END on that first call.
	/// </summary>
	public void rareScreenFadeInit(){
		sys_rare_screen_fade.mode			= 1;
		sys_rare_screen_fade.rate			= 1.0f;
		sys_rare_screen_fade.rate_div		= 0.0f;
		sys_rare_screen_fade.color_id		= 1;
		sys_rare_screen_fade.result_id		= 1;
		sys_rare_screen_fade.alpha			= 1.0f;
		sys_rare_screen_fade.result_weit_count= 0;
		sys_rare_screen_fade.result_weit_max	= 0;
		sys_rare_screen_fade.invalid_flg	= false;
	}
	public void rareScreenFadeCalc(){
		// While this is set, alpha, result and renderer all stay as they are.
		if( sys_rare_screen_fade.invalid_flg == true ){		// 禁止用のフラグです
			return;
		}
		// Instant fades (frame count 0, or 1, since rate 1.0 / 1 also gives 1.0) snap alpha to its
		// target before the normal step below.
		if( sys_rare_screen_fade.rate_div == 1.0f ){			// 即時を考慮
			if( sys_rare_screen_fade.mode == (int)SYS_RARE_SCREEN_FADE_MODE.OUT ){
				sys_rare_screen_fade.alpha = 1.0f;
			}else
			if( sys_rare_screen_fade.mode == (int)SYS_RARE_SCREEN_FADE_MODE.IN ){
				sys_rare_screen_fade.result_id = (int)SYS_RARE_SCREEN_FADE_RESULT.IN_NOW;
				sys_rare_screen_fade.alpha = 0.0f;
			}
		}
		if( sys_rare_screen_fade.mode == (int)SYS_RARE_SCREEN_FADE_MODE.OUT ){		// OUT
			sys_rare_screen_fade.result_id = (int)SYS_RARE_SCREEN_FADE_RESULT.OUT_NOW;
			sys_rare_screen_fade.alpha += sys_rare_screen_fade.rate_div;
			if( sys_rare_screen_fade.alpha >= 1.0f ){
				sys_rare_screen_fade.alpha = 1.0f;
				// Example: with a wait max of 20, END first appears on the 21st call after alpha
				// clamps, when the count reaches 20. A max above 1000 keeps the NOW result,
				// because the count stops at 1000.
				if( sys_rare_screen_fade.result_weit_count >= sys_rare_screen_fade.result_weit_max ){
					sys_rare_screen_fade.result_id = (int)SYS_RARE_SCREEN_FADE_RESULT.OUT_END;
				}
				if( sys_rare_screen_fade.result_weit_count < 1000 ){
					sys_rare_screen_fade.result_weit_count++;
				}
			}
		}else
		if( sys_rare_screen_fade.mode == (int)SYS_RARE_SCREEN_FADE_MODE.IN ){		// IN
			sys_rare_screen_fade.result_id = (int)SYS_RARE_SCREEN_FADE_RESULT.IN_NOW;
			sys_rare_screen_fade.alpha -= sys_rare_screen_fade.rate_div;
			if( sys_rare_screen_fade.alpha <= 0.0f ){
				sys_rare_screen_fade.alpha = 0.0f;
				if( sys_rare_screen_fade.result_weit_count >= sys_rare_screen_fade.result_weit_max ){
					sys_rare_screen_fade.result_id = (int)SYS_RARE_SCREEN_FADE_RESULT.IN_END;
				}
				if( sys_rare_screen_fade.result_weit_count < 1000 ){
					sys_rare_screen_fade.result_weit_count++;
				}
			}
		}
		// The grey stays fixed and only alpha changes, halved, so a full cover is 0.5 opacity.
		sys_rare_screen_fade.obj.transform.GetComponent<Renderer>().material.SetColor("_Color",
																						new Color(0.5f, 0.5f, 0.5f, sys_rare_screen_fade.alpha * 0.5f));
		
		// The renderer is switched off near zero alpha and back on otherwise, and is changed only
		// when its state differs.
		if( sys_rare_screen_fade.alpha  <= 0.01f ){
			if( ScreenFadeShowFlgGet() ){
				ScreenFadeShow( false);
			}
		}else{
			if( !ScreenFadeShowFlgGet() ){
				ScreenFadeShow( true);
			}
		}
	}
	/// <summary>
	/// mode takes a SYS_RARE_SCREEN_FADE_MODE value. A flame of 30 gives rate_div 1/30, so alpha
	/// crosses between 0 and 1 in 30 calls. A flame of 0 reports END at once and sets the wait
	/// count to 10, which meets any wait max up to 10.
	/// </summary>
	public void rareScreenFadeSet(int mode, int color_id, int flame){
		sys_rare_screen_fade.mode = mode;
		sys_rare_screen_fade.color_id = color_id;
		
		sys_rare_screen_fade.result_weit_count = 0;
		if( flame == 0 ){
			if( mode == (int)SYS_RARE_SCREEN_FADE_MODE.OUT ){
				sys_rare_screen_fade.result_id = (int)SYS_RARE_SCREEN_FADE_RESULT.OUT_END;
				sys_rare_screen_fade.alpha = 1.0f;
				sys_rare_screen_fade.result_weit_count = 10;
			}else
			if( mode == (int)SYS_RARE_SCREEN_FADE_MODE.IN ){
				// Alpha is left unchanged here; Calc's instant branch sets it to 0 on the next
				// call.
				sys_rare_screen_fade.result_id = (int)SYS_RARE_SCREEN_FADE_RESULT.IN_END;
				sys_rare_screen_fade.result_weit_count = 10;
			}
			sys_rare_screen_fade.rate_div = 1.0f;	
		}else{
			sys_rare_screen_fade.rate_div = sys_rare_screen_fade.rate / (float)flame;
		}
		
	}
	public int rareScreenFadeResultGet(){
		return( sys_rare_screen_fade.result_id);
	}
	/// <summary>
	/// This is compared with the wait count, which rareScreenFadeSet resets, so it can be set
	/// before or during a fade.
	/// </summary>
	public void rareScreenFadeResultWeitFlameSet( int flame){
		sys_rare_screen_fade.result_weit_max = flame;
	}
	public void rareScreenInvalidFlgOn(){
		sys_rare_screen_fade.invalid_flg = true;
	}
	public void rareScreenInvalidFlgOff(){
		sys_rare_screen_fade.invalid_flg = false;
	}
	void rareScreenDbgInfo()
	{
	}
}
