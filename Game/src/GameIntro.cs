/*
 * Plays the race intro by taking points from GameController and, for each, placing the main camera
 * there and turning it for spiningTime seconds. After the last point, or on a touch through
 * TouchToSkip, LaunchGame tells multiplayer peers to skip. It then starts StartSequence1 and
 * removes both components.
 */
using UnityEngine;
using System.Collections;

public class GameIntro : MonoBehaviour {
	private ArrayList pointList;
	
	private int currentIndex;
	private int totalPoint;
	
	public float spiningTime = 10;
	private bool doSpining = false;
	private float timeLeft;
	private TouchToSkip tskp;
	
	
	void Start ()
	{
		tskp = gameObject.AddComponent("TouchToSkip") as TouchToSkip;		
		tskp.targetListener = gameObject;
		tskp.targetMessage = "LaunchGame";
		
		
		pointList = GameController.GetInstance().IntroPointList;
		totalPoint = pointList.Count;
		SetNextPoint();
		
	}
	
	private bool updateValue = false;
	Transform t;
	void LateUpdate ()
	{
		if(doSpining == false)
			return;
		
		timeLeft -= Time.deltaTime;
		
		if(timeLeft >= 0)
		{
			// The point's own transform is rotated and the camera copies its local pose, so the
			// scene point object is turned too; the rate follows deltaTime and timeScale.
			t.RotateAround(-Vector3.up, Time.deltaTime * Time.timeScale*2f/100);		
			
			Camera.main.transform.localPosition = t.localPosition;
			Camera.main.transform.localRotation = t.localRotation;
		}else
		{
			doSpining = false;
			// SendMessage reaches the private SetNextPoint on this object.
			SendMessage("SetNextPoint");
		}
	}

    private void SetNextPoint() {
        timeLeft = spiningTime;
        // Reaching the count ends the intro; an empty list launches straight from Start.
        if (currentIndex == totalPoint) {
            LaunchGame();
            return;
        }
        updateValue = true;
        doSpining = true;
        t = (pointList[currentIndex] as GameObject).transform;
        Camera.main.transform.localPosition = t.localPosition;
        Camera.main.transform.localRotation = t.localRotation;
        currentIndex++;
    }

    public void LaunchGame() {
        if(GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer)
        {
            GameController.GetInstance().SendSkipIntroRequest();
        }
        
        SkipIntro();
    }

    void SkipIntro() {
        GameController.GetInstance().SendMessage("StartSequence1");        
        // Removing TouchToSkip and this component ends both the spinning and the skip input.
        Destroy(tskp);
        Destroy(this);
    }
}
