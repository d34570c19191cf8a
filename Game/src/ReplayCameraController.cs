/*
 * Builds a ring of replay cameras from objects tagged replayCam, ordered by name, and shows the
 * scene through them. The follow camera is set to replay mode and disabled. Each LateUpdate asks
 * the current camera whether its neighbour in the car's direction is closer, then moves the
 * enabled camera and audio listener to it.
 */
using UnityEngine;

public class ReplayCameraController : MonoBehaviour
{
	GameObject[] m_cameras;
	ReplayCamera[] m_replayCameras;
	ReplayCamera m_currentCamera;
	CameraFollow m_followCamera;
	carBase m_player;
	bool m_wasGoingForward;
	
	int CompareObjNames(GameObject x, GameObject y)
	{
		return x.name.CompareTo(y.name);
	}
	
	void Awake()
	{
		m_cameras = GameObject.FindGameObjectsWithTag("replayCam");
	// Name order decides ring order, so the scene's camera names set which cameras are neighbours.
	System.Array.Sort(m_cameras, CompareObjNames);
	
		int i = 0;
		
		m_replayCameras = new ReplayCamera[m_cameras.Length];
		foreach(GameObject obj in m_cameras)
		{
			m_replayCameras[i] = obj.AddComponent<ReplayCamera>();
			obj.camera.nearClipPlane = Camera.mainCamera.nearClipPlane;
			obj.camera.farClipPlane = Camera.mainCamera.farClipPlane;
			++i;
		}
		
		i = 0;
		foreach(ReplayCamera cam in m_replayCameras)
		{
			// The ends wrap: with 4 cameras, index 0's previous is 3 and index 3's next is 0.
			cam.PreviousCamera = m_replayCameras[(i - 1) < 0 ? m_replayCameras.Length - 1 : i - 1];
			cam.NextCamera = m_replayCameras[(i + 1) >= m_replayCameras.Length ? 0 : i + 1];
			++i;
		}
		
		GameObject mainCam = GameObject.Find("Main Camera");
		m_followCamera = (CameraFollow)mainCam.GetComponent("CameraFollow");
		m_followCamera.InitializeReplayCamera();
		// Disabling it stops its LateUpdate from moving the main camera during replay.
		m_followCamera.enabled = false;        
	}
	
	// Use this for initialization
	void Start () 
	{
		// Disable listeners
		AudioListener listener = Camera.main.gameObject.GetComponent<AudioListener>();
		if(listener)
			listener.enabled = false;
		
		// Disable cameras
		Camera.main.enabled = false;
		// Index 0 requires at least one replayCam object.
		m_currentCamera = m_replayCameras[0];
		m_currentCamera.camera.enabled = true;
		
		// Turn on listeners
		listener = m_currentCamera.gameObject.GetComponent<AudioListener>();
		if(listener)
			listener.enabled = true;
		
		m_player = GameController.GetInstance().GetPlayer();
        m_wasGoingForward = m_player.isGoingLapCheckForward;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		ReplayCamera closestCamera = m_currentCamera.GetClosestCamera(m_player.transform, m_player.isGoingDirectionForward);
		SetClosestCamera(closestCamera);
	}
	
	void SetClosestCamera(ReplayCamera closestCamera)
	{
		// Cameras and listeners change only on a switch, so one camera and one listener stay
		// enabled.
		if(!closestCamera.Equals(m_currentCamera))
		{
			m_currentCamera.camera.enabled = false;
			closestCamera.camera.enabled = true;
			
			// Disable old listeners
			AudioListener listener = m_currentCamera.gameObject.GetComponent<AudioListener>();
			if(listener)
				listener.enabled = false;
			
			// Enable new listeners
			listener = closestCamera.gameObject.GetComponent<AudioListener>();
			if(listener)
				listener.enabled = true;
			
			m_currentCamera = closestCamera;
		}
	}

	ReplayCamera GetClosestReplayCamera()
	{
		// A linear scan over every camera; one farther than 999999 is never picked, and with no
		// cameras the result is null.
		float closestDist = 999999f;
		ReplayCamera retValue = null;
		foreach(ReplayCamera cam in m_replayCameras)
		{
			float d = Vector3.Distance(cam.transform.position, m_player.transform.position);
			if(d < closestDist)
			{
				closestDist = d;
				retValue = cam;
			}
		}
		return retValue;
	}
}
