// A stand-in for Unity's engine: vectors, colours, maths, random numbers and time.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	}

	public static class Random
	{
		static System.Random rnd = new System.Random();

		public static void InitState(int seed) { rnd = new System.Random(seed); }

		// max excluded
		public static int Range(int min, int max) { return min < max ? rnd.Next(min, max) : min; }
	}

	/// <summary>
	/// deltaTime is fixed at one sixtieth of a second here, unlike Unity, where it is the measured
	/// time of the last frame.
	/// </summary>
	public static class Time
	{
		// one frame at 60 frames a second
		public static float deltaTime { get { return 1f / 60f; } }
	}
}
