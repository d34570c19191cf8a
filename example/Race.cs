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

	// The car is steered only when its heading is off the checkpoint by more than this (degrees).
	private const float STEER_DEADBAND = 5f;

	/// <summary>
	/// Steps the race until the results (or the upgrade offer) are reached, holding the throttle
	/// and steering with the arrow keys toward the player car's next checkpoint.
	/// </summary>
	public static bool Drive()
	{
		Input.SetKey(KeyCode.UpArrow, true);
		bool done = Program.RunUntil(() =>
		{
			Steer();
			return Application.loadedLevelName == "race_results" || Application.loadedLevelName == "upgrade";
		}, 30000);
		Input.SetKey(KeyCode.UpArrow, false);
		Input.SetKey(KeyCode.LeftArrow, false);
		Input.SetKey(KeyCode.RightArrow, false);
		return done;
	}

	private static void Steer()
	{
		GameController controller = GameController.GetInstance();
		carController car = controller ? controller.GetPlayer() : null;
		float turn = 0f;
		if (car && car.NextCheckPoint)
		{
			Vector3 toNext = car.NextCheckPoint.transform.position - car.transform.position;
			turn = Mathf.DeltaAngle(car.transform.eulerAngles.y, Mathf.Atan2(toNext.x, toNext.z) * Mathf.Rad2Deg);
		}
		Input.SetKey(KeyCode.LeftArrow, turn < -STEER_DEADBAND);
		Input.SetKey(KeyCode.RightArrow, turn > STEER_DEADBAND);
	}

	public static void Report()
	{
		Console.WriteLine("Race over in " + Application.loadedLevelName + ": score " + SESSION.RECORD.TOTAL_SCORE
			+ " (cup " + SESSION.RECORD.CUP + "), best combo " + SESSION.STAT.BEST_COMBO
			+ ", longest drift " + SESSION.STAT.LONGEST_DRIFT.ToString("0.0") + ", total drift " + SESSION.STAT.TOTAL_DRIFT_LEN.ToString("0.0")
			+ ", top speed " + SESSION.STAT.TOP_SPEED.ToString("0.0") + ", off track " + SESSION.STAT.OFF_TRACK
			+ ", damage " + SESSION.STAT.VEHICLE_DMG + "%, opponent score " + SESSION.STAT.OPPONENT_SCORE
			+ ", time left " + SESSION.STAT.TIME_LEFT + ", race time " + SESSION.STAT.RACE_TIME
			+ ", play time " + SESSION.STAT.PLAY_TIME + ", player won " + SESSION.STAT.PLAYER_WON);
	}
}
