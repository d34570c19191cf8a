using UnityEngine;

/// <summary>
/// The one popup of the game, kept across scenes: an info popup with a title and a message, or
/// the upgrade popup.
/// </summary>
public class PopUpController : MonoBehaviour
{
	private static PopUpController s_instance;

	public static PopUpController INSTANCE
	{
		get
		{
			if (!s_instance)
			{
				GameObject go = new GameObject("PopUpController");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<PopUpController>();
			}
			return s_instance;
		}
	}

	public bool IsVisible;
	public bool IsUpgradePopup;
	public string Title;
	public string Message;

	public void ShowInfoPopup(string title, string message, System.Action onOk, System.Action onCancel, bool hasCancel, bool closeOnTap)
	{
		Title = title;
		Message = message;
		IsUpgradePopup = false;
		IsVisible = true;
		Debug.Log("Popup: " + title + " - " + message);
	}

	public void ShowUpgradePopup()
	{
		IsUpgradePopup = true;
		IsVisible = true;
		Debug.Log("Popup: upgrade");
	}

	public void HidePopup()
	{
		IsVisible = false;
	}
}
