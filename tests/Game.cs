using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the player does: its levels, its commands and its frames.
static class Game
{
	/// <summary>
	/// Looked up on every use, since a level load builds a new Trainer (1) and Canvas.
	/// </summary>
	public static Transform Train { get { return GameObject.Find("Trainer (1)").transform; } }
	public static float Speed { get { return PlayerPrefs.GetFloat("speed"); } }
	public static UIManager UI { get { return GameObject.Find("Canvas").GetComponent<UIManager>(); } }

	// From a fresh start (no PlayerPrefs file) through Play, up to the ride's first frame.
	public static void Ride(RuntimePlatform platform = RuntimePlatform.Android)
	{
		Player.Start(null, platform);
		Player.Do("Play");
		// "Play" on the menu must reach BT 2 within 4 s.
		Until(() => Application.loadedLevelName == "BT 2", 4f);
	}

	// Runs frames until the condition holds; with dodge, taps the hurdle ahead every half second.
	public static void Until(Func<bool> condition, float seconds, bool dodge = false)
	{
		for (int frame = 0; !condition(); frame++)
		{
			// Fails once the frames run past seconds, showing the screen at that moment.
			Assert.True(frame * Engine.fixedDeltaTime < seconds, "not within " + seconds + " s: " + Player.Status());
			Engine.Frame();
			if (dodge && frame % 25 == 0)
				Player.Do("tap");
		}
	}

	// What the game prints to the console meanwhile.
	public static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		action();
		Console.SetOut(console);
		return log.ToString();
	}
}
