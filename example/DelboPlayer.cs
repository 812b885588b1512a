// The Unity player's part: builds Delbo's scene as the Unity scene holds it, runs the frame loop
// and plays a person's touches, flicks and keys. The tests build and drive the scene through it too.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class DelboPlayer
{
	static List<MonoBehaviour> scripts = new List<MonoBehaviour>();

	static T Add<T>(GameObject obj) where T : MonoBehaviour, new()
	{
		T script = obj.AddComponent<T>();
		scripts.Add(script);
		return script;
	}

	static void AudioObject<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject obj = new GameObject(name);
		obj.AddComponent<AudioSource>();
		Add<T>(obj);
	}

	// the scene: its objects and scripts in the Unity scene's order, TestCamera first; then Awake
	public static void Build()
	{
		Scene.Clear();
		scripts.Clear();

		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		Add<TestCamera>(cam);
		Add<GameInfo>(cam);
		Add<Common>(cam);
		Add<hkGameTask>(cam);
		Add<hkPlayer>(cam);
		Add<hkFieldMan>(cam);
		Add<hkNextBall>(cam);
		Add<hkLogoMan>(cam);
		Add<hkScoreBoard>(cam);
		Add<hkOverMenu>(cam);
		Add<hkBall>(cam);
		Add<SYSsimplTutorialMsgDisp>(cam);
		Add<SYStitleDisp>(cam);
		Add<SYSoptonDisp>(cam);
		Add<SYSRankingDisp>(cam);
		Add<SYSnumber>(cam);
		Add<SYManualDisp>(cam);
		Add<SYSStaffCredit>(cam);
		Add<SYSMysteryDisp>(cam);
		Add<SYSSaveInfo>(cam);
		Add<SYSlogoDisp>(cam);
		Add<SYSscreenFade>(cam);
		Add<SYSNameEntry>(cam);
		Add<SYSkillerBom>(cam);
		Add<AudioSe>(cam);

		Add<UIMaker>(new GameObject("UI"));

		AudioObject<AudioBgm>("AudioBgm");
		AudioObject<AudioSeLevelUp>("AudioSeLevelUp");
		AudioObject<AudioSeMysteryLoop>("AudioSeMysteryLoop");
		AudioObject<AudioSeLogo>("AudioSeLogo");

		// each public AudioClip field gets a blank clip named after the field, as the scene would
		foreach (MonoBehaviour script in scripts) {
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
			}
		}

		Scene.Awake();
	}

	public static void Wait(int frames)
	{
		for (int i = 0; i < frames && !Application.quitRequested; i++) {
			Scene.Frame();
		}
	}

	// one frame touching the object's screen point, then one frame without
	public static bool Tap(string name)
	{
		GameObject obj = GameObject.Find(name);
		if (obj == null) return false;
		Vector3 p = Camera.main.WorldToScreenPoint(obj.transform.position);
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(p.x, p.y) });
		Wait(1);
		Input.SetTouches();
		Wait(1);
		return true;
	}

	// one frame of a touch moved 40 pixels, then one frame without
	public static bool Flick(string dir)
	{
		Vector2 d;
		if (dir == "left") d = new Vector2(-40f, 0f);
		else if (dir == "right") d = new Vector2(40f, 0f);
		else if (dir == "up") d = new Vector2(0f, 40f);
		else if (dir == "down") d = new Vector2(0f, -40f);
		else return false;
		Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(Camera.pixelWidth / 2, Camera.pixelHeight / 2), deltaPosition = d });
		Wait(1);
		Input.SetTouches();
		Wait(1);
		return true;
	}

	// one frame with the key down
	public static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		Wait(1);
		Input.SetKey(key, false);
	}

	// one typed command; false when it is not understood
	public static bool Run(string line)
	{
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		int n;
		switch (words[0]) {
		case "seed":
			if (words.Length < 2 || !int.TryParse(words[1], out n)) return false;
			UnityEngine.Random.InitState(n);
			return true;
		case "wait":
			if (words.Length < 2 || !int.TryParse(words[1], out n)) return false;
			Wait(n);
			return true;
		case "tap":
			return words.Length == 2 && Tap(words[1]);
		case "flick":
			return words.Length == 2 && Flick(words[1]);
		case "key":
			if (words.Length != 2 || words[1] != "menu") return false;
			Key(KeyCode.Menu);
			return true;
		case "show":
			Console.Write(Scene.Dump());
			return true;
		}
		return false;
	}
}
