using UnityEngine;

/// <summary>
/// The race HUD: the cinematic bars, the countdown, the race timer, the drift combos and the
/// replay banner. Its children are the HUD's elements; ShowHUD shows them (not the cinematic
/// bars nor the replay banner, which the game shows itself) and HideAll hides them all.
/// </summary>
public class HUDController : MonoBehaviour
{
	private static float COUNT_DOWN_TIME = 3f;
	private static HUDController instance = null;

	public bool isInit = false;
	public bool isVisible = false;
	public GameObject CinematicGO;
	public GameObject ReplayUI;
	public RaceTimer Timer = new RaceTimer();
	public ComboController ComboController = new ComboController();

	public static HUDController GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		CinematicGO = transform.FindChild("Cinematic").gameObject;
		ReplayUI = transform.FindChild("ReplayUI").gameObject;
		ReplayUI.SetActiveRecursively(false);
		ComboController.SoundPlayer = gameObject.AddComponent<ComboSoundPlayer>();
	}

	void Start()
	{
		isInit = true;
	}

	/// <summary>
	/// The timer counts while it runs; the combos score the player's car while the race runs.
	/// </summary>
	void Update()
	{
		Timer.updateTime(Time.deltaTime);

		GameController controller = GameController.GetInstance();
		if (controller && controller.GameCurrentState == GameState.GameRunning)
		{
			ComboController.UpdateCombo(controller.GetPlayer(), Time.deltaTime);
		}
	}

	public void HideAll()
	{
		isVisible = false;
		foreach (Transform child in transform)
		{
			child.gameObject.SetActiveRecursively(false);
		}
	}

	public void ShowHUD()
	{
		isVisible = true;
		foreach (Transform child in transform)
		{
			if (child.gameObject != CinematicGO && child.gameObject != ReplayUI)
				child.gameObject.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// The race starts when the countdown ends: at once with the skip cheat.
	/// </summary>
	public void StartCountDown()
	{
		Invoke("EndCountDown", CHEATS.s_skipCountDown ? 0f : COUNT_DOWN_TIME);
	}

	void EndCountDown()
	{
		Timer.startTime();
		EventDispatcherManager.GetInstance().dispatchEvent(new DMEvent(DMEvent.GAME_STARTED));
	}

	public void OnTimeUp()
	{
		EndRace();
	}

	public void OnGameFinished()
	{
		EndRace();
	}

	/// <summary>
	/// The race is over: the clock stops, and the combo going on counts before the score is read.
	/// </summary>
	private void EndRace()
	{
		Timer.stopTime();
		ComboController.EndCombo();
	}

	void OnGameResume(DMEvent evt)
	{
		ShowHUD();
	}

	void OnGameEnd(DMEvent evt)
	{
		HideAll();
	}
}
