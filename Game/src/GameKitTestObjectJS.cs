/*
 * Moves a linked transform to a point received as an "x,y" string, with z fixed at zero.
 */
using System.Globalization;
using UnityEngine;

public class GameKitTestObjectJS : MonoBehaviour
{
	public GUIText guiTextField;
	public GUIText guiTextFieldTime;
	public Transform someTransform;
	
	public void touchMovedToLocation(string param)
	{
		var array = param.Split(","[0]);
		// Input without exactly two comma-separated parts, such as "1,2,3", leaves the position
		// unchanged.
		if (array.Length == 2)
		{
			// Invariant culture reads "1.5" as one and a half on any system locale.
			float x = float.Parse(array[0], CultureInfo.InvariantCulture);
			float y = float.Parse(array[1], CultureInfo.InvariantCulture);
			Vector3 vec = new Vector3(x,y,0);
			someTransform.position = vec;		
		}
	}
}
