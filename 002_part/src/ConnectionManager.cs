using UnityEngine;

/// <summary>
/// The multiplayer session: who the opponent is and what car it drives.
/// </summary>
public class ConnectionManager : MonoBehaviour
{
	public static ConnectionManager INSTANCE;
	public static bool USE_LOOP_BACK = false;

	public int RemoteCarIndex;
	public CarCostume RemoteCarCostume;
	public int RemoteCarColorIndex;

	public void Log(string message)
	{
		Debug.Log("ConnectionManager: " + message);
	}
}
