using System;
using UnityEngine;

/// <summary>
/// The race's intro, as the player sees it.
/// </summary>
public static class RaceIntro
{
	public static bool Run(bool tap)
	{
		return true;
	}
}
