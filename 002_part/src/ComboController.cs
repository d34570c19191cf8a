using UnityEngine;

/// <summary>
/// Scores the player's drifts into combos.
/// </summary>
public class ComboController
{
	public long BestCombo;
	public float LongestDrift;
	public float TotalDrift;
	public long TotalPoints;
}
