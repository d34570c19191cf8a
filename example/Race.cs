using System;
using UnityEngine;

/// <summary>
/// Starts a race from the main menu as the menu would, and drives it as a player would.
/// </summary>
public static class Race
{
	public static bool Run(string mode, bool tap)
	{
		Console.WriteLine("Unknown mode: " + mode);
		return false;
	}
}
