// The example: Delbo started as the Unity player would, driven by commands typed one a line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		DelboPlayer.Build();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			if (!DelboPlayer.Run(line)) Console.WriteLine("not understood: " + line.Trim());
		}
		if (Application.quitRequested) Console.WriteLine("quit at frame " + Scene.frameCount);
	}
}
