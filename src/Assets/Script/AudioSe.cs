/*
 * Selects a sound clip by integer id, plays it once through the AudioSource on the same
 * GameObject, then sets that source's volume from the game's SE volume setting. Awake caches the
 * GameInfo from the main camera and PlaySe reads the volume from it, so Awake must have run before
 * any PlaySe call.
 */
using UnityEngine;

public class AudioSe : MonoBehaviour {

	/// <summary>
	/// The four bgm clips are not read anywhere in this class; PlaySe only uses the fields from
	/// cursor_move down.
	/// </summary>
	public AudioClip game_bgm_1;
	public AudioClip game_bgm_2;
	public AudioClip game_bgm_3;
	public AudioClip game_bgm_4;
	public AudioClip cursor_move;
	public AudioClip cursor_decide;
	public AudioClip cursor_decide2;
	public AudioClip cursor_cansel;
	public AudioClip se_vanish_1;
	public AudioClip se_logo_0;
	public AudioClip se_logo_1;
	public AudioClip se_gameover;
	public AudioClip se_special;
	public AudioClip se_pull;
	public AudioClip se_mistery_loop;
	public AudioClip se_mistery_shoot;
	public AudioClip se_player_move;
	public AudioClip se_level_up;
	public AudioClip se_player_attack;
	
	private GameInfo game;

	//==========================
	public enum SE_ID{
		//BGM
		GAME_BGM_1,
		GAME_BGM_2,
		GAME_BGM_3,
		GAME_BGM_4,
		/// <summary>
		/// The trailing numbers are the implicit enum values and equal the integer ids PlaySe
		/// tests, so (int)SE_ID.SE_PULL is 13. SeName repeats three of them: 4, 13 and 18.
		/// </summary>
		CURSOR_MOVE,			// 4
		CURSOR_DECIDE,			// 5
		CURSOR_DECIDE2,			// 6
		CURSOR_CANSEL,			// 7
		SE_VANISH_1,			// 8
		SE_LOGO_0,			// 9
		SE_LOGO_1,			// 10
		SE_GAMEOVER,			// 11
		SE_SPECIAL,			// 12
		SE_PULL,			// 13
		SE_MISTERY_LOOP,		// 14
		SE_MISTERY_SHOOT,		// 15
		SE_PLAYER_MOVE,			// 16
		SE_LEVEL_UP,			// 17
		SE_PLAYER_ATTACK,		// 18
		//
	};
	//==========================

	public enum SeName{ Se_CursorMove = 4, Se_PullLine = 13, Se_Shot = 18, };
	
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
	/// Ids 4..18 each pick one clip. Ids 0..3 and any other value match no branch, so the clip
	/// already on the source (from an earlier call or the inspector) is played again.
	/// </summary>
	public void PlaySe(int id ){
		//----------------------
		//0..3 game bgm
		if (id == 4) {// 4 = cursor move
		GetComponent<AudioSource>().clip = cursor_move;
		} else if (id == 5) {// 5 = cursor_decide
		GetComponent<AudioSource>().clip = cursor_decide;
		} else if (id == 6) {// 6 = cursor_decide2
		GetComponent<AudioSource>().clip = cursor_decide2;
		} else if (id == 7) {// 7 = cursor_cansel
		GetComponent<AudioSource>().clip = cursor_cansel;
		} else if (id == 8) {// 8 = vanish_1
		GetComponent<AudioSource>().clip = se_vanish_1;
		} else if (id == 9) {// 9 = logo_0
		GetComponent<AudioSource>().clip = se_logo_0;
		} else if (id == 10) {// 10 = logo_1
		GetComponent<AudioSource>().clip = se_logo_1;
		} else if (id == 11) {// 11 = gameover
		GetComponent<AudioSource>().clip = se_gameover;
		} else if (id == 12) {// 12 = special
		GetComponent<AudioSource>().clip = se_special;
		} else if (id == 13) {// 13 = pull
		GetComponent<AudioSource>().clip = se_pull;
		} else if (id == 14) {// 14 = mistery_loop
		GetComponent<AudioSource>().clip = se_mistery_loop;
		} else if (id == 15) {// 15 = mistery_shoot
		GetComponent<AudioSource>().clip = se_mistery_shoot;
		} else if (id == 16) {// 16 = player_move
		GetComponent<AudioSource>().clip = se_player_move;
		} else if (id == 17) {// 17 = level_up
		GetComponent<AudioSource>().clip = se_level_up;
		} else if (id == 18) {// 18 = player_attack
		GetComponent<AudioSource>().clip = se_player_attack;
		}

		//PlayOneShot()…音源をループ再生せず、１回のみ再生するメソッド
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);

		//--- SE volume
		float vol = game.VolumeSeGet();

		//vol 0.0f < vol < 1.0f
		float v = vol * 0.125f;
		// The setting is scaled by 0.125 and clamped. A setting of 4 gives 0.5, 8 gives exactly
		// 1.0, 10 gives 1.25 which clamps to 1.0, and any negative setting gives 0.
		if (v < 0.0f) {
			v = 0.0f;
		} else if (v > 1.0f) {
			v = 1.0f;
		}

		// The volume is written after PlayOneShot has already been issued.
		GetComponent<AudioSource>().volume = v;
		
		
	}
	
	
}
