using UnityEngine;

/// <summary>
/// Fades its screen cover in over FADE_TIME seconds (the scale of its alpha kept in Alpha).
/// </summary>
public class FadeIn : MonoBehaviour
{
	private static float FADE_TIME = 1f;
	public float Alpha = 0f;

	void Update()
	{
		Alpha = Mathf.Clamp01(Alpha + Time.deltaTime / FADE_TIME);
	}
}
