// Plays the Unity player's part: runs the engine stand-in's frames.
using System;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
		UnityEngine.Host.Run(frames);
		Console.WriteLine("frames run: " + Time.frameCount);
	}
}
