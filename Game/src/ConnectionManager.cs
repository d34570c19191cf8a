using UnityEngine;
using Sfs2X.Entities;

/// <summary>
/// The multiplayer session, kept across scenes: who leads and what car the opponent drives. With
/// USE_LOOP_BACK the player races against its own echo, so the opponent's car is the player's.
/// </summary>
public class ConnectionManager : MonoBehaviour
{
	public static ConnectionManager INSTANCE;
	public static bool USE_LOOP_BACK = false;

	public int RemoteCarIndex;
	public CarCostume RemoteCarCostume;
	public int RemoteCarColorIndex;

	void Awake()
	{
		INSTANCE = this;
	}

	/// <summary>
	/// The first user in the room leads (start slot 1), the second follows (start slot 2).
	/// </summary>
	public void OnRoomJoined(Room room)
	{
		CONST.SESSION_MODE = room.UserList.Count == 1 ? eSessionMode.leader : eSessionMode.follower;
		if (USE_LOOP_BACK)
		{
			RemoteCarIndex = PlayerPrefsExt.GetInt(CONST.KEY_CAR_INDEX, 0);
			RemoteCarCostume = (CarCostume)PlayerPrefsExt.GetInt(CAR_CUSTOMIZATION.KEY_CAR_COSTUME, (int)CarCostume.costume_none);
			RemoteCarColorIndex = PlayerPrefsExt.GetInt(CONST.KEY_CAR_COLOR, 0);
		}
		Log("Joined " + room.Name + " as " + CONST.SESSION_MODE);
	}

	public void Log(string message)
	{
		Debug.Log("ConnectionManager: " + message);
	}
}
