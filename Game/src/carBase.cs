using UnityEngine;

/// <summary>
/// What every car of the race has, whoever drives it: its recorder, its sounds, its effects and
/// its direction along the track.
/// </summary>
public class carBase : MonoBehaviour
{
	public bool isGoingLapCheckForward = true;
	public bool isGoingDirectionForward = true;
	public bool isParticleLock = false;

	public Recorder recRef;
	public CarSounds carSounds;

	// Throttle and steering now, as recorded and replayed.
	public float motorSpeed;
	public float steerValue;
	public bool isBurnout;

	protected virtual void Awake()
	{
		recRef = GetComponent<Recorder>();
		carSounds = GetComponent<CarSounds>();
	}

	/// <summary>
	/// The score this car has now; recorded with each snapshot.
	/// </summary>
	public virtual long CurrentScore()
	{
		return 0;
	}

	public snapShot CaptureSnapshot()
	{
		return new snapShot(transform.position, transform.rotation, motorSpeed, steerValue, CurrentScore());
	}

	public virtual void ApplySnapshot(snapShot shot)
	{
		transform.position = shot.position;
		transform.rotation = shot.rotation;
		motorSpeed = shot.motorSpeed;
		steerValue = shot.steer;
	}

	public virtual void ResetEffects()
	{
		isBurnout = false;
	}

	public virtual void DoBurnout()
	{
		if (!isParticleLock)
		{
			isBurnout = true;
		}
	}
}
