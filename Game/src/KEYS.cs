using UnityEngine;

public class KEYS
{
	/// <summary>
	/// A lite build starts as the lite app type until a purchase saves the full one.
	/// </summary>
	public static void SyncLiteKeys()
	{
		if (GAME_SETTINGS.AppType != eAppType.full)
		{
			GAME_SETTINGS.AppType = eAppType.lite;
		}
	}
}
