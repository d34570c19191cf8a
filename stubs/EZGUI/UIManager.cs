// Stand-in for EZGUI's UIManager (the UI kit's input manager), so the game's UI code runs on this machine. It only
// keeps its settings; no input is routed.
using UnityEngine;

public class UIManager : MonoBehaviour
{
	private static UIManager s_instance;

	public bool isMultitouchEnabled = true;

	/// <summary>The live UIManager, or a new GameObject "UIManager" carrying one.</summary>
	public static UIManager instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = (UIManager)Object.FindObjectOfType(typeof(UIManager));
			}
			if (s_instance == null)
			{
				GameObject go = new GameObject("UIManager");
				s_instance = go.AddComponent<UIManager>();
			}
			return s_instance;
		}
	}

	void Awake()
	{
		if (s_instance == null)
		{
			s_instance = this;
		}
	}
}
