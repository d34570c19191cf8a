/*
 * A node in a ring of replay cameras linked by ReplayCameraController. GetClosestCamera compares
 * only against the one neighbour in the travel direction. As a result the view steps at most one
 * camera per call.
 */
using UnityEngine;

public class ReplayCamera : MonoBehaviour 
{
	ReplayCamera m_prevCamera;
	ReplayCamera m_nextCamera;
	
	public ReplayCamera PreviousCamera
	{
		set { m_prevCamera = value; }
	}
	
	public ReplayCamera NextCamera
	{
		set { m_nextCamera = value; }
	}

	public ReplayCamera GetClosestCamera(Transform reference, bool isForward)
	{
		float cDist = Vector3.Distance(camera.transform.position, reference.position);
		
		if(isForward)
		{
			float nextDist = Vector3.Distance(m_nextCamera.camera.transform.position, reference.position);
			if(nextDist < cDist)
				return m_nextCamera;
		}
		else
		{
			float prevDist = Vector3.Distance(m_prevCamera.camera.transform.position, reference.position);
			if(prevDist < cDist)
				return m_prevCamera;
		}
		return this;
	}
}
