/*
 * Plays the single level-up clip once on the attached AudioSource. It then sets the source volume
 * to one eighth of the game's SE volume, clamped to 0..1, using the GameInfo cached in Awake.
 */
using UnityEngine;

public class AudioSeLevelUp : MonoBehaviour {

	public AudioClip se_level_up;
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
	
	/// <summary>
	/// The clip is reassigned on every call, so this component does not depend on whatever clip the
	/// source held before.
	/// </summary>
	public void PlaySe(){
		
		//----------------------
		GetComponent<AudioSource>().clip = se_level_up;
		
		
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
