/*
 * Keeps a chase camera behind and above a car. Awake publishes the instance, and Start loads
 * camera settings for the chosen mode before snapping to the first goal. Each LateUpdate then
 * eases the position toward a goal derived from target and its parent, turns to look at the parent
 * with an optional steering roll, and widens the FOV with speed. playerRef is read by the roll and
 * FOV steps, so setPlayerRef has to run before them. InitializeReplayCamera swaps in replay
 * settings and a fixed offset goal.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public static CameraFollow INSTANCE = null;
	
    /// <summary>
    /// Per-frame cap on FOV change; going from 60 to 80 takes 20 / 0.05 = 400 frames.
    /// </summary>
    const float maxFOVDelta = 0.05f;
    public Transform target;
    public float height = -1f;
    /// <summary>
    /// Scales the parent-to-target vector; a target 1 unit behind its parent with distance 10 puts
    /// the goal 10 units behind.
    /// </summary>
    public float distance = 10f;
	public float xFactor;
    public float smooth = 20f;
    private bool isStabilizerOn = true;
    public float maxFOVOffset = 20f;
		
	private Vector3 lastGoalPos = Vector3.zero;
	private Vector3 vel;
	private float cameraSpeed = 0.005f;
	private float smoothValue = 1f;
	private carController playerRef;
		
	private bool isReplay;
	private bool oldStabilization;
	
	private float wantedAngle = 0.0f;
	private float speedFactor;
	private float prevSteer;
	private float finalAngle;
	private float xOffset;
	public float initFOV;
	
	private GameObject HeadTrackReference;
	
	private HeadTrackDirection headTrackDirection;
	
	private float lerpValue;
		
	private float currentInputValue;
	
	private float incrementingValue;
	
    private void Awake()
    {
    	// Awake runs before any Start, so INSTANCE is set before other scripts' Start methods read
    	// it.
    	CameraFollow.INSTANCE = this;
	}
	
	void Start()
	{		
		// CONST has to hold the mode's values before InitializeCamera copies them.
		CONST.InitCameraProperty(GAME_SETTINGS.CameraMode);
		InitializeCamera();
	}

	public void InitializeCamera()
	{
		height = CONST.CAMERA_HEIGHT;
    	smooth = CONST.CAMERA_SMOOTH;
    	distance = CONST.CAMERA_DIST;
		xFactor = CONST.CAMERA_X_FACTOR;
		maxFOVOffset = CONST.CAMERA_MAX_FOV_OFFSET;	        
		initFOV = CONST.CAMERA_INIT_FOV;

		if(target == null && GameObject.FindWithTag("cameraNode"))
       		target = GameObject.FindWithTag("cameraNode").transform;
				
		int stabilityValue = GAME_SETTINGS.StabilityState;
    	// The stabilizer (steering roll) is off for StabilityState 0 or a virtual wheel, and on
    	// otherwise.
    	if(stabilityValue == 0 || GAME_SETTINGS.SteeringType == eSteeringType.virtual_wheel)
       		isStabilizerOn = false;
		else
			isStabilizerOn = true;
					
		// In the editors and the macOS player the roll is off regardless of settings.
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
			isStabilizerOn = false;
					
		// Snapping and storing lastGoalPos makes the first UpdatePosition start from rest instead
		// of sweeping in from the scene position.
		lastGoalPos = GetGoalPosition();
		transform.position = lastGoalPos;
		UpdateRotation();
		isReplay = false;
		
		print("isStabilizerOn " + isStabilizerOn + " oldStabilization " + oldStabilization + " - " + GAME_SETTINGS.SteeringType);

	}

	public void InitializeReplayCamera()
	{
		CONST.InitReplayCameraProperty();
		
		height = CONST.CAMERA_HEIGHT;
    	smooth = CONST.CAMERA_SMOOTH;
    	distance = CONST.CAMERA_DIST;
		xFactor = CONST.CAMERA_X_FACTOR;
		maxFOVOffset = CONST.CAMERA_MAX_FOV_OFFSET;	        
		initFOV = CONST.CAMERA_INIT_FOV;
		isStabilizerOn = false;

		lastGoalPos = GetGoalPosition();
		transform.position = lastGoalPos;
		UpdateRotation();
		isReplay = true;
	}
	
    public void setPlayerRef(carController newRef) {
        playerRef = newRef;
    }

    /// <summary>
    /// Position comes before rotation, so the look-at uses this frame's position; only the FOV is
    /// skipped while paused.
    /// </summary>
    void LateUpdate() {
        UpdatePosition();
        UpdateRotation();

        if (Time.deltaTime == 0.0f || Time.timeScale == 0.0f)
        {
            return;
        }

        UpdateFOV();
    }

    private void UpdatePosition() {
        var goalPos = GetGoalPosition();
        // Only a moving goal moves the camera; while the goal is unchanged the camera holds still.
        if (lastGoalPos != goalPos)
        {
			transform.position = SmoothApproach(transform.position, lastGoalPos, goalPos, smooth);        
        }
        lastGoalPos = goalPos;
    }

    private void UpdateRotation() {
		// Hood mode faces the same way as the target's parent, with no look-at or roll.
		if(GAME_SETTINGS.CameraMode == eCameraMode.Hood)
            transform.forward = target.parent.forward;
		else
		{     
	
	        wantedAngle = 0.0f;
	        // An active controller turns tilt off for as long as it is used; oldStabilization
	        // remembers to turn it back on afterwards.
	        if(RRInput.AnyActiveController())
	        {    
	            if(isStabilizerOn)
	                oldStabilization = true;
	            
	            isStabilizerOn = false;
	            
	            wantedAngle = 0.0f;
	            prevSteer = 0.0f;
	        }
	        else if(oldStabilization)
	        {
	            isStabilizerOn = true;
	            oldStabilization = false;
	        }
	
	        if (isStabilizerOn)
	        {
	            // prevSteer eases toward negated steering; fully settled at Steer 1, the roll is
	            // -MAX_CAMERA_TILT.
	            prevSteer = Mathf.Lerp(prevSteer, -playerRef.Steer, Time.deltaTime * CONST.CAMERA_STEER_SMOOTH);
	            wantedAngle = CONST.MAX_CAMERA_TILT * prevSteer;
	        }
	
	        var lookAt = Quaternion.LookRotation(target.parent.position - transform.position);
	        wantedAngle += lookAt.eulerAngles.z;
	
	        // xFactor adds fixed pitch on top of the look-at pitch.
	        transform.rotation = Quaternion.Euler(lookAt.eulerAngles.x + xFactor, lookAt.eulerAngles.y, wantedAngle);
		}			
    }

    //Framerate independent damping
    private Vector3 SmoothApproach(Vector3 pastPosition, Vector3 pastTargetPosition, Vector3 targetPosition, float speed) {
		
		// v is the goal's motion per unit of t, and f is the offset from the goal's old position
		// plus v. Example: camera and old goal at 0, new goal 1, t 1 gives v 1, f 1 and a result
		// of 1 - 1 + e^-1 ≈ 0.37.
		float t = Time.deltaTime * speed;
        var v = (targetPosition - pastTargetPosition) / t;
        var f = pastPosition - pastTargetPosition + v;
        return targetPosition - v + f * Mathf.Exp(-t);
    }
	
    private void UpdateFOV() {
        // With initFOV 60, offset 20 and half the maximum speed, fov is 70; negative speed counts
        // as 0.
        float fov = initFOV + maxFOVOffset * (Mathf.Max(0, playerRef.MySpeed) / CONST.CAR_MAX_POSSIBLE_SPEED);
        fov = Mathf.Clamp(fov, 1, 179);
        float delta = fov - gameObject.camera.fov;
        gameObject.camera.fov += Mathf.Clamp(delta, -maxFOVDelta, maxFOVDelta);
    }

    private Vector3 GetGoalPosition() {
		// Replay puts the goal at (height, -height, 0) from the parent. Otherwise, parent at
		// origin, target at (0,0,-1), distance 10 and height 3 give (0,3,-10).
		if(isReplay)
			return (target.parent.position + new Vector3(this.height, -this.height, 0.0f));
		else
        	return target.parent.position + (target.position - target.parent.position) * distance + new Vector3(0.0f, height, 0.0f);
    }

    private enum HeadTrackDirection { None, Left, Right }
}
