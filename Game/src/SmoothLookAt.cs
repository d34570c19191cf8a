/*
 * Sets the field of view from a saved preference with a CONST default and finds the object tagged
 * player. While smooth is false, each Update aims at a point 2 units above the player along its up
 * axis.
 */
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
    private Transform target;
    private bool smooth;

    void Start()
    {
        camera.fieldOfView = PlayerPrefsExt.GetInt(CONST.KEY_REPLAY_CAM_FOV, CONST.REPLAY_CAM_FOV);
        target = GameObject.FindWithTag("player").transform;
    }

    void Update()
    {
        if (target)
        {
            if (smooth)
                return;

            transform.LookAt(target.transform.position + (target.up * 2));
        }
    }
}
