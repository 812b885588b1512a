/*
 * Copies persistent game data between GameInfo and Unity PlayerPrefs. Game2Save writes scores,
 * counters, volume and input settings, ten average-level entries, the ten ranking rows held by
 * SYSRankingDisp and a network-ranking flag, each under its own key. Save2Game reads the same keys
 * back, but only after checking a stored marker value, so a device with nothing saved keeps
 * GameInfo's defaults. NandFirstCheck resets GameInfo and then loads, and NandSave writes. Key
 * strings must stay identical on both sides, because a mismatched key yields 0 on load without any
 * error.
 */
using UnityEngine;

public class SYSSaveInfo : MonoBehaviour {
	private GameInfo		game;
	private SYSRankingDisp	sys_ranking_disp;

	/// <summary>
	/// Marker written with every save and compared on load. PlayerPrefs.GetInt returns 0 for a
	/// missing key, so an empty store fails the comparison and nothing is loaded. Changing this
	/// value makes existing saves unreadable.
	/// </summary>
	private int	card_edit_load_check_id = 73456;

	// awake
	public void Awake() {
		// Both references come from components on the main camera, so that camera must carry
		// GameInfo and SYSRankingDisp when Awake runs.
		game				=	Camera.main.GetComponent<GameInfo>();
		sys_ranking_disp	=	Camera.main.GetComponent<SYSRankingDisp>();
	}
	
	public void Game2Save(){
		// The marker is written alongside the data; each key below must match the one Save2Game
		// reads.
		PlayerPrefs.SetInt("DelboSaveData_LoadCheckId", card_edit_load_check_id);

		PlayerPrefs.SetInt("DelboSaveData_TotalFlameCount",		game.GameTotalFlameCountGet());
		PlayerPrefs.SetInt("DelboSaveData_PlayCount",			game.PlayCountGet());
		PlayerPrefs.SetInt("DelboSaveData_HiScore",				game.HiScoreGet());
		PlayerPrefs.SetInt("DelboSaveData_LastScore",			game.LastScoreGet());
		PlayerPrefs.SetInt("DelboSaveData_BallTotalCount",      game.BallTotalCountGet());
		PlayerPrefs.SetInt("DelboSaveData_MaxLevel",			game.MaxLevelGet());
		PlayerPrefs.SetInt("DelboSaveData_MaxDelbo",			game.MaxDelboGet());
		PlayerPrefs.SetInt("DelboSaveData_VolumeBgm",			game.VolumeBgmGet());
		PlayerPrefs.SetInt("DelboSaveData_VolumeSe",			game.VolumeSeGet());
		PlayerPrefs.SetInt("DelboSaveData_Flick",				game.FlickGet());

		// Ten fixed slots, indices 0..9, read back by index in Save2Game.
		PlayerPrefs.SetInt("DelboSaveData_AverageLevelBuf0",	game.AverageLevelBufGet(0));
		PlayerPrefs.SetInt("DelboSaveData_AverageLevelBuf1",	game.AverageLevelBufGet(1));
		PlayerPrefs.SetInt("DelboSaveData_AverageLevelBuf2",	game.AverageLevelBufGet(2));
		PlayerPrefs.SetInt("DelboSaveData_AverageLevelBuf3",	game.AverageLevelBufGet(3));
		PlayerPrefs.SetInt("DelboSaveData_AverageLevelBuf4",	game.AverageLevelBufGet(4));
		PlayerPrefs.SetInt("DelboSaveData_AverageLevelBuf5",	game.AverageLevelBufGet(5));
		PlayerPrefs.SetInt("DelboSaveData_AverageLevelBuf6",	game.AverageLevelBufGet(6));
		PlayerPrefs.SetInt("DelboSaveData_AverageLevelBuf7",	game.AverageLevelBufGet(7));
		PlayerPrefs.SetInt("DelboSaveData_AverageLevelBuf8",	game.AverageLevelBufGet(8));
		PlayerPrefs.SetInt("DelboSaveData_AverageLevelBuf9",	game.AverageLevelBufGet(9));

		// Ranking rows are stored in table order, slot 0 first, exactly as RankingTableGet returns
		// them.
		PlayerPrefs.SetInt("DelboSaveData_RankingTable0",		sys_ranking_disp.RankingTableGet(0));
		PlayerPrefs.SetInt("DelboSaveData_RankingTable1",		sys_ranking_disp.RankingTableGet(1));
		PlayerPrefs.SetInt("DelboSaveData_RankingTable2",		sys_ranking_disp.RankingTableGet(2));
		PlayerPrefs.SetInt("DelboSaveData_RankingTable3",		sys_ranking_disp.RankingTableGet(3));
		PlayerPrefs.SetInt("DelboSaveData_RankingTable4",		sys_ranking_disp.RankingTableGet(4));
		PlayerPrefs.SetInt("DelboSaveData_RankingTable5",		sys_ranking_disp.RankingTableGet(5));
		PlayerPrefs.SetInt("DelboSaveData_RankingTable6",		sys_ranking_disp.RankingTableGet(6));
		PlayerPrefs.SetInt("DelboSaveData_RankingTable7",		sys_ranking_disp.RankingTableGet(7));
		PlayerPrefs.SetInt("DelboSaveData_RankingTable8",		sys_ranking_disp.RankingTableGet(8));
		PlayerPrefs.SetInt("DelboSaveData_RankingTable9",		sys_ranking_disp.RankingTableGet(9));

		PlayerPrefs.SetInt("DelboSaveData_NetRankingFirstFlg",	game.NetRankingFirstFlgGet());
	}

	public void Save2Game() {
		// Loads anything only when the stored marker equals card_edit_load_check_id; otherwise the
		// empty else leaves every GameInfo value and ranking row untouched. A key missing from an
		// otherwise valid save loads as 0.
		if(PlayerPrefs.GetInt("DelboSaveData_LoadCheckId") == card_edit_load_check_id){
			int		get_value;

			get_value = PlayerPrefs.GetInt("DelboSaveData_TotalFlameCount");
			game.GameTotalFlameCountSet(get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_PlayCount");
			game.PlayCountSet(get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_HiScore");
			game.HiScoreSet(get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_LastScore");
			game.LastScoreSet(get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_BallTotalCount");
			game.BallTotalCountSet(get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_MaxLevel");
			game.MaxLevelSet(get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_MaxDelbo");
			game.MaxDelboSet(get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_VolumeBgm");
			game.VolumeBgmSet(get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_VolumeSe");
			game.VolumeSeSet(get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_Flick");
			game.FlickSet(get_value);

			get_value = PlayerPrefs.GetInt("DelboSaveData_AverageLevelBuf0");
			game.AverageLevelBufSet(0, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_AverageLevelBuf1");
			game.AverageLevelBufSet(1, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_AverageLevelBuf2");
			game.AverageLevelBufSet(2, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_AverageLevelBuf3");
			game.AverageLevelBufSet(3, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_AverageLevelBuf4");
			game.AverageLevelBufSet(4, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_AverageLevelBuf5");
			game.AverageLevelBufSet(5, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_AverageLevelBuf6");
			game.AverageLevelBufSet(6, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_AverageLevelBuf7");
			game.AverageLevelBufSet(7, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_AverageLevelBuf8");
			game.AverageLevelBufSet(8, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_AverageLevelBuf9");
			game.AverageLevelBufSet(9, get_value);

			// Rows are restored by index without sorting, so the table comes back in its saved
			// order.
			get_value = PlayerPrefs.GetInt("DelboSaveData_RankingTable0");
			sys_ranking_disp.RankingTableSet(0, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_RankingTable1");
			sys_ranking_disp.RankingTableSet(1, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_RankingTable2");
			sys_ranking_disp.RankingTableSet(2, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_RankingTable3");
			sys_ranking_disp.RankingTableSet(3, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_RankingTable4");
			sys_ranking_disp.RankingTableSet(4, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_RankingTable5");
			sys_ranking_disp.RankingTableSet(5, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_RankingTable6");
			sys_ranking_disp.RankingTableSet(6, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_RankingTable7");
			sys_ranking_disp.RankingTableSet(7, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_RankingTable8");
			sys_ranking_disp.RankingTableSet(8, get_value);
			get_value = PlayerPrefs.GetInt("DelboSaveData_RankingTable9");
			sys_ranking_disp.RankingTableSet(9, get_value);

			get_value = PlayerPrefs.GetInt("DelboSaveData_NetRankingFirstFlg");
			game.NetRankingFirstFlgSet(get_value);
		}else{
		}
	}

	// SW処理
	//初回起動時
	public void NandFirstCheck()
	{
		// Order matters: GameInfoFirstInit sets defaults first so that Save2Game can overwrite
		// them when a valid save exists. In the reverse order the defaults would replace the
		// loaded data.
		game.GameInfoFirstInit();
		Save2Game();
	}

	// SW処理
	//通常のセーブ
	public void NandSave()
	{
		// Plain save entry point that wraps Game2Save.
		Game2Save();
	}
}
