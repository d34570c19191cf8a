using UnityEngine;

/// <summary>
/// The player's car, driven from RRInput.
/// </summary>
public class carController : carBase
{
	public float Damage;
	public float topSpeed;
	public int offtrackCount;
	public Vector3 v3ImpactVelocity;

	private float m_speed;

	public float Steer
	{
		get { return steerValue; }
	}

	public float MySpeed
	{
		get { return m_speed; }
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
