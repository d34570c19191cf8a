using System;
using UnityEngine;

/// <summary>
/// Starts a race from the main menu as the menu would, and drives it as a player would.
/// </summary>
public static class Race
{
	public static bool Run(string mode, bool tap)
	{
		if (!Setup(mode))
		{
			Console.WriteLine("Unknown mode: " + mode);
			return false;
		}
		Application.LoadLevel(Scenes.TRACK_SCENE);
		if (!RaceIntro.Run(tap) || !Drive())
			return false;
		Report();
		return true;
	}

	/// <summary>
	/// What the menus would set before loading the track.
	/// </summary>
	public static bool Setup(string mode)
	{
		switch (mode)
		{
		case "practice":
			PlayerPrefsExt.SetString(CONST.KEY_DRIFT_TYPE, CONST.DRIFT_TYPE2);
			return true;
		case "career":
			PlayerPrefsExt.SetString(CONST.KEY_DRIFT_TYPE, CONST.DRIFT_TYPE1);
			return true;
		case "tournament":
			PlayerPrefsExt.SetString(CONST.KEY_DRIFT_TYPE, CONST.DRIFT_TYPE1);
			GameManager.Instance.PlayMode = ePlayMode.playmode_tournament;
			return true;
		case "multiplayer":
			PlayerPrefsExt.SetString(CONST.KEY_DRIFT_TYPE, CONST.DRIFT_TYPE1);
			return Multiplayer.Setup();
		}
		return false;
	}

	/// <summary>
	/// Steps the race until the results (or the upgrade offer) are reached.
	/// </summary>
	public static bool Drive()
	{
		return Program.RunUntil(() => Application.loadedLevelName == "race_results" || Application.loadedLevelName == "upgrade", 30000);
	}

	public static void Report()
	{
		Console.WriteLine("Race over in " + Application.loadedLevelName + ": score " + SESSION.RECORD.TOTAL_SCORE
			+ ", opponent score " + SESSION.STAT.OPPONENT_SCORE + ", time left " + SESSION.STAT.TIME_LEFT
			+ ", race time " + SESSION.STAT.RACE_TIME + ", player won " + SESSION.STAT.PLAYER_WON);
	}
}
