/*
 * Loops one of four music clips through this object's AudioSource, setting its volume from the
 * main camera's GameInfo option on every start and every frame.
 */
using UnityEngine;

public class AudioBgm : MonoBehaviour {

	public AudioClip game_bgm_1;
	public AudioClip game_bgm_2;
	public AudioClip game_bgm_3;
	public AudioClip game_bgm_4;
	private GameInfo game;

	// Use this for initialization
	public void Awake () {
		//----------------------
		game = Camera.main.GetComponent<GameInfo>();
		//----------------------
	}

	// 再生中もオプションのBGM音量に合わせる
	void Update () {
		VolumeSet();
	}

	public void StopBgm(){
		GetComponent<AudioSource>().Stop();
	}

	public void PlayBgm(int id ){
		//----------------------
		//0..3 game bgm (3 = title)
		if (id == 0) {
			GetComponent<AudioSource>().clip = game_bgm_1;
		} else if (id == 1) {
			GetComponent<AudioSource>().clip = game_bgm_2;
		} else if (id == 2) {
			GetComponent<AudioSource>().clip = game_bgm_3;
		} else if (id == 3) {
			GetComponent<AudioSource>().clip = game_bgm_4;
		}

		// An id outside 0..3 keeps the previous clip and replays it.
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();

		VolumeSet();
	}

	private void VolumeSet(){
		//--- BGM volume
		float vol = game.VolumeBgmGet();

		//vol 0.0f < vol < 1.0f
		float v = vol * 0.125f;
		// The option is scaled by one eighth and clamped to 0..1: 4 gives 0.5, and 8 or more gives
		// full volume.
		if (v < 0.0f) {
			v = 0.0f;
		} else if (v > 1.0f) {
			v = 1.0f;
		}

		GetComponent<AudioSource>().volume = v;
	}
}
