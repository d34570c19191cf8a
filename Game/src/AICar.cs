using UnityEngine;

/// <summary>
/// The tournament opponent: a car that drives a recorded run. Its Recorder records what it
/// drives during the race, for the replay at the end.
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

	void Update()
	{
		m_replayer.Update();
	}

	public long GetFinalReplayerTotalScore()
	{
		return m_replayer.GetTotalScore();
	}

	/// <summary>
	/// The recorded score at the frame the car is on.
	/// </summary>
	public override long CurrentScore()
	{
		return m_replayer.GetScore();
	}

	void OnGameStart(DMEvent evt)
	{
		m_replayer.play();
		recRef.startRecording();
	}

	void OnGamePause(DMEvent evt)
	{
		m_replayer.pause();
	}

	void OnGameResume(DMEvent evt)
	{
		m_replayer.play();
	}

	void OnGameEnd(DMEvent evt)
	{
		// Cleanup has stopped the run; the replay is played by recRef.
	}

	void Cleanup()
	{
		m_replayer.pause();
		recRef.stopRecording();
	}
}
