using System;
using UnityEngine;

/// <summary>
/// What the multiplayer screen would do before the race: connect to the server the setting names
/// (this machine), join the room, and race against the player's own echo.
/// </summary>
public static class Multiplayer
{
	public static bool Setup()
	{
		ConnectionManager.USE_LOOP_BACK = true;
		Scenes.Kept("ConnectionManager").AddComponent<ConnectionManager>();
		Scenes.Kept("OnlineConnectionManager").AddComponent<OnlineConnectionManager>();

		OnlineConnectionManager.INSTANCE.Connect();
		if (!Program.RunUntil(() => OnlineConnectionManager.INSTANCE.Connection.LastJoinedRoom != null, 30))
		{
			Console.WriteLine("Could not join " + OnlineConnectionManager.SERVER_ROOM + " on " + OnlineConnectionManager.SERVER_HOST);
			return false;
		}
		Console.WriteLine("Joined " + OnlineConnectionManager.SERVER_ROOM + " as " + CONST.SESSION_MODE + (OnlineConnectionManager.USE_UDP ? " (UDP)" : " (user variables)"));

		GameManager.Instance.PlayMode = ePlayMode.playmode_multiplayer;
		CONST.MM_TYPE = eMMType.online;
		return true;
	}
}
