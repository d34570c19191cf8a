/*
 * Starts currentHeadPosition at TargetHeadPosition and finds a carController in the scene. The
 * rest of the component is inspector tuning values for screen distance, perspective and smoothing.
 */
using UnityEngine;

public class HeadTracking : MonoBehaviour
{
	public float ScreenDistance = 12f;
	
    private carController playerRef;
	
	public float PerspectiveScale = 0.7f;
	
	public Transform HeadPosOverride;
	
	public Vector3 TargetHeadPosition;
	
	public Vector3 currentHeadPosition;
	
	public float Smoothing = 0.04f;
	
	public float trackingController;
	
	void Start () 
	{
		currentHeadPosition = TargetHeadPosition;
		playerRef = FindObjectOfType<carController>();
	}

	void LateUpdate() 
	{
	}
}
