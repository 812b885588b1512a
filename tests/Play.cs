// What the tests share: a new scene from the example's scene builder, its own PlayerPrefs file,
// a player's taps and flicks, and reading what the screen shows.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "delbo-test-" + Guid.NewGuid() + ".txt");

	public Play()
	{
		PlayerPrefs.path = prefs;
		SystemInfo.operatingSystem = "Android OS 4.1.1 / API-16";
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		AndroidJavaObject.calls.Clear();
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	// the example's start: the scene built, the frame loop running
	protected static void Launch(int seed = 1)
	{
		UnityEngine.Random.InitState(seed);
		DelboPlayer.Build();
	}

	// from the start to a game: the title, Game Start, the fade
	protected static void StartGame(int seed = 1)
	{
		Launch(seed);
		Wait(75);
		Assert.True(DelboPlayer.Tap("Ui_GameStart"));
		Wait(90);
	}

	// the number of orbs hanging in column c
	protected static int Height(int c)
	{
		int r = 0;
		while (r < 13 && Script<hkFieldMan>().ball_type[r, c] != 0) r++;
		return r;
	}

	// hold the colour of the lowest orb of the player's column and shoot it: a chain, a score
	protected static void ShootMatching()
	{
		int c = Script<hkPlayer>().currentLine + 1;
		Script<GameInfo>().PlayerColorSet(Script<hkFieldMan>().ball_color[Height(c) - 1, c]);
		Flick("up");
		Wait(60);
	}

	// an orb in the bottom row and the descent due now: the game ends, its menus come in
	protected static void GameOver()
	{
		Script<hkFieldMan>().ball_type[12, 1] = 1;
		Script<GameInfo>().FieldDownCountSet(1);
		Wait(70);
	}

	protected static void Wait(int frames) { DelboPlayer.Wait(frames); }
	protected static void Tap(string name) { Assert.True(DelboPlayer.Tap(name), name + " is not there"); }
	protected static void Flick(string dir) { DelboPlayer.Flick(dir); }

	protected static T Script<T>() where T : class { return Camera.main.GetComponent<T>(); }

	protected static bool Shown(string name)
	{
		GameObject obj = GameObject.Find(name);
		return obj != null && obj.GetComponent<Renderer>().enabled;
	}

	// the texture cell: an orb's colour (a quarter of the texture each)
	protected static int Colour(string name)
	{
		return (int)Math.Round(GameObject.Find(name).GetComponent<MeshFilter>().mesh.uv[0].x * 4);
	}

	// the digits SYSnumber shows for number id
	protected static string Number(int id, int digits)
	{
		string s = "";
		for (int d = 0; d < digits; d++) {
			s += (int)Math.Round(GameObject.Find("Ui_Num_" + id + "_" + d).GetComponent<MeshFilter>().mesh.uv[0].x * 10);
		}
		return s;
	}

	// the text of a Common.Printf, or null when it is not shown
	protected static string Text(string print_name)
	{
		GameObject obj = GameObject.Find(print_name + "_text");
		return obj == null ? null : obj.GetComponent<TextMesh>().text;
	}

	protected static AudioSource Audio(string obj_name)
	{
		return GameObject.Find(obj_name).GetComponent<AudioSource>();
	}

	protected static string Clip(string obj_name)
	{
		AudioSource a = Audio(obj_name);
		return a.clip == null ? null : a.clip.name;
	}
}
