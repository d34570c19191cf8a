using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key, read from the strings file of the current language
/// (Resources/Languages/&lt;language&gt;.txt, one "key=text" per line).
/// </summary>
public class Language
{
	public static string none = string.Empty;
	private static string DEFAULT_LANGUAGE = "English";

	private static string s_current;
	private static Dictionary<string, string> s_strings;

	public static string CurrentLanguage()
	{
		return s_current != null ? s_current : DEFAULT_LANGUAGE;
	}

	public static void SwitchLanguage(string language)
	{
		s_current = language;
		s_strings = null;
	}

	/// <summary>
	/// A key missing from the file gives the key itself, so a missing text shows where it belongs.
	/// </summary>
	public static string Get(string key)
	{
		if (s_strings == null)
		{
			LoadStrings();
		}

		string text;
		if (s_strings.TryGetValue(key, out text))
		{
			return text;
		}
		return key;
	}

	private static void LoadStrings()
	{
		s_strings = new Dictionary<string, string>();
		TextAsset file = Resources.Load("Languages/" + CurrentLanguage(), typeof(TextAsset)) as TextAsset;
		if (file == null)
		{
			file = Resources.Load("Languages/" + DEFAULT_LANGUAGE, typeof(TextAsset)) as TextAsset;
		}
		if (file == null)
		{
			Debug.LogWarning("Language file not found: " + CurrentLanguage());
			return;
		}

		foreach (string line in file.text.Split('\n'))
		{
			int split = line.IndexOf('=');
			if (split > 0)
			{
				s_strings[line.Substring(0, split).Trim()] = line.Substring(split + 1).TrimEnd('\r');
			}
		}
	}
}
