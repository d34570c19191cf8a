using System;
using UnityEngine;

/// <summary>
/// Plays the host's part: loads the first scene and steps frames, printing what the game logs.
/// With a mode argument it then starts a race from the main menu, as the menu would.
///   dotnet run --project example                 the start, up to the main menu
///   dotnet run --project example -- practice     a practice race on track_1 (also: career,
///                                                tournament, multiplayer; add "tap" to skip the intro)
/// </summary>
public static class Program
{
	public const float FRAME_TIME = 1f / 30f;

	public static int Main(string[] args)
	{
		string mode = args.Length > 0 ? args[0] : string.Empty;
		bool tap = Array.IndexOf(args, "tap") >= 0;

		EngineHost.Reset();
		Application.persistentDataPath = System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData");
		Scenes.Register();

		Start();
		if (!RunUntil(() => Application.loadedLevelName == "main_menu", 600))
		{
			Console.WriteLine("The start did not reach main_menu");
			return 1;
		}
		Console.WriteLine("Reached main_menu (run count " + CONST.APP_RUN_COUNT + ")");
		if (mode == string.Empty || mode == "tap")
			return 0;

		if (!Race.Run(mode, tap))
			return 1;
		return 0;
	}

	public static void Start()
	{
		Application.LoadLevel(Scenes.FIRST_SCENE);
		EngineHost.Step(FRAME_TIME);
	}

	/// <summary>
	/// Steps frames until the condition holds, at most maxFrames.
	/// </summary>
	public static bool RunUntil(Func<bool> condition, int maxFrames)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (condition())
				return true;
			EngineHost.Step(FRAME_TIME);
		}
		return condition();
	}
}
