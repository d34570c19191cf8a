using UnityEngine;

/// <summary>
/// The car's engine sound: it fades in or out over FADE_TIME seconds and follows the motor.
/// </summary>
public class CarSounds : MonoBehaviour
{
	private static float FADE_TIME = 2f;

	private AudioSource m_engine;
	private eFadeState m_fadeState = eFadeState.In;
	private float m_fade = 1f;

	void Awake()
	{
		m_engine = gameObject.AddComponent<AudioSource>();
		m_engine.loop = true;
	}

	public float Fade
	{
		get { return m_fade; }
	}

	public void SetFadeState(eFadeState state)
	{
		m_fadeState = state;
	}

	public void SetMinDistance(float distance)
	{
		m_engine.minDistance = distance;
	}

	void Update()
	{
		float step = Time.deltaTime / FADE_TIME;
		m_fade = Mathf.Clamp01(m_fadeState == eFadeState.In ? m_fade + step : m_fade - step);
		m_engine.volume = GAME_SETTINGS.SoundFxVolume * m_fade;
	}
}
