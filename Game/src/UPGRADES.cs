using UnityEngine;

/// <summary>
/// Saved performance upgrades. Each level adds a tenth to the car's base top speed and acceleration.
/// </summary>
public class UPGRADES
{
	public static int MAX_LEVEL = 5;
	private static float BASE_TOP_SPEED = CONST.TOP_SPEED;
	private static float BASE_ACCELERATION = CONST.ACCELERATION;

	public static string GetKey(eUpgradeCategory category)
	{
		return "UPGRADE_" + category;
	}

	public static void InitValues()
	{
		int level = PlayerPrefsExt.GetInt(GetKey(eUpgradeCategory.Performance), 0);
		CONST.TOP_SPEED = BASE_TOP_SPEED * (1f + 0.1f * level);
		CONST.ACCELERATION = BASE_ACCELERATION * (1f + 0.1f * level);
	}
}
