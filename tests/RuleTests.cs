// The rules the jobs rest on: GameInfo's level tables, Common's flicks and sort, SYSnumber's digits,
// the ranking order, the save round trip, the screen fade and the option values, in a built scene.
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	static GameInfo Title()
	{
		Launch();
		Wait(5);
		return Script<GameInfo>();
	}

	[Fact]
	public void LevelTables_BgmSwitchAndFieldSpeedAreCappedAt80()
	{
		GameInfo game = Title();
		bool[] change = new bool[8];
		for (int level = 0; level < 8; level++) change[level] = game.BgmIdCalc(level);
		Assert.Equal(new[] { true, false, true, false, true, false, true, false }, change);
		Assert.Equal(2, game.BgmIdGet());    // level 7
		game.BgmIdCalc(10);
		Assert.Equal(1, game.BgmIdGet());
		game.BgmIdCalc(74);
		Assert.Equal(2, game.BgmIdGet());
		Assert.True(game.BgmIdCalc(82));     // as level 80
		Assert.Equal(0, game.BgmIdGet());

		Assert.Equal(new[] { 500f, 140f, 236f, 236f, 236f },
			new[] { game.FieldSpeedGet(0), game.FieldSpeedGet(3), game.FieldSpeedGet(80), game.FieldSpeedGet(83), game.FieldSpeedGet(500) });
	}

	[Fact]
	public void AverageLevel_OverThePlayCountFrom1To10()
	{
		GameInfo game = Title();
		game.PlayCountSet(0);
		game.AverageLevelBufCalc(7);
		Assert.Equal(7, game.AverageLevelGet());
		game.PlayCountSet(2);
		game.AverageLevelBufCalc(5);
		Assert.Equal(6, game.AverageLevelGet());    // (5 + 7) / 2
		game.PlayCountSet(50);
		game.AverageLevelBufCalc(9);
		Assert.Equal(2, game.AverageLevelGet());    // (9 + 5 + 7 + 7 * 1) / 10
	}

	[Fact]
	public void Flick_RangeIsSettingPlus3_DiagonalIsNone_AndSortIsDescending()
	{
		GameInfo game = Title();
		Common common = Script<Common>();
		game.FlickSet(7);
		void Delta(float x, float y) { common.delta_buf_x[0] = x; common.delta_buf_y[0] = y; }
		string Dirs() { return (common.FlickLeftFlgGet() ? "L" : "") + (common.FlickRightFlgGet() ? "R" : "") + (common.FlickUpFlgGet() ? "U" : "") + (common.FlickPullFlgGet() ? "D" : ""); }

		Delta(11, 0); Assert.Equal("R", Dirs());
		Delta(10, 0); Assert.Equal("", Dirs());
		Delta(-11, 5); Assert.Equal("L", Dirs());
		Delta(3, 11); Assert.Equal("U", Dirs());
		Delta(0, -11); Assert.Equal("D", Dirs());
		Delta(20, 20); Assert.Equal("", Dirs());
		Delta(-20, -20); Assert.Equal("", Dirs());
		game.FlickSet(0);
		Delta(4, 0); Assert.Equal("R", Dirs());

		game.FlickSet(7);
		common.delta_buf_x = new float[] { 5, 5, -9 };
		common.delta_buf_y = new float[] { -2, -2, 9 };
		Assert.True(common.FlickNotFlgGet());
		common.delta_buf_x[1] = 4;
		Assert.False(common.FlickNotFlgGet());
		common.delta_buf_x[1] = 5;
		common.delta_buf_y[2] = 10;
		Assert.False(common.FlickNotFlgGet());

		int[] score = { 3, 9, 1, 9, 5 };
		int[] id = { 0, 1, 2, 3, 4 };
		common.H_Calc_Max_Sort_Int(5, score, id);
		Assert.Equal(new[] { 9, 9, 5, 3, 1 }, score);
		Assert.Equal(new[] { 1, 3, 4, 0, 2 }, id);
	}

	[Fact]
	public void Number_ShowsItsDigitsWithLeadingZeros()
	{
		Title();
		SYSnumber number = Script<SYSnumber>();
		number.NumberDigitSet(12, 7);
		number.NumberDigitSet(13, 3);
		number.NumberInit(12, 0f, 0f);
		number.NumberInit(13, 0f, 0.005f);
		number.NumberDisp(12, 1234567);
		number.NumberDisp(13, 7);
		Assert.Equal("1234567", Number(12, 7));
		Assert.Equal("007", Number(13, 3));
		Assert.True(Shown("Ui_Num_12_0") && Shown("Ui_Num_13_2"));
	}

	[Fact]
	public void RankingOrder_InsertsTheScoreInOrderAndKeepsTen()
	{
		GameInfo game = Title();
		SYSRankingDisp ranking = Script<SYSRankingDisp>();
		for (int i = 0; i < 10; i++) ranking.RankingTableSet(i, 1000 - i * 100);
		int[] Table() { int[] t = new int[10]; for (int i = 0; i < 10; i++) t[i] = ranking.RankingTableGet(i); return t; }

		game.ScoreSet(550);
		ranking.RankingOrderCalc(true);
		Assert.Equal(new[] { 1000, 900, 800, 700, 600, 550, 500, 400, 300, 200 }, Table());
		game.ScoreSet(5000);
		ranking.RankingOrderCalc(true);
		Assert.Equal(new[] { 5000, 1000, 900, 800, 700, 600, 550, 500, 400, 300 }, Table());
		game.ScoreSet(10);
		ranking.RankingOrderCalc(true);
		Assert.Equal(new[] { 5000, 1000, 900, 800, 700, 600, 550, 500, 400, 300 }, Table());
	}

	[Fact]
	public void Save_RoundTripRestoresGameInfo_WithoutCheckIdNothingLoads()
	{
		GameInfo game = Title();
		SYSRankingDisp ranking = Script<SYSRankingDisp>();
		SYSSaveInfo save = Script<SYSSaveInfo>();
		game.HiScoreSet(12340); game.LastScoreSet(990); game.PlayCountSet(7); game.GameTotalFlameCountSet(3600);
		game.BallTotalCountSet(456); game.MaxLevelSet(12); game.MaxDelboSet(23);
		game.VolumeBgmSet(3); game.VolumeSeSet(2); game.FlickSet(5); game.NetRankingFirstFlgOff();
		for (int i = 0; i < 10; i++) { game.AverageLevelBufSet(i, i + 2); ranking.RankingTableSet(i, 900 - i * 50); }
		string Info()
		{
			string s = game.HiScoreGet() + " " + game.LastScoreGet() + " " + game.PlayCountGet() + " " + game.GameTotalFlameCountGet() + " "
				+ game.BallTotalCountGet() + " " + game.MaxLevelGet() + " " + game.MaxDelboGet() + " " + game.VolumeBgmGet() + " "
				+ game.VolumeSeGet() + " " + game.FlickGet() + " " + game.NetRankingFirstFlgGet() + " :";
			for (int i = 0; i < 10; i++) s += " " + game.AverageLevelBufGet(i) + "/" + ranking.RankingTableGet(i);
			return s;
		}
		string saved = Info();

		save.Game2Save();
		game.GameInfoFirstInit();
		string fresh = Info();
		Assert.NotEqual(saved, fresh);
		save.Save2Game();
		Assert.Equal(saved, Info());

		game.GameInfoFirstInit();
		PlayerPrefs.SetInt("DelboSaveData_LoadCheckId", 0);
		save.Save2Game();
		Assert.Equal(fresh, Info());
	}

	[Fact]
	public void ScreenFade_InThenOutOverItsFrames_ZeroFramesAtOnce()
	{
		Title();
		SYSscreenFade fade = Script<SYSscreenFade>();
		int Run(int frames) { for (int i = 0; i < frames; i++) fade.rareScreenFadeCalc(); return fade.rareScreenFadeResultGet(); }

		fade.rareScreenFadeSet(1, 1, 0);
		Assert.Equal(3, fade.rareScreenFadeResultGet());
		Assert.Equal(3, Run(1));
		fade.rareScreenFadeSet(0, 1, 32);
		Assert.Equal(0, Run(31));
		Assert.True(Shown("Ui_Fade"));
		Assert.Equal(1, Run(1));
		Assert.False(Shown("Ui_Fade"));
		fade.rareScreenFadeSet(1, 1, 32);
		Assert.Equal(2, Run(31));
		Assert.Equal(3, Run(1));
		Assert.True(Shown("Ui_Fade"));
		fade.rareScreenFadeSet(0, 1, 0);
		Assert.Equal(1, fade.rareScreenFadeResultGet());
		Assert.Equal(1, Run(1));
		Assert.False(Shown("Ui_Fade"));
	}

	[Fact]
	public void Option_ValuesStayWithin0To8()
	{
		GameInfo game = Title();
		Wait(70);
		Tap("Ui_Option");
		Wait(100);    // the title fades out, the option screen fades in
		foreach (string row in new[] { "Se", "Bgm", "Flick" }) {
			int Value() { return row == "Se" ? game.VolumeSeGet() : row == "Bgm" ? game.VolumeBgmGet() : game.FlickGet(); }
			int Orbs() { int n = 0; for (int i = 0; i < 8; i++) if (Shown("Ui_OptionBall" + row + i)) n++; return n; }
			Tap("Ui_DummyHit" + row);
			Flick("right");
			Flick("right");    // from 7 or 8
			Assert.Equal((8, 8), (Value(), Orbs()));
			for (int i = 0; i < 8; i++) Flick("left");
			Assert.Equal(0, Value());
			Flick("left");
			Assert.Equal((0, 0), (Value(), Orbs()));
		}
	}
}
