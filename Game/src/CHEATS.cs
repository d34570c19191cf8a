using UnityEngine;

/// <summary>
/// The developers' cheat menu: an object named "CHEATS" in a scene carries this component, and
/// ApplyCheats copies its values into the statics the game reads.
/// </summary>
public class CHEATS : MonoBehaviour
{
	public static int RESET = 0;
	public static int FRESH_INSTALL = 0;
	public static int UNLOCK_EVERYTHING = 0;
	public static bool s_hasMusic = true;
	public static bool s_skipCountDown = false;
	public static eDebugMode s_debugMode = eDebugMode.None;
	public static ePlayMode s_forcePlayMode = ePlayMode.playmode_none;

	public bool hasMusic = true;
	public bool skipCountDown = false;
	public eDebugMode debugMode = eDebugMode.None;
	public ePlayMode forcePlayMode = ePlayMode.playmode_none;

	public void ApplyCheats()
	{
		s_hasMusic = hasMusic;
		s_skipCountDown = skipCountDown;
		s_debugMode = debugMode;
		s_forcePlayMode = forcePlayMode;
		if (forcePlayMode != ePlayMode.playmode_none)
		{
			GameManager.Instance.PlayMode = forcePlayMode;
		}
	}

	public static void UnlockUpgradeByCategory(eUpgradeCategory category)
	{
		PlayerPrefsExt.SetInt(UPGRADES.GetKey(category), UPGRADES.MAX_LEVEL);
		UPGRADES.InitValues();
	}
}
