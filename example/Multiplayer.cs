using System;
using UnityEngine;

/// <summary>
/// What the multiplayer screen would do before the race.
/// </summary>
public static class Multiplayer
{
	public static bool Setup()
	{
		GameManager.Instance.PlayMode = ePlayMode.playmode_multiplayer;
		return true;
	}
}
