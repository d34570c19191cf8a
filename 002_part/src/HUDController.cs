using UnityEngine;

/// <summary>
/// The race HUD: the cinematic bars, the countdown, the race timer, the drift combos and the
/// replay banner.
/// </summary>
public class HUDController : MonoBehaviour
{
	private static HUDController instance = null;

	public bool isInit = false;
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
	}

	void Start()
	{
		isInit = true;
	}

	public void HideAll()
	{
	}

	public void ShowHUD()
	{
	}

	public void StartCountDown()
	{
	}

	public void OnTimeUp()
	{
	}

	public void OnGameFinished()
	{
	}

	void OnGameResume(DMEvent evt)
	{
	}

	void OnGameEnd(DMEvent evt)
	{
	}
}
