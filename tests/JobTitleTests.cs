using UnityEngine;
using Xunit;

public class JobTitleTests : Play
{
	[Fact]
	public void Job01_StartShowsTitleWithItsBgmAndTakesTouchesAfter70Frames()
	{
		Launch();
		Wait(40);
		Tap("Ui_GameStart");
		Wait(40);
		Assert.Equal(3, Script<hkGameTask>().test_prog);
		Assert.Equal(0, Script<hkGameTask>().game_prg);
		foreach (string name in new[] { "Ui_TitleLogo", "Ui_GameStart", "Ui_Ranking", "Ui_Option", "Ui_Manual", "Ui_StaffCredit", "Ui_Inc", "Ui_Ball_0" }) {
			Assert.True(Shown(name), name);
		}
		Assert.Equal("game_bgm_4", Clip("AudioBgm"));
		Assert.True(Audio("AudioBgm").isPlaying && Audio("AudioBgm").loop);

		Tap("Ui_GameStart");
		Wait(80);
		Assert.Equal(1, Script<hkGameTask>().game_prg);
	}
}
