using UnityEngine;

/// <summary>
/// Keeps the server's clock for multiplayer: asks it at intervals through
/// GameController.TimeSyncRequest and averages the ping of the answers.
/// </summary>
public class TimeManager : MonoBehaviour
{
	public static TimeManager Instance;

	public double AveragePing;

	void Awake()
	{
		Instance = this;
	}

	public void Init()
	{
	}

	public void Synchronize(double serverTime)
	{
	}
}
