/*
 * Animates the object's Y scale between 2 and 1 over actionTime seconds: wide-in shrinks it and
 * wide-out grows it back. Awake starts a wide-in through SendMessage, and a wide-out started
 * mid-transition continues from the current scale.
 */
using UnityEngine;

public class Cinematic : MonoBehaviour {
	public float actionTime = 3;
	private bool wideIn = true;
	private bool doAction = false;
	private float timeSum;

	private float targetValue;
	
	void Awake () {
		SendMessage("DoWideIn");
	}
	
	// Update is called once per frame
	void Update () {
		if(!doAction)
			return;
		
		
		timeSum += Time.deltaTime;
		
		// Clamping lands the last frame exactly on the end scale, which the timeFactor == 1 check
		// then uses to stop.
		float timeFactor =  timeSum /actionTime; 
		timeFactor = Mathf.Clamp01(timeFactor);

		if(wideIn)
		{
			transform.localScale = new Vector3(transform.localScale.x, 2 - targetValue * timeFactor, 1);
		}else
		{
			transform.localScale = new Vector3(transform.localScale.x, 1  +targetValue * timeFactor, 1);
		}
		
		
		if(timeFactor == 1)
		{
			doAction = false;
		}		
	}
	
	
	public void DoWideIn()
	{	
		doAction = true;
		wideIn = true;
		targetValue = 1;
		
		timeSum = 0;
		transform.localScale = new Vector3(transform.localScale.x, 2, 1);
		
	}
	
	public void DoWideOut()
	{
		// This mirrors the elapsed time. With actionTime 3 and 1 second into a wide-in (scale
		// 1.667), timeSum becomes 2 and the wide-out also gives 1 + 2/3 = 1.667.
		if(doAction)
			timeSum = actionTime - timeSum;
		else
		{
			timeSum = 0;
			transform.localScale = new Vector3(transform.localScale.x, 1, 1);
		}
		
		targetValue = 1;
		doAction = true;
		wideIn = false;		
	}
	
}
