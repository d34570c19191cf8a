using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads a recorded run for the current track and replay type and drives the AI car along it.
/// </summary>
public class Replayer
{
	private AICar m_car;
	private List<snapShot> m_shots = new List<snapShot>();

	public Replayer(AICar car)
	{
		m_car = car;
	}

	public void ReadReplay(eReplayType type)
	{
	}

	public void SkipIdleFrames()
	{
	}

	public void pause()
	{
	}

	public long GetTotalScore()
	{
		return m_shots.Count > 0 ? m_shots[m_shots.Count - 1].score : 0;
	}
}
