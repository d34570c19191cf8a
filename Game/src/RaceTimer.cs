using UnityEngine;

/// <summary>
/// The race clock: counts CONST.RACE_TIME down while it runs (the HUD's Update drives it), and
/// dispatches GAME_TIME_UP when it reaches zero.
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

	public void updateTime(float deltaTime)
	{
		if (!m_running)
			return;

		m_timeLeft -= deltaTime;
		if (m_timeLeft <= 0f)
		{
			m_timeLeft = 0f;
			m_running = false;
			EventDispatcherManager.GetInstance().dispatchEvent(new DMEvent(GameEvent.GAME_TIME_UP));
		}
	}
}
