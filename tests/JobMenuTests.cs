using System.Globalization;
using UnityEngine;
using Xunit;

public class JobMenuTests : Play
{
	[Fact]
	public void Job10_HighScoreCongratulatesThenYesShowsAndPostsToNetworkRanking()
	{
		StartGame();
		ShootMatching();
		int score = Script<GameInfo>().ScoreGet();
		Assert.True(score > 0);
		GameOver();
		Assert.Equal("Congratulations!", Text("PRINT00"));
		Tap("Ui_ScoreNext");
		Wait(70);
		Assert.Equal("Will you post your high score", Text("PRINT00"));
		Assert.True(Shown("Ui_NetButtonNo"));
		Tap("Ui_NetButtonYes");
		Wait(920);
		int show = AndroidJavaObject.calls.FindIndex(c => c.EndsWith("CallStatic show(com.unity3d.player.UnityPlayer.currentActivity, YOUR_RANKING_ID)"));
		int send = AndroidJavaObject.calls.FindIndex(c => c.EndsWith("Call sendScore([YOUR_RANKING_ID], [" + score + "])"));
		Assert.True(show >= 0 && send > show, string.Join("\n", AndroidJavaObject.calls));
		Wait(100);
		Tap("Ui_ScoreNext");
		Wait(70);
		Assert.True(Script<SYSNameEntry>().EndFlgGet());
	}

	[Fact]
	public void Job10_OnAnOldOsTheHighScoreMessageSaysTheOsIsTooOld()
	{
		SystemInfo.operatingSystem = "Android OS 2.3.4 / API-10";
		StartGame();
		ShootMatching();
		GameOver();
		Tap("Ui_ScoreNext");
		Wait(70);
		Assert.Equal("old Android OS version.", Text("PRINT03"));
		Assert.Equal("Android OS 2.3.4 / A", Text("PRINT05"));
		Assert.Null(GameObject.Find("Ui_NetButtonYes"));
		Assert.Empty(AndroidJavaObject.calls);
		Tap("Ui_ScoreNext");
		Wait(70);
		Assert.True(Script<SYSNameEntry>().EndFlgGet());
		// Android 10 and later is new enough
		SystemInfo.operatingSystem = "Android OS 11.0 (REL)";
		Assert.True(Script<Common>().AndroidScoreCheckFlg());
	}

	[Fact]
	public void Job11_RetryStartsANewGameAtOnceWithScoreZeroAndLevelOne()
	{
		StartGame();
		Script<GameInfo>().ScoreSet(1230);
		Script<GameInfo>().OneLevelSet(2);
		GameOver();
		Assert.Equal("0001230", Number(0, 7));
		Assert.Equal("03", Number(1, 2));
		Tap("Ui_Retry");
		Wait(70);
		Assert.Null(GameObject.Find("Ui_GameStart"));
		Assert.False(Shown("Ui_GameOver"));
		Assert.Equal("0000000", Number(0, 7));
		Assert.Equal("01", Number(1, 2));
		for (int c = 1; c <= 10; c++) {
			for (int r = 0; r <= 12; r++) Assert.Equal(r <= 4, Shown("Ui_FieldBall_" + r + "_" + c));
		}
	}

	[Fact]
	public void Job12_BackToTitleShowsTheNewPlaceThenTheResultThenTheTitle()
	{
		StartGame();
		Script<SYSRankingDisp>().RankingTableSet(0, 5000);
		Script<SYSRankingDisp>().RankingTableSet(1, 100);
		Script<GameInfo>().HiScoreSet(5000);
		ShootMatching();	// 120 points: the second place
		GameOver();
		Tap("Ui_BackToTitle");
		Wait(110);
		Assert.True(Shown("Ui_RankingPoint"));
		Assert.Equal(0.015f - 0.00295f, GameObject.Find("Ui_RankingPoint").transform.localPosition.y, 5);
		Assert.Equal("0000120", Number(1, 7));
		Tap("Ui_Next");
		Wait(70);
		Assert.True(Shown("Ui_ResultFlame"));
		Assert.Equal("0005000 0000120 001 001 012 012",
			Number(0, 7) + " " + Number(1, 7) + " " + Number(2, 3) + " " + Number(3, 3) + " " + Number(4, 3) + " " + Number(5, 3));
		Tap("Ui_TitleReturn");
		Wait(110);
		Assert.Null(GameObject.Find("Ui_ResultFlame"));
		Assert.True(Shown("Ui_GameStart"));
		Assert.Equal("game_bgm_4", Clip("AudioBgm"));
	}

	[Fact]
	public void Job13_RankingFromTheTitleShowsTheSavedTableThenTheResult()
	{
		PlayerPrefs.SetInt("DelboSaveData_LoadCheckId", 73456);
		for (int i = 0; i < 10; i++) PlayerPrefs.SetInt("DelboSaveData_RankingTable" + i, 9000 - i * 700);
		PlayerPrefs.SetInt("DelboSaveData_LastScore", 1230);
		Launch();
		Wait(75);
		Tap("Ui_Ranking");
		Wait(100);
		for (int i = 0; i < 10; i++) Assert.Equal((9000 - i * 700).ToString("0000000"), Number(i, 7));
		Assert.Equal("0001230", Number(10, 7));
		Assert.False(Shown("Ui_RankingPoint"));
		Tap("Ui_Next");
		Wait(70);
		Assert.True(Shown("Ui_ResultFlame"));
		Tap("Ui_TitleReturn");
		Wait(110);
		Assert.Null(GameObject.Find("Ui_ResultFlame"));
		Assert.True(Shown("Ui_GameStart"));
	}

	[Fact]
	public void Job14_OptionSetsTheBgmVolumeHeardAtOnceAndSavesIt()
	{
		Launch();
		Wait(75);
		Tap("Ui_Option");
		Wait(100);
		Tap("Ui_DummyHitBgm");
		Flick("left");
		for (int i = 0; i < 8; i++) Assert.Equal(i < 7, Shown("Ui_OptionBallBgm" + i));
		Assert.True(Audio("AudioBgm").isPlaying);
		Assert.Equal(0.875f, Audio("AudioBgm").volume);
		Assert.Equal(0, PlayerPrefs.GetInt("DelboSaveData_VolumeBgm"));
		Tap("Ui_TitleReturn");
		Wait(40);
		Assert.Equal(7, PlayerPrefs.GetInt("DelboSaveData_VolumeBgm"));
		Assert.Null(GameObject.Find("Ui_OptionBallBgm0"));
		// the flick alone changed: saved too
		Wait(120);
		Tap("Ui_Option");
		Wait(100);
		Tap("Ui_DummyHitFlick");
		Flick("left");
		Tap("Ui_TitleReturn");
		Wait(40);
		Assert.Equal(6, PlayerPrefs.GetInt("DelboSaveData_Flick"));
	}

	[Fact]
	public void Job15_ManualShowsFivePagesAndIsJapaneseOnAJapaneseSystem()
	{
		Launch();
		Wait(75);
		Tap("Ui_Manual");
		Wait(100);
		foreach (string title in new[] { "What's delbo", "How to Play", "EXTINGUISH ORBS", "LINK ORB" }) {
			Assert.Equal(title, Text("PRINT00"));
			Tap("Ui_Next");
			Wait(70);
		}
		Assert.Equal("MYSTERY ORB", Text("PRINT00"));
		Assert.False(Shown("Ui_Next"));
		Tap("Ui_TitleReturn");
		Wait(40);
		Assert.Null(Text("PRINT00"));
		Assert.Null(Text("PRINT10"));
		Assert.NotNull(GameObject.Find("Ui_GameStart"));

		CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
		Launch();
		Wait(75);
		Tap("Ui_Manual");
		Wait(70);
		Assert.Equal("「Delbo」とは?", Text("PRINT00"));
	}

	[Fact]
	public void Job16_StaffCreditShowsTheCreditsUntilTitleReturn()
	{
		Launch();
		Wait(75);
		Tap("Ui_StaffCredit");
		Wait(100);
		Assert.Equal("STAFF CREDIT", Text("PRINT00"));
		for (int i = 1; i <= 24; i++) Assert.NotNull(Text("PRINT" + i.ToString("00")));
		Tap("Ui_TitleReturn");
		Wait(110);
		for (int i = 0; i <= 24; i++) Assert.Null(Text("PRINT" + i.ToString("00")));
		Assert.True(Shown("Ui_GameStart"));
	}

	[Fact]
	public void Job17_TheNextLaunchBringsBackTheSavedData()
	{
		StartGame();
		GameInfo g = Script<GameInfo>();
		ShootMatching();
		g.VolumeBgmSet(3);
		g.VolumeSeSet(5);
		g.FlickSet(2);
		int score = g.ScoreGet(), balls = g.BallTotalCountGet();
		Assert.True(score > 0 && balls > 0);
		GameOver();

		Launch();
		Wait(10);
		g = Script<GameInfo>();
		Assert.Equal(score, g.HiScoreGet());
		Assert.Equal(score, Script<SYSRankingDisp>().RankingTableGet(0));
		Assert.Equal(new[] { 3, 5, 2, 1, balls }, new[] { g.VolumeBgmGet(), g.VolumeSeGet(), g.FlickGet(), g.PlayCountGet(), g.BallTotalCountGet() });
		Assert.Equal(0.375f, Audio("AudioBgm").volume);
	}

	[Fact]
	public void Job18_TheMenuKeyQuits()
	{
		Launch();
		Wait(10);
		Assert.False(Application.quitRequested);
		DelboPlayer.Key(KeyCode.Menu);
		Assert.True(Application.quitRequested);
	}
}
