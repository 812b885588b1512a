/*
 * Plays a "Ready" sign animation on a camera-attached object and, after a fixed number of frames,
 * signals GameInfo. SimplTutorialMsgDispCalc runs once per frame. Its frame counter starts the
 * sign at frame 12 and calls GameInfo at frame 1050. Meanwhile the sign grows, holds, then
 * squashes out, using integer scale values that are turned into a localScale.
 * SimplTutorialMsgCancel jumps both counters forward to cut the sequence short.
 */
using UnityEngine;

public class SYSsimplTutorialMsgDisp : MonoBehaviour {
	
	private enum MSG_DISP_FLLAME
	{
		READY = 45,
		OTHER = 110,
	};

	private struct SYS_SIMPL_TUTORIAL_MSG_DISP {

		public GameObject		ready_obj;
		public int				flame_count;
		public bool				one_unit_flg;
		public int				one_unit_count;
		public int			    one_unit_id;
		public int              one_unit_scale;
		public int              one_unit_scale_add_w;
		public int              one_unit_scale_add_h;
		public int              one_unit_rot;
	};

	GameObject uiCamera;
	GameInfo	game;
	
	SYSsimplTutorialMsgDisp.SYS_SIMPL_TUTORIAL_MSG_DISP sys_simpl_tutorial_msg_disp;
	
	// Readyの表示フラグをセットします
	void ReadyShow( bool flg){
		if( flg ){
			sys_simpl_tutorial_msg_disp.ready_obj.GetComponent<Renderer>().enabled = true;
		}else{
			sys_simpl_tutorial_msg_disp.ready_obj.GetComponent<Renderer>().enabled = false;
		}
	}
	
	/// <summary>
	/// Unity calls this on load; the sign is created hidden, and the frame-12 trigger in Calc shows
	/// it.
	/// </summary>
	public void Awake() {
		// GameInfoの参照を取得する.
		game = Camera.main.GetComponent<GameInfo>();
		
		uiCamera = GameObject.Find("Main Camera");
		
		// プレハブからUi_Readyのモデルデータを生成
		sys_simpl_tutorial_msg_disp.ready_obj = 	(GameObject)Instantiate(Resources.Load("Prefabs/Ui_Ready"));
		sys_simpl_tutorial_msg_disp.ready_obj.name = "Ui_Ready";
		// Readyの親オブジェクトをuiCameraに設定
		// 親からの相対的な座標指定が可能…カメラからの座標だけで済む
		sys_simpl_tutorial_msg_disp.ready_obj.transform.parent = uiCamera.transform;
		// カメラからある程度離して遠近問題が起こらない位置に設置...カメラの向きが変わっても映る
		sys_simpl_tutorial_msg_disp.ready_obj.transform.localPosition = new Vector3(0f, 0.011f, 0.095f);
		
		sys_simpl_tutorial_msg_disp.ready_obj.transform.GetComponent<Renderer>().material.SetColor  ("_Color",
																						new Color(0.5f, 0.5f, 0.5f, 1.0f));

		ReadyShow( false);
	}
	public void SimplTutorialMsgDispFirstInit(){
		SimplTutorialMsgDispInit();
	}
	public void SimplTutorialMsgDataLoad(){
	}
	public void SimplTutorialMsgDispInit(){
		sys_simpl_tutorial_msg_disp.flame_count = 0;
		sys_simpl_tutorial_msg_disp.one_unit_flg = false;
		sys_simpl_tutorial_msg_disp.one_unit_count = 0;
		sys_simpl_tutorial_msg_disp.one_unit_id = 0;
		sys_simpl_tutorial_msg_disp.one_unit_scale = 1000;
		sys_simpl_tutorial_msg_disp.one_unit_rot = 0;
	}
	public void SimplTutorialMsgDispCalc(){
		if( sys_simpl_tutorial_msg_disp.one_unit_flg ){
			// Readyのサイズ関連の演出処理です
			int work_w = 154;
			int work_rot = 1000;
			// The scale grows by 154 per frame from 1000 and clamps at 4096 on the 21st frame.
			sys_simpl_tutorial_msg_disp.one_unit_scale += work_w;
			if( sys_simpl_tutorial_msg_disp.one_unit_scale > 4096){
				sys_simpl_tutorial_msg_disp.one_unit_scale = 4096;
			}
			// rot starts at -20000 and gains 1000 per frame, reaching 0 after 20 frames. From the
			// 21st frame it overshoots every time, so from then on one_unit_count rises by one per
			// frame.
			sys_simpl_tutorial_msg_disp.one_unit_rot += work_rot;
			if( sys_simpl_tutorial_msg_disp.one_unit_rot > 0 ){
				sys_simpl_tutorial_msg_disp.one_unit_rot = 0;
				sys_simpl_tutorial_msg_disp.one_unit_count++;
			}
			ReadyShow( true);
			int chg_frame = (int)MSG_DISP_FLLAME.OTHER;
			if( sys_simpl_tutorial_msg_disp.one_unit_id == 0){
				chg_frame = (int)MSG_DISP_FLLAME.READY;
			}
			// Hold length: id 0 waits past 45 counted frames, others past 110. After that, height
			// shrinks by 250 per frame, and width grows by 350 (id 0) or shrinks by 200. Height
			// passes -3800 on the 16th step (-4000), which clamps it, hides the sign and ends the
			// animation.
			if( sys_simpl_tutorial_msg_disp.one_unit_count > chg_frame ){
				if( sys_simpl_tutorial_msg_disp.one_unit_id == 0){
					sys_simpl_tutorial_msg_disp.one_unit_scale_add_w += 350;
				}else{
					sys_simpl_tutorial_msg_disp.one_unit_scale_add_w -= 200;
				}
				sys_simpl_tutorial_msg_disp.one_unit_scale_add_h -= 250;
				if( sys_simpl_tutorial_msg_disp.one_unit_scale_add_h < -3800 ){
					sys_simpl_tutorial_msg_disp.one_unit_scale_add_h = -3800;
					sys_simpl_tutorial_msg_disp.one_unit_flg = false;
					sys_simpl_tutorial_msg_disp.one_unit_count = 0;
					ReadyShow( false);
				}
			}
			float scale_h = sys_simpl_tutorial_msg_disp.one_unit_scale + sys_simpl_tutorial_msg_disp.one_unit_scale_add_h;  // px -> cm / 256　×　(space / 0.011)...0.011はカメラ固定ポジションからの距離
			float scale_w = sys_simpl_tutorial_msg_disp.one_unit_scale + sys_simpl_tutorial_msg_disp.one_unit_scale_add_w;  // px -> cm / 256　×　(space / 0.011)...0.011はカメラ固定ポジションからの距離

			// Example at the end for id 0: height (4096 - 3800) * 0.0000027 is about 0.0008, and
			// width (4096 + 5600) * 0.00001 is about 0.097, giving a thin, wide strip. The scale
			// is still written on the frame the animation stops.
			scale_h *= 0.00000270f;
			scale_w *= 0.00001000f;
			sys_simpl_tutorial_msg_disp.ready_obj.transform.localScale = new Vector3( scale_w, scale_h, 0.001f);
		}
		
		if( sys_simpl_tutorial_msg_disp.flame_count == 12 ){
			SimplTutorialMsgDispOneUnitFlgOn( 0);
		}
		if( sys_simpl_tutorial_msg_disp.flame_count == 1050 ){
			game.SimplTutorialMsgFlgOn();
		}
		// The cap of 32000 keeps the equality checks above from matching again.
		if( sys_simpl_tutorial_msg_disp.flame_count < 32000 ){
			sys_simpl_tutorial_msg_disp.flame_count++;
		}
	}
	/// <summary>
	/// 10000 is past both hold lengths, so a running sign starts squashing out on the next frame.
	/// It is also past 12 and 1050, so those frame triggers no longer match.
	/// </summary>
	public void SimplTutorialMsgCancel(){
		sys_simpl_tutorial_msg_disp.one_unit_count = 10000;
		sys_simpl_tutorial_msg_disp.flame_count = 10000;
	}

	
	/// <summary>
	/// Requests are ignored while an animation runs. It resets the width and height offsets, which
	/// SimplTutorialMsgDispInit leaves as they are.
	/// </summary>
	void SimplTutorialMsgDispOneUnitFlgOn( int id){
		if( !sys_simpl_tutorial_msg_disp.one_unit_flg ){
			sys_simpl_tutorial_msg_disp.one_unit_flg = true;
			sys_simpl_tutorial_msg_disp.one_unit_id = id;
			sys_simpl_tutorial_msg_disp.one_unit_scale = 1000;
			sys_simpl_tutorial_msg_disp.one_unit_rot = -20000;
			sys_simpl_tutorial_msg_disp.one_unit_scale_add_w = 0;
			sys_simpl_tutorial_msg_disp.one_unit_scale_add_h = 0;
		}
	}
	
	public void SimplTutorialMsgDispOff(){
	}
}
