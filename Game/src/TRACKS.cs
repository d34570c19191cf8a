using UnityEngine;

/// <summary>
/// Track scenes are named "track_N" (N from 1); the track index is N-1.
/// </summary>
public class TRACKS
{
	private static string TRACK_SCENE_PREFIX = "track_";

	public static eTrack GetTrackFromSceneName(string sceneName)
	{
		return (eTrack)(GetNumberInTrackName(sceneName) - 1);
	}

	public static int GetCurrentNumberInTrackName()
	{
		return GetNumberInTrackName(Application.loadedLevelName);
	}

	private static int GetNumberInTrackName(string sceneName)
	{
		int number = 1;
		if (sceneName != null && sceneName.StartsWith(TRACK_SCENE_PREFIX))
		{
			string digits = sceneName.Substring(TRACK_SCENE_PREFIX.Length);
			int underscore = digits.IndexOf('_');
			if (underscore >= 0)
				digits = digits.Substring(0, underscore);
			int.TryParse(digits, out number);
		}
		return Mathf.Max(1, number);
	}

	/// <summary>
	/// Race length for the track: multiplayer races use the multiplayer time and laps.
	/// </summary>
	public static void InitTrackProperties(eTrack track, int difficulty)
	{
		if (GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer)
		{
			CONST.RACE_TIME = CONST.MM_RACE_TIME;
			CONST.LAP_COUNT = CONST.MM_LAP_COUNT;
		}
		Debug.Log("Track " + ((int)track + 1) + " difficulty " + difficulty + " race time " + CONST.RACE_TIME + " laps " + CONST.LAP_COUNT);
	}
}
