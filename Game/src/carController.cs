using UnityEngine;

/// <summary>
/// The player's car, driven from RRInput while the race runs. It has no physics: it speeds up by
/// CONST.ACCELERATION of its top speed per second, turns at CONST.TURN_SPEED turns per second,
/// and slides, because the direction it travels in follows its heading with the grip of
/// CONST.WHEEL_GRIP (a steady full turn slides at TURN_SPEED / WHEEL_GRIP radians). The angle
/// between heading and travel is the drift that the HUD's combos score. It also follows its
/// progress over the checkpoint ring, its damage and its trips off the track.
/// </summary>
public class carController : carBase
{
	// A checkpoint is reached within this distance.
	private static float CHECKPOINT_RADIUS = 20f;

	public float Damage;
	public float topSpeed;
	public int offtrackCount;
	public Vector3 v3ImpactVelocity;

	private bool m_isRunning = false;
	private float m_speed;
	// Direction of travel, in degrees about Y.
	private float m_moveAngle;
	private Vector3 m_lastPosition;
	private CheckPoint m_nextCheckPoint;
	private int m_lapCount;

	public float Steer
	{
		get { return steerValue; }
	}

	public float MySpeed
	{
		get { return m_speed; }
	}

	/// <summary>
	/// Angle between the heading and the direction of travel, in degrees.
	/// </summary>
	public float DriftAngle
	{
		get { return Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, m_moveAngle)); }
	}

	public CheckPoint NextCheckPoint
	{
		get { return m_nextCheckPoint; }
	}

	/// <summary>
	/// Top speed: CONST.TOP_SPEED (raised by the upgrades) over CONST.CAR_MAX_POSSIBLE_SPEED.
	/// </summary>
	private static float MaxSpeed
	{
		get { return CONST.TOP_SPEED / CONST.CAR_MAX_POSSIBLE_SPEED; }
	}

	void Start()
	{
		CameraFollow.INSTANCE.setPlayerRef(this);
		CameraFollow.INSTANCE.enabled = true;
		ResetLap();
	}

	/// <summary>
	/// The lap starts toward the checkpoint after lapGo's, so the ring is complete when lapGo is
	/// reached.
	/// </summary>
	private void ResetLap()
	{
		m_nextCheckPoint = GameController.GetInstance().lapGo.GetComponent<CheckPoint>().nextCheckPoint;
		m_lapCount = 0;
		m_moveAngle = transform.eulerAngles.y;
		m_lastPosition = transform.position;
	}

	void Update()
	{
		if (m_isRunning)
		{
			Drive(Time.deltaTime);
		}
		UpdateLap();
	}

	private void Drive(float deltaTime)
	{
		motorSpeed = RRInput.GetThrottle();
		steerValue = RRInput.GetSteering();

		m_speed = Mathf.MoveTowards(m_speed, Mathf.Max(0f, motorSpeed) * MaxSpeed, CONST.ACCELERATION * MaxSpeed * deltaTime);
		topSpeed = Mathf.Max(topSpeed, m_speed);

		// Only a rolling car turns.
		float heading = transform.eulerAngles.y + steerValue * CONST.TURN_SPEED * 360f * Mathf.Clamp01(m_speed) * deltaTime;
		transform.rotation = Quaternion.Euler(0f, heading, 0f);

		m_moveAngle += Mathf.DeltaAngle(m_moveAngle, heading) * Mathf.Clamp01(CONST.WHEEL_GRIP * 2f * Mathf.PI * deltaTime);
		transform.position += Quaternion.Euler(0f, m_moveAngle, 0f) * Vector3.forward * (m_speed * deltaTime);
	}

	/// <summary>
	/// Direction flags from the last frame's move (also in the replay), and the next checkpoint.
	/// Completing the ring CONST.LAP_COUNT times ends the race: PRACTICE_END in practice,
	/// GAME_ENDED otherwise.
	/// </summary>
	private void UpdateLap()
	{
		if (!m_nextCheckPoint)
			return;

		Vector3 move = transform.position - m_lastPosition;
		m_lastPosition = transform.position;
		if (move.sqrMagnitude > 0f)
		{
			isGoingDirectionForward = Vector3.Dot(move, m_nextCheckPoint.prevCheckpoint.trackDirection) >= 0f;
			isGoingLapCheckForward = Vector3.Dot(move, m_nextCheckPoint.transform.position - transform.position) >= 0f;
		}

		if (Vector3.Distance(transform.position, m_nextCheckPoint.transform.position) > CHECKPOINT_RADIUS)
			return;

		bool isLapDone = m_nextCheckPoint.gameObject == GameController.GetInstance().lapGo;
		m_nextCheckPoint = m_nextCheckPoint.nextCheckPoint;
		if (isLapDone && m_isRunning && ++m_lapCount >= CONST.LAP_COUNT)
		{
			string driftType = PlayerPrefsExt.GetString(CONST.KEY_DRIFT_TYPE, CONST.DEFAULT_DRIFT_TYPE);
			string endEvent = driftType == CONST.DRIFT_TYPE2 ? GameEvent.PRACTICE_END : DMEvent.GAME_ENDED;
			EventDispatcherManager.GetInstance().dispatchEvent(new DMEvent(endEvent));
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		GameObject other = collision.gameObject;
		if (other.GetComponent<carBase>())
			Damage += CONST.DAMAGE_CAR;
		else if (other.GetComponent<Rigidbody>())
			Damage += CONST.DAMAGE_RB;
		else if (other.tag == "collision")
			Damage += CONST.DAMAGE_WALL;

		v3ImpactVelocity = collision.relativeVelocity;
	}

	void OnTriggerEnter(Collider other)
	{
		int layer = other.gameObject.layer;
		if (layer == 13 || layer == 18) // zone_trigger, ditch_trigger
		{
			offtrackCount++;
		}
		else if (layer == 19) // stopfall_trigger
		{
			GameController.GetInstance().ResetToNearestSpawnPoint();
			m_speed = 0f;
			m_moveAngle = transform.eulerAngles.y;
			m_lastPosition = transform.position;
		}
	}

	#region Game events
	/// <summary>
	/// The controls held at the start are in the first snapshot (a launch at full throttle starts
	/// the replay with a burnout).
	/// </summary>
	void OnGameStart(DMEvent evt)
	{
		motorSpeed = RRInput.GetThrottle();
		steerValue = RRInput.GetSteering();
		m_moveAngle = transform.eulerAngles.y;
		m_lastPosition = transform.position;
		m_isRunning = true;
		recRef.startRecording();
	}

	void OnGamePause(DMEvent evt)
	{
		m_isRunning = false;
		recRef.stopRecording();
	}

	void OnGameResume(DMEvent evt)
	{
		m_isRunning = true;
		recRef.resumeRecording();
	}

	void Cleanup()
	{
		m_isRunning = false;
		m_speed = 0f;
		recRef.stopRecording();
	}

	/// <summary>
	/// Back on the start line for the replay, which follows the lap again (without ending it).
	/// </summary>
	void OnGameEnd(DMEvent evt)
	{
		ResetLap();
	}
	#endregion
}
