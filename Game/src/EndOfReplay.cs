using UnityEngine;

/// <summary>
/// Sends targetMessage to targetListener once the player's replay has played to its end.
/// </summary>
public class EndOfReplay : MonoBehaviour
{
	public GameObject targetListener;
	public string targetMessage;
	private bool m_sent;

	void Update()
	{
		carController player = GameController.GetInstance().GetPlayer();
		if (m_sent || !player || !player.recRef.IsPlaybackDone)
			return;

		m_sent = true;
		if (GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer)
		{
			GameController.GetInstance().SendReplayDoneRequest();
		}
		targetListener.SendMessage(targetMessage);
	}
}
