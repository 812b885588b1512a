/*
 * Plays a mystery sound through the attached AudioSource. A true flag starts se_mystery_loop with
 * Play and turns looping on; a false flag plays se_mystery_shot once and turns looping off. In
 * both cases the volume becomes one eighth of the game's SE volume, clamped to 0..1.
 */
using UnityEngine;

public class AudioSeMysteryLoop : MonoBehaviour {

	public AudioClip se_mystery_loop;
	public AudioClip se_mystery_shot;
	private GameInfo game;
	
	// Use this for initialization
	public void Awake () {
		//----------------------
		game = Camera.main.GetComponent<GameInfo>();
		//----------------------
	}
	
	public void StopSe(){
		GetComponent<AudioSource>().Stop();
	}
	
	public void PlaySe(bool flg ){
		//----------------------
		if (flg ) {
			GetComponent<AudioSource>().clip = se_mystery_loop;
			GetComponent<AudioSource>().Play();
			// Looping is switched on after Play; StopSe is the call that halts the loop.
			GetComponent<AudioSource>().loop = true;
		} else {
			GetComponent<AudioSource>().clip = se_mystery_shot;
			GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
			GetComponent<AudioSource>().loop = false;
		}

		//--- SE volume
		float vol = game.VolumeSeGet();

		//vol 0.0f < vol < 1.0f
		float v = vol * 0.125f;
		if (v < 0.0f) {
			v = 0.0f;
		} else if (v > 1.0f) {
			v = 1.0f;
		}

		GetComponent<AudioSource>().volume = v;
		
		
	}
	
	
}
