/*
 * Plays one of two logo clips once through the attached AudioSource: id 0 picks se_logo_0, and
 * every other id, negative ones included, picks se_logo_1. The volume is then set to one eighth of
 * the game's SE volume, clamped to 0..1.
 */
using UnityEngine;

public class AudioSeLogo : MonoBehaviour {

	public AudioClip se_logo_0;
	public AudioClip se_logo_1;
	private GameInfo game;
	
	// Use this for initialization
	public void Awake () {
		//----------------------
		game = Camera.main.GetComponent<GameInfo>();
		//----------------------
	}
	
	public void PlaySe(int id ){
		
		//----------------------
		if (id == 0) {
			GetComponent<AudioSource>().clip = se_logo_0;
		} else {
			GetComponent<AudioSource>().clip = se_logo_1;
		}

		//PlayOneShot()…音源をループ再生せず、１回のみ再生するメソッド
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
		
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
