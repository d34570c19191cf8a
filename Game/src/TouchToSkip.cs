using UnityEngine;

/// <summary>
/// A tap (mouse button 0) sends targetMessage to targetListener.
/// </summary>
public class TouchToSkip : MonoBehaviour
{
	public GameObject targetListener;
	public string targetMessage;

	void Update()
	{
		if (Input.GetMouseButtonDown(0) && targetListener)
		{
			targetListener.SendMessage(targetMessage);
		}
	}
}
