using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads a recorded run for the current track and replay type and drives the AI car along it.
/// The run is Resources/Replays/trackNN_&lt;replay type&gt;.txt, one snapshot a line:
/// "x y z yaw motorSpeed steer score". The car shows one recorded frame per game frame, and
/// stays on the last one when the run is over.
/// </summary>
public class Replayer
{
	private AICar m_car;
	private List<snapShot> m_shots = new List<snapShot>();
	private int m_frame = 0;
	private bool m_paused = true;

	public Replayer(AICar car)
	{
		m_car = car;
	}

	public void ReadReplay(eReplayType type)
	{
		string path = "Replays/track" + TRACKS.GetCurrentNumberInTrackName().ToString("00") + "_" + type;
		TextAsset replay = (TextAsset)Resources.Load(path, typeof(TextAsset));

		m_shots.Clear();
		m_frame = 0;
		foreach (string line in replay.text.Split('\n'))
		{
			string[] values = line.Trim().Split(' ');
			if (values.Length < 7)
				continue;

			m_shots.Add(new snapShot(new Vector3(ParseFloat(values[0]), ParseFloat(values[1]), ParseFloat(values[2])),
				Quaternion.Euler(0f, ParseFloat(values[3]), 0f), ParseFloat(values[4]), ParseFloat(values[5]),
				long.Parse(values[6], CultureInfo.InvariantCulture)));
		}
	}

	private static float ParseFloat(string value)
	{
		return float.Parse(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Drops the frames recorded before the car moved (the countdown): the run then starts on the
	/// frame the car moves from.
	/// </summary>
	public void SkipIdleFrames()
	{
		int idle = 0;
		while (idle + 1 < m_shots.Count && m_shots[idle + 1].position == m_shots[idle].position)
			idle++;
		m_shots.RemoveRange(0, idle);
	}

	/// <summary>
	/// Holds the car on its current frame until play.
	/// </summary>
	public void pause()
	{
		m_paused = true;
		m_car.ApplySnapshot(m_shots[m_frame]);
	}

	public void play()
	{
		m_paused = false;
	}

	/// <summary>
	/// One game frame: the next recorded frame, unless paused or at the end of the run.
	/// </summary>
	public void Update()
	{
		if (m_paused || m_frame + 1 >= m_shots.Count)
			return;

		m_frame++;
		m_car.ApplySnapshot(m_shots[m_frame]);
	}

	public long GetScore()
	{
		return m_shots[m_frame].score;
	}

	public long GetTotalScore()
	{
		return m_shots.Count > 0 ? m_shots[m_shots.Count - 1].score : 0;
	}
}
