using UnityEngine;

/// <summary>
/// Scores the player's drifts into combos. The car drifts while the angle between its heading and
/// its travel is over DRIFT_ANGLE and it moves faster than DRIFT_SPEED; a combo gathers, for each
/// unit driven, the drift angle in degrees as points, and ends (banked into the totals) when the
/// drift stops or the car goes off the track. A combo over CONST.COMBO_SOUND_THES gets the crowd's
/// cheer.
/// </summary>
public class ComboController
{
	private static float DRIFT_ANGLE = 10f;
	private static float DRIFT_SPEED = 5f;

	public long BestCombo;
	public float LongestDrift;
	public float TotalDrift;
	public long TotalPoints;
	public ComboSoundPlayer SoundPlayer;

	private float m_combo;
	private float m_driftLength;
	private int m_offtrackCount;

	public void UpdateCombo(carController car, float deltaTime)
	{
		bool wentOffTrack = car.offtrackCount != m_offtrackCount;
		m_offtrackCount = car.offtrackCount;

		if (!wentOffTrack && car.DriftAngle > DRIFT_ANGLE && car.MySpeed > DRIFT_SPEED)
		{
			float length = car.MySpeed * deltaTime;
			m_driftLength += length;
			m_combo += car.DriftAngle * length;
		}
		else
		{
			EndCombo();
		}
	}

	public void EndCombo()
	{
		if (m_driftLength == 0f)
			return;

		long combo = (long)m_combo;
		TotalPoints += combo;
		BestCombo = combo > BestCombo ? combo : BestCombo;
		LongestDrift = Mathf.Max(LongestDrift, m_driftLength);
		TotalDrift += m_driftLength;
		if (combo > CONST.COMBO_SOUND_THES)
		{
			SoundPlayer.PlayComboSound();
		}

		m_combo = 0f;
		m_driftLength = 0f;
	}
}
