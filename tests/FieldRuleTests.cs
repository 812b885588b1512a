// The field's rules, through hkFieldMan in a built scene, called as hkGameTask calls it.
// A column is written top down: a digit is a NORMAL orb of that colour, a..d a LINK orb of colour 0..3,
// W a wall, . an empty cell (trailing empties left out).
using UnityEngine;
using Xunit;

public class FieldRuleTests : Play
{
	static hkFieldMan f;
	static GameInfo game;

	static void NewField()
	{
		Launch();
		Wait(5);
		f = Script<hkFieldMan>();
		game = Script<GameInfo>();
		f.Init(false);
		f.BallBreakEventInit();
		f.BallDispFlgOn();
	}

	static void Clear()
	{
		for (int r = 0; r < 13; r++) for (int c = 1; c <= 10; c++) f.ball_type[r, c] = 0;
	}

	static void Put(int c, string orbs)
	{
		for (int r = 0; r < orbs.Length; r++) {
			bool link = orbs[r] >= 'a';
			f.ball_type[r, c] = link ? 2 : 1;
			f.ball_color[r, c] = link ? orbs[r] - 'a' : orbs[r] - '0';
		}
	}

	static string Col(int c)
	{
		string s = "";
		for (int r = 0; r < 13; r++) {
			int t = f.ball_type[r, c], k = f.ball_color[r, c];
			s += t == 0 ? '.' : t == 1 ? (char)('0' + k) : t == 2 ? (char)('a' + k) : t == 5 ? 'W' : '?';
		}
		return s.TrimEnd('.');
	}

	static string Cols(int from, int to)
	{
		string s = Col(from);
		for (int c = from + 1; c <= to; c++) s += "|" + Col(c);
		return s;
	}

	static string All() { return Cols(0, 11); }

	[Fact]
	public void Shot_ChainsByColourAndLinkOrbs_WrongColourBreaksNothing()
	{
		NewField();
		Clear();
		Put(1, "00");    // next to the wall (colour 0 too)
		Put(2, "10");
		Put(3, "0d");    // a LINK orb of colour 3 under a 0
		Put(4, "332");
		int hp, hs;
		f.getHitPos(2, 0, out hp, out hs);
		Assert.Equal((2, 3), (hp, hs));
		f.getHitPos(5, 0, out hp, out hs);
		Assert.Equal((5, 1), (hp, hs));

		f.shotBall(2, 0);
		// (1,2) (1,1) (0,1) by colour 0; the LINK (1,3) whatever its colour; on with 3: (1,4) (0,4)
		Assert.Equal("WWWWWWWWWWWWW||1|0|2|", Cols(0, 5));
		Assert.Equal("WWWWWWWWWWWWW", Col(11));
		Assert.Equal((6, 6, 2), (f.getPoolScore(), f.getPoolDelbo(), f.fieldStatus));
		Assert.True(Shown("Ui_FieldBall_0_4") && Colour("Ui_FieldBall_0_4") == 2);
		Assert.False(Shown("Ui_FieldBall_1_4") || Shown("Ui_FieldBasp_1_3"));

		f.setPoolScore(0);
		f.setPoolDelbo(0);
		f.update();
		Assert.Equal(1, f.fieldStatus);
		string before = All();
		f.shotBall(3, 3);    // lands under the 0: no neighbour of colour 3
		Assert.Equal(before, All());
		Assert.Equal((0, 0, 1), (f.getPoolScore(), f.getPoolDelbo(), f.fieldStatus));
	}

	[Fact]
	public void Descent_RowComesDownWhenCountRunsOut_OrbInRow12EndsTheGame()
	{
		NewField();
		game.OneLevelSet(3);
		game.FieldDownCountSet(2);
		string before = All();
		f.update();
		Assert.Equal(before, All());
		f.update();
		Assert.Equal(140f, game.FieldDownCountGet());    // 0 + FieldSpeedGet(3)
		for (int c = 1; c <= 10; c++) {
			string col = Col(c);
			Assert.Equal(6, col.Length);
			Assert.Contains(col[0], "0123abcd");
			Assert.Equal(before.Split('|')[c], col.Substring(1));
		}

		Put(7, "0123012301230");
		game.FieldDownCountSet(1);
		before = All();
		f.update();
		Assert.Equal(8, f.fieldStatus);
		f.update();
		Assert.Equal(before, All());
	}

	[Fact]
	public void MysteryShot_BreaksEveryOrbOfTheColourAndResetsTheMeter()
	{
		NewField();
		Clear();
		Put(1, "0a1");
		Put(2, "20");
		Put(3, "b0");
		game.MisteryCountSet(10);
		game.MisteryCountFullFlgOn();

		f.shotBall(5, 0);
		Assert.Equal("WWWWWWWWWWWWW|1|2|b||", Cols(0, 5));
		Assert.Equal("WWWWWWWWWWWWW", Col(11));
		Assert.True(f.mistery_shot_flg);
		Assert.Equal((4, 4), (game.mistery_bonus_count, game.MisteryBigSujiNumberGet()));
		Assert.True(game.MisteryBigSujiDispFlgGet());
		Assert.False(game.MisteryCountFullFlgGet());
		Assert.Equal(0, game.MisteryCountGet());
		Assert.Equal((0, 0, 1), (f.getPoolScore(), f.getPoolDelbo(), f.fieldStatus));
	}

	[Fact]
	public void Draw_SwapsHeldAndLowestOrb_EmptyColumnGivesOwnColourBack()
	{
		NewField();
		Clear();
		Put(3, "0c");
		hkPlayer player = Script<hkPlayer>();
		game.PlayerColorSet(1);

		f.linePull(3);
		player.player_status = 0;    // hkGameTask: WAIT after the draw
		Assert.Equal("01", Col(3));  // the LINK orb gone, the held colour a NORMAL orb
		Assert.Equal(1, game.PlayerColorGet());
		f.update();
		Assert.Equal((2, 2), (game.PlayerColorGet(), player.player_status));

		f.linePull(5);
		player.player_status = 0;
		f.update();
		Assert.Equal((2, 2), (game.PlayerColorGet(), player.player_status));
		Assert.Equal("", Col(5));
	}
}
