// A stand-in for Unity's engine: the scene's objects in creation order, the frame loop that calls
// the scripts' Awake and Update as Unity does, and a text dump of what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Scene
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static int frameCount;

		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static void Clear()
		{
			objects.Clear();
			frameCount = 0;
			Application.quitRequested = false;
			Input.SetTouches();
			Input.SetKey(KeyCode.Menu, false);
		}

		static void CallAll(string method, bool only_enabled)
		{
			foreach (GameObject obj in objects.ToArray()) {
				foreach (Component c in obj.components.ToArray()) {
					MonoBehaviour script = c as MonoBehaviour;
					if (script == null || (only_enabled && !script.enabled) || !objects.Contains(obj)) continue;
					MethodInfo m = script.GetType().GetMethod(method, flags, null, Type.EmptyTypes, null);
					if (m != null) m.Invoke(script, null);
				}
			}
		}

		// Awake of every script of the scene
		public static void Awake() { CallAll("Awake", false); }

		// one frame: Update of each enabled script, in creation order
		public static void Frame()
		{
			CallAll("Update", true);
			frameCount++;
		}

		static string F(float f) { return f.ToString("0.0000", CultureInfo.InvariantCulture); }

		public static string Dump()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("frame " + frameCount);
			foreach (GameObject obj in objects) {
				Vector3 p = obj.transform.position;
				string at = obj.name + " (" + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + ")";
				Renderer renderer = obj.GetComponent<Renderer>();
				if (renderer != null && renderer.enabled) {
					Vector2 uv = obj.GetComponent<MeshFilter>().mesh.uv[0];
					sb.AppendLine("  " + at + " uv " + F(uv.x) + "," + F(uv.y));
				}
				TextMesh text = obj.GetComponent<TextMesh>();
				if (text != null) sb.AppendLine("  text " + at + " \"" + text.text + "\"");
				AudioSource audio = obj.GetComponent<AudioSource>();
				if (audio != null) {
					sb.AppendLine("  audio " + obj.name + " clip=" + (audio.clip == null ? "-" : audio.clip.name) + " playing=" + audio.isPlaying
						+ " loop=" + audio.loop + " volume=" + audio.volume.ToString("0.000", CultureInfo.InvariantCulture));
				}
			}
			return sb.ToString();
		}
	}
}
