using UnityEngine;

/// <summary>
/// How many tracks the player has unlocked, in saved data; a fresh profile has the first one.
/// </summary>
public class UNLOCKING
{
	private static int TRACK_COUNT = 12;

	public static int UnlockedTracks = 1;

	public static void SetFreshProfile()
	{
		PlayerPrefsExt.SetInt(CONST.KEY_UNLOCKED_TRACK, 1);
	}

	public static void Initialize()
	{
		UnlockedTracks = PlayerPrefsExt.GetInt(CONST.KEY_UNLOCKED_TRACK, 1);
	}

	public static void UnlockAll()
	{
		UnlockedTracks = TRACK_COUNT;
		PlayerPrefsExt.SetInt(CONST.KEY_UNLOCKED_TRACK, TRACK_COUNT);
	}
}
