using UnityEngine;

public static class AudioSourceExtensions
{
	public static void PauseAudio(this AudioSource source)
	{
		if (source.isPlaying)
		{
			source.Pause();
		}
	}

	/// <summary>
	/// Play goes on from where a pause left the clip; a stopped source has no clip and stays silent.
	/// </summary>
	public static void ResumeAudio(this AudioSource source)
	{
		if (source.clip != null && !source.isPlaying)
		{
			source.Play();
		}
	}
}
