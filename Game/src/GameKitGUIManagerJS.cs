/*
 * Unity behaviour whose OnGUI sets layout offsets and font sizes, the alias size five above the
 * name size.
 */
using UnityEngine;

public class GameKitGUIManagerJS : MonoBehaviour
{
	#region Monobehaviour Methods
	public void OnGUI()
	{
		float x = 5f;
		float y = 10f;
		float fontSizePlayerName = 30f;
		float fontSizeAlias = fontSizePlayerName+5f;
		float topOffset = 160f;
		
	}
	
	#endregion
}
