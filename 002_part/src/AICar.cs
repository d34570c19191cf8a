using UnityEngine;

/// <summary>
/// The tournament opponent: a car that drives a recorded run.
/// </summary>
public class AICar : carBase
{
	public eReplayType m_replayType = eReplayType.AI;
	public Replayer m_replayer;

	protected override void Awake()
	{
		base.Awake();
		m_replayer = new Replayer(this);
	}

	public long GetFinalReplayerTotalScore()
	{
		return m_replayer.GetTotalScore();
	}

	void OnGameStart(DMEvent evt)
	{
	}

	void OnGamePause(DMEvent evt)
	{
	}

	void OnGameResume(DMEvent evt)
	{
	}

	void OnGameEnd(DMEvent evt)
	{
	}

	void Cleanup()
	{
	}
}
