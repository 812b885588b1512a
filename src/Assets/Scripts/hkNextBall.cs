/*
 * Keeps a queue of up to six upcoming ball colours, each 0–3, draws them as quads parented to the
 * main camera, and draws a meter whose fill follows the game's mystery count. awake builds every
 * quad and fills the queue. update, called each frame, refills one slot about every 91 calls,
 * redraws the queue and meter, and reports the queue length to GameInfo. pickupBall takes from the
 * front and shifts the rest left, and Reset refills all six. hkNextBallRelease destroys the
 * objects by name and clears game so update stops.
 */
using UnityEngine;

public class hkNextBall : MonoBehaviour {
	/// <summary>
	/// NEXTBALL sizes both slot arrays and bounds every loop over them.
	/// </summary>
	enum MAX{
		NEXTBALL		= 6,
	}

	enum NEXTBALLSTATUS{
		NONE			= 0,
		INIT			= 1,
		WAIT			= 2,
		ACTIVE			= 3,
	}
	
	private GameInfo	game;
	private GameObject	uiCamera;
	private hkBall		hk_ball;
	private Common		common;
	
	/// <summary>
	/// Starts at -1, which matches no case, so the switch in update does nothing until awake sets
	/// INIT.
	/// </summary>
	private int			status		= -1;
	
	private GameObject[]	next_ball_obj	= new GameObject[(int)MAX.NEXTBALL];
	private int[]		color			= new int[(int)MAX.NEXTBALL];
	/// <summary>
	/// Count of filled slots at the front of color, from 0 to 6; slots from num upward are hidden.
	/// </summary>
	private int	num;
	/// <summary>
	/// Calls left until the next refill; set to 90 after each refill and forced negative when the
	/// queue empties.
	/// </summary>
	private float		timer;
	private	bool		disp_flg	= false;
	private float		tmp_local_offset_x	= 0.008f;
	private float		tmp_local_offset_y	= -0.0262f;
	private Vector2[]	newUV		= new Vector2[4];
	
	private float		mistery_meter_msg_blink_scale_sin;
	private bool		mistery_meter_msg_blink_flg	= false;
	private int			mistery_meter_msg_blink_count;
	
	private GameObject	next_ball_tray_obj;
	private GameObject	meter_base;
	private GameObject	meter_flame;
	private GameObject	meter_line;
	private GameObject	mystery_meter_logo;
	private GameObject	obj_button_put;
	private GameObject	obj_button_pull;
	
	//--------------
	void	NextBall_setCellIndex( int id, int col_id ){
		// Picks one quarter of a texture split into four columns: col_id n maps u from n/4 to
		// (n+1)/4 over the full v range, e.g. 2 gives 0.5 to 0.75. A value outside 0–3 matches no
		// branch and reapplies whatever newUV last held.
		if(col_id == 0){
			newUV[0] = new Vector2(0f/4f, 0f/1f);
			newUV[1] = new Vector2(1f/4f, 0f/1f);
			newUV[2] = new Vector2(0f/4f, 1f/1f);
			newUV[3] = new Vector2(1f/4f, 1f/1f);
		}
		if(col_id == 1){
			newUV[0] = new Vector2(1f/4f, 0f/1f);
			newUV[1] = new Vector2(2f/4f, 0f/1f);
			newUV[2] = new Vector2(1f/4f, 1f/1f);
			newUV[3] = new Vector2(2f/4f, 1f/1f);
		}
		if(col_id == 2){
			newUV[0] = new Vector2(2f/4f, 0f/1f);
			newUV[1] = new Vector2(3f/4f, 0f/1f);
			newUV[2] = new Vector2(2f/4f, 1f/1f);
			newUV[3] = new Vector2(3f/4f, 1f/1f);
		}
		if(col_id == 3){
			newUV[0] = new Vector2(3f/4f, 0f/1f);
			newUV[1] = new Vector2(4f/4f, 0f/1f);
			newUV[2] = new Vector2(3f/4f, 1f/1f);
			newUV[3] = new Vector2(4f/4f, 1f/1f);
		}
		// Writing to mesh rather than sharedMesh gives each slot its own mesh instance, so the UVs
		// of one slot don't change the others.
		next_ball_obj[id].GetComponent<MeshFilter>().mesh.uv = newUV;
	}
	
	//--------------
	void	NextBall_show(int id, bool flg ){
		next_ball_obj[ id ].GetComponent<Renderer>().enabled = flg;
	}
	
	private static int ball_rand_last_next_ball_id = 0;
	/// <summary>
	/// Range(0, 400) yields 0–399, and dividing by 100 gives 0–3, each from 100 values. A repeat of
	/// the previous result gets exactly one reroll, so repeats are rarer but still possible. The
	/// last id is static and shared by every instance.
	/// </summary>
	public int	BallRand(){
		int rnd = Random.Range( 0, 400 );
		rnd /= 100;
		if( ball_rand_last_next_ball_id == rnd ){
			rnd = Random.Range( 0, 400 );
			rnd /= 100;
		}
		ball_rand_last_next_ball_id = rnd;
		return rnd;
	}
	
	private static int tmp_last_next_ball_id;
	private static int tmp_local_last_next_ball_id;
	/// <summary>
	/// Lowercase, so Unity does not invoke it as its Awake message; it runs only when called, and
	/// until then game is null and update returns at once.
	/// </summary>
	public void	awake(){
		
		game		= Camera.main.GetComponent<GameInfo>();
		uiCamera	= GameObject.Find("Main Camera");
		
		hk_ball		= Camera.main.GetComponent<hkBall>();
		common		= Camera.main.GetComponent<Common>();
		
		num			= 0;
		for( int i = 0; i < (int)MAX.NEXTBALL; i++ ){
			next_ball_obj[i] = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_Ball"));
			next_ball_obj[i].name = "Ui_NextBall_"+ i;
			next_ball_obj[i].transform.parent = uiCamera.transform;
			next_ball_obj[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.1f);
			// Slot 1 gets a brighter tint (0.5) than the other slots (0.25).
			if( i == 1 ){
				next_ball_obj[i].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color( 0.5f, 0.5f, 0.5f, 1.0f ));
			}else{
				next_ball_obj[i].transform.GetComponent<Renderer>().material.SetColor("_Color", new Color( 0.25f, 0.25f, 0.25f, 1.0f ));
			}
			next_ball_obj[i].transform.localScale = new Vector3(0.0026f, 0.0026f, 0.001f);
			// Every slot is filled, so num ends at 6 and the queue starts full. Cell 0 is only a
			// placeholder; update sets the real cells.
			color[i] = BallRand();
			NextBall_setCellIndex( i, 0 );
			tmp_last_next_ball_id = color[i];
			NextBall_show( i, false );
			num++;
		}
		
		next_ball_tray_obj = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_NextBallTray"));
		next_ball_tray_obj.name = "Ui_NextBallTray";
		next_ball_tray_obj.transform.parent = uiCamera.transform;
		next_ball_tray_obj.transform.localPosition = new Vector3(-0.0110f, -0.0265f, 0.1f);
		next_ball_tray_obj.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color( 0.5f, 0.5f, 0.5f, 1.0f ));
		
		meter_base = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_MeterBase"));
		meter_base.name = "Ui_MeterBase";
		meter_base.transform.parent = uiCamera.transform;
		meter_base.transform.localPosition = new Vector3(tmp_local_offset_x, 0.0f + tmp_local_offset_y, 0.0128f);
		
		meter_flame = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_MeterFlame"));
		meter_flame.name = "Ui_MeterFlame";
		meter_flame.transform.parent = uiCamera.transform;
		meter_flame.transform.localPosition = new Vector3(tmp_local_offset_x, 0.0f + tmp_local_offset_y, 0.0120f);
		
		meter_line = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_MeterLine"));
		meter_line.name = "Ui_MeterLine";
		meter_line.transform.parent = uiCamera.transform;
		meter_line.transform.localPosition = new Vector3(tmp_local_offset_x, 0.0030f + tmp_local_offset_y, 0.0120f);
		
		mystery_meter_logo = (GameObject)Instantiate(Resources.Load("Prefabs/Ui_MysteryMeterLogo"));
		mystery_meter_logo.name = "Ui_MysteryMeterLogo";
		mystery_meter_logo.transform.parent = uiCamera.transform;
		mystery_meter_logo.transform.localPosition = new Vector3(0.0079f, -0.0239f, 0.0140f);
		
		MeterShow(true);
		
		//--------------
		timer = 90;
		// INIT makes the first update lay out the six slots before it switches to ACTIVE.
		status = (int)NEXTBALLSTATUS.INIT;
		disp_flg = true;
		
		MisteryMeterMsgBlinkInit();
	}
	
	//--------------
	public void	hkNextBallRelease(){
		
		//--------------
		for( int i = 0; i < (int)MAX.NEXTBALL; i++ ){
			// Objects are found by the names awake gave them, so a renamed object would survive
			// cleanup. The two button names are not created in this class.
			var obj	= GameObject.Find( "Ui_NextBall_"+ i );
			if( obj != null ){
				Destroy( obj );
			}
		}
		
		var obj1	= GameObject.Find( "Ui_NextBallTray" );
		if( obj1 != null ){
			Destroy( obj1 );
		}
		
		var obj2	= GameObject.Find( "Ui_MeterBase" );
		if( obj2 != null ){
			Destroy( obj2 );
		}
		
		var obj3	= GameObject.Find( "Ui_MeterFlame" );
		if( obj3 != null ){
			Destroy( obj3 );
		}
		
		var obj4	= GameObject.Find( "Ui_MeterLine" );
		if( obj4 != null ){
			Destroy( obj4 );
		}
		
		var obj6	= GameObject.Find( "Ui_MysteryMeterLogo" );
		if( obj6 != null ){
			Destroy( obj6 );
		}
		
		var obj7	= GameObject.Find( "Ui_ButtonPut" );
		if( obj7 != null ){
			Destroy( obj7 );
		}
		
		var obj8	= GameObject.Find( "Ui_ButtonPull" );
		if( obj8 != null ){
			Destroy( obj8 );
		}
		
		// With game cleared, update returns before it touches any of the destroyed objects.
		game = null;
	}
	
	//--------------
	public void ButtonPutAndPullRelease(){
	}
	
	//--------------
	public void	update(){
		
		if( game == null ){
			return;
		}
		
		game.NextBallCountSet( num );
		
		//--------------
		switch( status ){
		case (int)NEXTBALLSTATUS.INIT:
		{
			for( int i = 0; i < (int)MAX.NEXTBALL; i++ ){
				// Trace: x = (36 + 12i − 124) × 0.00021, so slot 0 sits at −0.01848 and slot 5 at
				// −0.00588, 0.00252 apart. y = −126 × 0.00021 = −0.02646.
				float tmp_ofs_x	= 36.0f + i*12.0f -124.0f;
				float tmp_ofs_y	= -126.0f;
				tmp_ofs_x *= 0.00021f;
				tmp_ofs_y *= 0.00021f;
				next_ball_obj[i].transform.localPosition = new Vector3(tmp_ofs_x, tmp_ofs_y, 0.1f);
			}
			status			= (int)NEXTBALLSTATUS.ACTIVE;
			
			MisteryMeterMsgBlinkInit();
		}
			break;
		case (int)NEXTBALLSTATUS.WAIT:
			break;
		case (int)NEXTBALLSTATUS.ACTIVE:
		{
			// An empty queue forces timer negative, so the refill happens in this same call.
			if( num == 0 ){
				timer = -100;
			}
			// Each call below six decrements timer; from 90 it goes negative after 91 calls,
			// appends one colour at color[num] and resets to 90.
			if( num < (int)MAX.NEXTBALL ){
				timer--;
				if( timer < 0 ){
					timer = 90;
					int tmp_rand;
					tmp_rand = Random.Range( 0, 400 );
					tmp_rand /= 100;
					// Same single reroll as BallRand, but with its own last id, so the two
					// generators avoid repeats separately.
					if( tmp_local_last_next_ball_id == tmp_rand ){
						tmp_rand = Random.Range( 0, 400 );
						tmp_rand /= 100;
					}
					color[ num ] = tmp_rand;
					tmp_local_last_next_ball_id = tmp_rand;
					num++;
				}
			}
		}
			break;
		}
		
		//--------------
		if( !disp_flg ){
			// With the display off, every slot and the meter are hidden on each call, and the
			// blink and meter updates are skipped.
			for( int i = 0; i < (int)MAX.NEXTBALL; i++ ){
				NextBall_show( i, false );
			}
			MeterShow( false );
			return;
		}
		
		//--------------
		for( int i = 0; i < num; i++ ){
			NextBall_setCellIndex( i, color[i] );
			NextBall_show( i, true );
		}

		for( int i = num; i < (int)MAX.NEXTBALL; i++ ){
			NextBall_show( i, false );
		}
		
		// Slot 0 stays hidden even when filled, so the visible queue is slots 1 to num−1. After
		// pickupBall shifts, slot 0 holds the colour just handed out.
		NextBall_show( 0, false );
		
		//--------------
		if( mistery_meter_msg_blink_flg ){
			// A pause freezes the phase, but the current scale is still applied.
			if( !game.PauseFlgGet() ){
				// Phase grows by 1100 per second and wraps by −360 each time it passes 180,
				// counting one cycle. After the third wrap blinking stops, and the logo keeps the
				// last scale written.
				mistery_meter_msg_blink_scale_sin += Time.deltaTime * 1100;
				if( mistery_meter_msg_blink_scale_sin > 180 ){
					mistery_meter_msg_blink_scale_sin -= 360;
					mistery_meter_msg_blink_count++;
					
					if( mistery_meter_msg_blink_count > 2 ){
						mistery_meter_msg_blink_flg		= false;
					}
				}
			}
			float scale_add = common.CalcSinTblGet(  0.0f, 0.0045f, mistery_meter_msg_blink_scale_sin );
			mystery_meter_logo.transform.localScale = new Vector3(0.0170f + scale_add, 0.0028f, 0.001f);
		}
		
		//--------------
		float mistery_meter_width_once	= 0.02f / (float)game.MisteryCountMaxGet();
		float mistery_meter_width_total	= mistery_meter_width_once * game.MisteryCountGet();
		if( mistery_meter_width_total > 0.02f ){
			mistery_meter_width_total = 0.02f;
		}
		meter_line.transform.localScale = new Vector3(mistery_meter_width_total, 0.0014f, 1.0f );
		meter_line.transform.localPosition = new Vector3(tmp_local_offset_x-0.010f+(mistery_meter_width_total*0.5f), tmp_local_offset_y, 0.0121f );
		
		//--------------
		if( game.MisteryCountFullFlgGet() ){
			count++;
			if( count < 4 ){
				MeterShow( true );
			}else{
				MeterShow( false );
			}
			if( count > 6 ){
				count = 0;
			}
		}else{
			MeterShow( true );
		}
	}

	/// <summary>
	/// Static, so it is shared by all instances and Reset does not clear it.
	/// </summary>
	private static int count;
	
	//--------------
	void MeterShow(bool flg){
		meter_base.GetComponent<Renderer>().enabled = flg;
		meter_flame.GetComponent<Renderer>().enabled = flg;
		meter_line.GetComponent<Renderer>().enabled = flg;
		mystery_meter_logo.GetComponent<Renderer>().enabled = flg;
	}
	
	//--------------
	public int	pickupBall(){
		
		// An empty queue returns −1 and changes nothing.
		if( num == 0 ){
			return -1;
		}
		
		// Returns slot 1, the first visible slot. With one ball left, slot 1 holds no queued
		// colour, so a fresh random colour is returned instead.
		int id = color[1];
		if( num == 1 ){
			id = BallRand();
		}
		num--;
		
		// Shifting left moves every slot down one; the last slot keeps its old value, a duplicate
		// that lies beyond num.
		for( int i = 0; i < (int)MAX.NEXTBALL - 1; i++ ){
			color[i] = color[i+1];
			NextBall_setCellIndex( i, color[i] );
		}
		return id;
	}
	
	//--------------
	public void	DispOn(){
		disp_flg = true;
	}

	//--------------
	public void	DispOff(){
		disp_flg = false;
	}
	
	//--------------
	public void	Reset(){
		// Refills all six slots (color[num] is color[i] here), restores the refill delay, stops
		// the blink and calls hkBall.PlayBgDownShow(true).
		num = 0;
		for( int i = 0; i < (int)MAX.NEXTBALL; i++ ){
			color[ num ] = BallRand();
			num++;
		}
		timer = 90;
		
		MisteryMeterMsgBlinkInit();
		
		hk_ball.PlayBgDownShow( true );
	}
	
	void MisteryMeterMsgBlinkInit(){
		mistery_meter_msg_blink_scale_sin	= 0;
		mistery_meter_msg_blink_flg			= false;
		mistery_meter_msg_blink_count		= 0;
	}
	
	public void MisteryMeterMsgBlinkFlgOn(){
		// Starts a three-wrap blink from the current phase, since the phase is not reset here.
		mistery_meter_msg_blink_flg		= true;
		mistery_meter_msg_blink_count	= 0;
	}
}
