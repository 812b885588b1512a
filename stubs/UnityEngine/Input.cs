// A stand-in for Unity's engine: touches and keys, set by the host (the example or a test) each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Menu }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		// the host's side
		public static void SetTouches(params Touch[] frame_touches) { touches = frame_touches; }

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) keys.Add(key); else keys.Remove(key);
		}
	}

	// declared only: the name entry keeps a field of it
	public class TouchScreenKeyboard
	{
	}
}
