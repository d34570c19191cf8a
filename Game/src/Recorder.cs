using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Records its car's snapshots every frame while the race runs, and plays them back for the
/// replay, one snapshot per frame.
/// </summary>
public class Recorder : MonoBehaviour
{
	private carBase m_car;
	private List<snapShot> m_shots = new List<snapShot>();
	private bool m_recording;
	private bool m_playing;
	private int m_playIndex;
	private bool m_playbackDone;

	void Awake()
	{
		m_car = GetComponent<carBase>();
	}

	public void startRecording()
	{
		m_shots.Clear();
		m_recording = true;
	}

	public void stopRecording()
	{
		m_recording = false;
	}

	/// <summary>
	/// Goes on recording after a pause, keeping the snapshots so far.
	/// </summary>
	public void resumeRecording()
	{
		m_recording = true;
	}

	public int Count
	{
		get { return m_shots.Count; }
	}

	public bool IsPlaybackDone
	{
		get { return m_playbackDone; }
	}

	/// <summary>
	/// The car's state now, as it would be recorded.
	/// </summary>
	public snapShot GetSnapshot()
	{
		if (!m_car)
			m_car = GetComponent<carBase>();
		return m_car ? m_car.CaptureSnapshot() : null;
	}

	public void startPlayback()
	{
		m_recording = false;
		m_playIndex = 0;
		m_playbackDone = m_shots.Count == 0;
		m_playing = !m_playbackDone;
	}

	public snapShot GetFirstPlaybackSnapshot()
	{
		return m_shots.Count > 0 ? m_shots[0] : new snapShot(transform.position, transform.rotation, 0f, 0f, 0);
	}

	void LateUpdate()
	{
		if (m_recording)
		{
			m_shots.Add(GetSnapshot());
		}
		else if (m_playing)
		{
			m_car.ApplySnapshot(m_shots[m_playIndex]);
			m_playIndex++;
			if (m_playIndex >= m_shots.Count)
			{
				m_playing = false;
				m_playbackDone = true;
			}
		}
	}
}
