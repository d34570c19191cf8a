/*
 * Holds a checkpoint's neighbours and track direction; in the editor it draws that direction as a
 * red ray ten times its length, tipped with a yellow arrowhead.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public CheckPoint prevCheckpoint;
    public CheckPoint nextCheckPoint;
	
    public Vector3 trackDirection;
	
	
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawRay(transform.position, trackDirection *10);
		Gizmos.color = Color.yellow;
		// Perpendicular to the direction within the horizontal plane.
		Vector3 orthVecX = new Vector3(trackDirection.z, trackDirection.y, -trackDirection.x);
		Gizmos.DrawRay(transform.position+ trackDirection * 10-orthVecX,  trackDirection * 2 + orthVecX);
		Gizmos.DrawRay(transform.position+ trackDirection * 10+ orthVecX,  trackDirection * 2 - orthVecX);
	}

}
