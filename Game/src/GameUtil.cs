using UnityEngine;

public class GameUtil
{
	private static string KEY_UUID = "KEY_UUID";
	private static string KEY_PROFILE_GREEN = "KEY_PROFILE_GREEN";

	/// <summary>
	/// The player's id, made once and kept in saved data.
	/// </summary>
	public static string GetUUID()
	{
		string uuid = PlayerPrefsExt.GetString(KEY_UUID, string.Empty);
		if (uuid == string.Empty)
		{
			uuid = System.Guid.NewGuid().ToString();
			PlayerPrefsExt.SetString(KEY_UUID, uuid);
		}
		return uuid;
	}

	/// <summary>
	/// Marks the saved profile as clean after a reset.
	/// </summary>
	public static void MarkGreen()
	{
		PlayerPrefsExt.SetInt(KEY_PROFILE_GREEN, 1);
	}

	public static void UpdateCache()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Depth-first search below root (root itself included) for an object of that name.
	/// </summary>
	public static GameObject FindChildByName(GameObject root, string name)
	{
		if (root.name == name)
		{
			return root;
		}
		foreach (Transform child in root.transform)
		{
			GameObject found = FindChildByName(child.gameObject, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
