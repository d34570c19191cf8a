using UnityEngine;

public enum CarCostume { costume_none, costume_stripes, costume_flames }

/// <summary>
/// The car's look: the saved costume and color of the player's car.
/// </summary>
public class CAR_CUSTOMIZATION
{
	public static string KEY_CAR_COSTUME = "CarCostume";

	public static void SetFreshProfile()
	{
		PlayerPrefsExt.SetInt(KEY_CAR_COSTUME, (int)CarCostume.costume_none);
		PlayerPrefsExt.SetInt(CONST.KEY_CAR_COLOR, 0);
	}

	public static CarCostume GetRandomCostume()
	{
		return (CarCostume)Random.Range(0, 3);
	}
}
