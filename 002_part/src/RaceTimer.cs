using UnityEngine;

/// <summary>
/// The race clock: counts CONST.RACE_TIME down while it runs.
/// </summary>
public class RaceTimer
{
	private float m_timeLeft = CONST.RACE_TIME;
	private bool m_running;

	public void resetTime()
	{
		m_timeLeft = CONST.RACE_TIME;
	}

	public void stopTime()
	{
		m_running = false;
	}

	public void startTime()
	{
		m_running = true;
	}

	public void cleanupTimer()
	{
		m_running = false;
	}

	public float getTime()
	{
		return m_timeLeft;
	}

	public float raceTime()
	{
		return CONST.RACE_TIME - m_timeLeft;
	}

	public void doUpdate(float timeLeft)
	{
		m_timeLeft = timeLeft;
	}
}
