using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the ping to the multiplayer server: asks the server's time at intervals through
/// GameController.TimeSyncRequest, measures each round trip and averages the last few, then lets
/// the GameController adjust its snapshot interval.
/// </summary>
public class TimeManager : MonoBehaviour
{
	private static float SYNC_DELAY = 1.0f;
	private static float SYNC_INTERVAL = 2.0f;
	private static int PING_SAMPLES = 5;

	public static TimeManager Instance;

	private double m_averagePing = 0;
	private float m_requestTime;
	private Queue<double> m_pings = new Queue<double>();

	// Milliseconds
	public double AveragePing
	{
		get { return m_averagePing; }
	}

	void Awake()
	{
		Instance = this;
	}

	public void Init()
	{
		InvokeRepeating("TimeSyncRequest", SYNC_DELAY, SYNC_INTERVAL);
	}

	void TimeSyncRequest()
	{
		m_requestTime = Time.realtimeSinceStartup;
		GameController.GetInstance().TimeSyncRequest();
	}

	/// <summary>
	/// The answer to the last request: its round trip is one more ping sample.
	/// </summary>
	public void Synchronize(double serverTime)
	{
		m_pings.Enqueue((Time.realtimeSinceStartup - m_requestTime) * 1000.0);
		if (m_pings.Count > PING_SAMPLES)
		{
			m_pings.Dequeue();
		}

		double total = 0;
		foreach (double ping in m_pings)
		{
			total += ping;
		}
		m_averagePing = total / m_pings.Count;

		// AdjustMMSyncInterval is private
		GameController.GetInstance().SendMessage("AdjustMMSyncInterval");
	}
}
