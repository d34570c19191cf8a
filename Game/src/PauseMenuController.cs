using UnityEngine;

/// <summary>
/// The race's pause menu. The back key (Escape) pauses a running race and resumes a paused one,
/// through the dispatcher's PAUSE_GAME and RESUME_GAME events; in multiplayer the opponent is told.
/// </summary>
public class PauseMenuController : MonoBehaviour
{
	public static PauseMenuController INSTANCE;

	public bool IsVisible;

	void Awake()
	{
		INSTANCE = this;
	}

	public void SetVisible(bool visible)
	{
		IsVisible = visible;
		foreach (Transform child in transform)
		{
			child.gameObject.SetActiveRecursively(visible);
		}
	}

	void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape))
			return;

		GameController controller = GameController.GetInstance();
		if (!controller)
			return;

		bool multiplayer = GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer;
		if (controller.GameCurrentState == GameState.GameRunning)
		{
			EventDispatcherManager.GetInstance().dispatchEvent(new DMEvent(GameEvent.PAUSE_GAME));
			SetVisible(true);
			if (multiplayer)
				controller.SendPauseRequest();
		}
		else if (controller.GameCurrentState == GameState.GamePaused)
		{
			EventDispatcherManager.GetInstance().dispatchEvent(new DMEvent(GameEvent.RESUME_GAME));
			SetVisible(false);
			if (multiplayer)
				controller.SendResumeRequest();
		}
	}
}
