using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A single-player race on the example's track: countdown, driving, timer, drift combos, pause,
/// finish, replay and results, through GameController's own chain.
/// </summary>
public class RaceTests : GameTest
{
	// From the main menu into a running race: the intro skipped by a tap, the waits by the cheat.
	private static GameController StartRace(string mode)
	{
		StartToMainMenu();
		Race.Setup(mode);
		CHEATS.s_skipCountDown = true;
		Application.LoadLevel(Scenes.TRACK_SCENE);
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<TouchToSkip>() != null, 100));
		Input.SetMouseButton(0, true);
		Step();
		Input.SetMouseButton(0, false);
		Assert.True(RunUntil(() => GameController.GetInstance().GameCurrentState == GameState.GameRunning, 100));
		return GameController.GetInstance();
	}

	private static HUDController Hud
	{
		get { return HUDController.GetInstance(); }
	}

	private static carController Player
	{
		get { return GameController.GetInstance().GetPlayer(); }
	}

	private static int Logged(string text)
	{
		return EngineHost.Log.FindAll(l => l.Contains(text)).Count;
	}

	private static void Hold(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		Step(Mathf.RoundToInt(seconds / Program.FRAME_TIME));
		Input.SetKey(key, false);
	}

	// Practice ends on PRACTICE_END (half the wall time), career on GAME_ENDED (the timer's time).
	[Theory]
	[InlineData("career")]
	[InlineData("practice")]
	public void DrivingALapEndsTheRaceInTheResults(string mode)
	{
		StartRace(mode);
		Assert.True(Race.Drive());

		Assert.Equal("race_results", Application.loadedLevelName);
		Assert.Equal(1, Logged("Session compiled"));
		Assert.True(SESSION.RECORD.TOTAL_SCORE > 0);
		Assert.True(SESSION.STAT.BEST_COMBO > 0 && SESSION.STAT.BEST_COMBO <= SESSION.RECORD.TOTAL_SCORE);
		Assert.True(SESSION.STAT.LONGEST_DRIFT > 0 && SESSION.STAT.LONGEST_DRIFT <= SESSION.STAT.TOTAL_DRIFT_LEN);
		Assert.Equal(CarMaxSpeed(), SESSION.STAT.TOP_SPEED, 3);
		if (mode == "career")
		{
			Assert.InRange(SESSION.STAT.TIME_LEFT, 1, 299);
			Assert.Equal(300 - SESSION.STAT.TIME_LEFT, SESSION.STAT.RACE_TIME, 1f);
		}
		else
		{
			Assert.Equal(0, SESSION.STAT.TIME_LEFT);
			Assert.Equal(Mathf.RoundToInt((SESSION.END_TIME - SESSION.START_TIME) * 0.5f), SESSION.STAT.RACE_TIME);
		}
	}

	private static float CarMaxSpeed()
	{
		return CONST.TOP_SPEED / CONST.CAR_MAX_POSSIBLE_SPEED;
	}

	// Drifting in circles until the clock runs out: the points do not count.
	[Fact]
	public void TheClockRunningOutEndsTheRaceWithNoScore()
	{
		CONST.RACE_TIME = 5;
		StartRace("career");
		Input.SetKey(KeyCode.UpArrow, true);
		Input.SetKey(KeyCode.RightArrow, true);

		Assert.True(RunUntil(() => Application.loadedLevelName == "race_results", 2000));
		Assert.Equal(1, Logged("Session compiled"));
		Assert.True(SESSION.STAT.BEST_COMBO > 0);
		Assert.Equal(0, SESSION.RECORD.TOTAL_SCORE);
		Assert.Equal(0, SESSION.STAT.TIME_LEFT);
		Assert.Equal(5, SESSION.STAT.RACE_TIME);
		Assert.Equal(5, SESSION.STAT.PLAY_TIME);
	}

	// Career resets the clock at the start; practice keeps what it had.
	[Theory]
	[InlineData("career", 300f)]
	[InlineData("practice", 42f)]
	public void TheTimerCountsDownWhileTheRaceRuns(string mode, float startTime)
	{
		StartToMainMenu();
		Race.Setup(mode);
		CHEATS.s_skipCountDown = true;
		Application.LoadLevel(Scenes.TRACK_SCENE);
		Step(2);
		Hud.Timer.doUpdate(42f);
		Assert.True(RunUntil(() => GameController.GetInstance().GameCurrentState == GameState.GameRunning, 1000));
		float left = Hud.Timer.getTime();
		Assert.Equal(startTime, left, 0);

		Step(30);
		Assert.Equal(left - 1f, Hud.Timer.getTime(), 2);
		Assert.Equal(300f - Hud.Timer.getTime(), Hud.Timer.raceTime(), 3);

		Hud.Timer.stopTime();
		Step(30);
		Assert.Equal(left - 1f, Hud.Timer.getTime(), 2);
	}

	// Points per unit driven are the drift angle; the crowd cheers a combo over COMBO_SOUND_THES.
	[Theory]
	[InlineData(1f, false)]
	[InlineData(4f, true)]
	public void DriftsScoreCombosAndABigOneGetsACheer(float driftSeconds, bool cheer)
	{
		CONST.COMBO_SOUND_PLAY_PROBABILITY = 1f;
		StartRace("career");
		Input.SetKey(KeyCode.UpArrow, true);
		Step(300);
		Assert.Equal(0, Hud.ComboController.TotalPoints);

		Input.SetKey(KeyCode.RightArrow, true);
		Step(10);
		Assert.InRange(Player.DriftAngle, 10f, 20f);
		Step(Mathf.RoundToInt(driftSeconds / Program.FRAME_TIME));
		Assert.Equal(0, Hud.ComboController.TotalPoints);
		Input.SetKey(KeyCode.RightArrow, false);
		Step(30);

		ComboController combo = Hud.ComboController;
		Assert.True(combo.TotalPoints > 0);
		Assert.Equal(combo.TotalPoints, combo.BestCombo);
		Assert.Equal(combo.LongestDrift, combo.TotalDrift);
		Assert.InRange(combo.TotalPoints, combo.TotalDrift * 10f, combo.TotalDrift * 18f);
		Assert.Equal(cheer, combo.BestCombo > CONST.COMBO_SOUND_THES);
		Assert.Equal(cheer, Hud.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void GoingOffTrackCountsAndEndsTheCombo()
	{
		StartRace("career");
		Input.SetKey(KeyCode.UpArrow, true);
		Input.SetKey(KeyCode.LeftArrow, true);
		Step(150);
		Assert.Equal(0, Hud.ComboController.TotalPoints);

		Player.SendMessage("OnTriggerEnter", GameObject.Find("grass_01").GetComponent<Collider>());
		Step();
		Assert.Equal(1, Player.offtrackCount);
		long banked = Hud.ComboController.TotalPoints;
		Assert.True(banked > 0);
		Step(10);
		Player.SendMessage("OnTriggerEnter", GameObject.Find("ditch_01").GetComponent<Collider>());
		Step();
		Assert.Equal(2, Player.offtrackCount);
		Assert.True(Hud.ComboController.TotalPoints > banked);
	}

	[Theory]
	[InlineData("barrier_01", CONST.DAMAGE_WALL)]
	[InlineData("cone_01", CONST.DAMAGE_RB)]
	[InlineData("car", CONST.DAMAGE_CAR)]
	public void CollisionsDamageTheCarByWhatWasHit(string hit, float damage)
	{
		StartRace("career");
		GameObject other = hit == "car" ? new GameObject("car", typeof(carBase)) : GameObject.Find(hit);
		Collision collision = new Collision { gameObject = other, relativeVelocity = new Vector3(1, 2, 3) };
		Player.SendMessage("OnCollisionEnter", collision);
		Player.SendMessage("OnCollisionEnter", collision);

		Assert.Equal(2 * damage, Player.Damage, 4);
		Assert.Equal(new Vector3(1, 2, 3), Player.v3ImpactVelocity);
	}

	// The stopfall trigger puts the car on the nearest spawn point (spawn_01 at 0,0; spawn_02 at 200,200).
	[Theory]
	[InlineData(20f, 30f, "spawn_01")]
	[InlineData(120f, 110f, "spawn_02")]
	public void FallingOffPutsTheCarOnTheNearestSpawnPoint(float x, float z, string spawn)
	{
		StartRace("career");
		Player.transform.position = new Vector3(x, 0f, z);
		Player.SendMessage("OnTriggerEnter", GameObject.Find("fall_01").GetComponent<Collider>());

		Assert.Equal(GameObject.Find(spawn).transform.position, Player.transform.position);
		Assert.Equal(0f, Player.MySpeed);
	}

	[Fact]
	public void TheBackKeyPausesAndResumesTheRace()
	{
		StartRace("career");
		AudioSource music = GameObject.Find("InGameMusic").audio;
		Input.SetKey(KeyCode.UpArrow, true);
		Step(30);

		Hold(KeyCode.Escape, Program.FRAME_TIME);
		Assert.Equal(GameState.GamePaused, GameController.GetInstance().GameCurrentState);
		Assert.True(PauseMenuController.INSTANCE.IsVisible);
		Assert.False(music.isPlaying);
		float time = Hud.Timer.getTime();
		Vector3 position = Player.transform.position;
		Step(30);
		Assert.Equal(time, Hud.Timer.getTime());
		Assert.Equal(position, Player.transform.position);

		Hold(KeyCode.Escape, Program.FRAME_TIME);
		Step(30);
		Assert.Equal(GameState.GameRunning, GameController.GetInstance().GameCurrentState);
		Assert.False(PauseMenuController.INSTANCE.IsVisible);
		Assert.True(music.isPlaying);
		Assert.True(Hud.Timer.getTime() < time);
		Assert.NotEqual(position, Player.transform.position);
	}

	private static void FinishLap()
	{
		foreach (string checkPoint in new string[] { "cp_02", "cp_03", "cp_04", "cp_01" })
		{
			Player.transform.position = GameObject.Find(checkPoint).transform.position;
			Step();
		}
	}

	// At the end: timer stopped and car sounds fading at once, black screen at 4 s, the car back on
	// the start line at 7 s, the replay of the recorded run at 10 s (with a burnout for a launch at
	// full throttle); EndOfReplay's EndSequence3 when the playback ends, the results 3 s later.
	[Fact]
	public void TheEndingReplaysTheRecordedRunThenShowsTheResults()
	{
		Input.SetKey(KeyCode.UpArrow, true);
		StartRace("career");
		List<Vector3> driven = new List<Vector3>();
		for (int i = 0; i < 60; i++)
		{
			Step();
			driven.Add(Player.transform.position);
		}
		Input.SetKey(KeyCode.UpArrow, false);
		Player.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("barrier_01") });
		FinishLap();
		Assert.Equal(GameState.GameFinished, GameController.GetInstance().GameCurrentState);
		Assert.Equal(10, SESSION.STAT.VEHICLE_DMG);

		float time = Hud.Timer.getTime();
		float fade = Player.carSounds.Fade;
		Step(60);
		Assert.Equal(time, Hud.Timer.getTime());
		Assert.True(Player.carSounds.Fade < fade);
		Assert.Null(GameObject.Find("FADE_IN_1280(Clone)"));
		Step(61);
		Assert.NotNull(GameObject.Find("FADE_IN_1280(Clone)"));

		Step(90);
		Assert.Equal(GameObject.Find("start_01").transform.position.x, Player.transform.position.x);
		Assert.True(Player.isParticleLock);
		Assert.False(Hud.isVisible);

		Step(90);
		Assert.Equal(GameState.GameReplay, GameController.GetInstance().GameCurrentState);
		Assert.Equal("replay", GameObject.Find("InGameMusic").audio.clip.name);
		Assert.True(Hud.ReplayUI.activeSelf);
		Assert.True(Player.isBurnout);
		Assert.False(Player.isParticleLock);
		List<Vector3> replayed = new List<Vector3>();
		Assert.True(RunUntil(() => { replayed.Add(Player.transform.position); return Player.recRef.IsPlaybackDone; }, 200));
		Assert.All(driven, p => Assert.Contains(p, replayed));

		Step();
		Assert.Equal(GameState.GameEnding, GameController.GetInstance().GameCurrentState);
		Step(88);
		Assert.Equal("track_1", Application.loadedLevelName);
		Step(3);
		Assert.Equal("race_results", Application.loadedLevelName);
	}

	// One replay camera (and its listener) at a time, handed to the closer neighbour as the car
	// moves: replay_cam_01 (-10,-10) at the start, replay_cam_02 (210,100) near cp_02 and cp_03.
	[Fact]
	public void TheReplayCamerasHandOverAsTheCarMoves()
	{
		StartRace("career");
		Hold(KeyCode.UpArrow, 1);
		FinishLap();
		Assert.True(RunUntil(() => GameController.GetInstance().GameCurrentState == GameState.GameReplay, 400));
		Step();
		Assert.False(GameObject.Find("Main Camera").camera.enabled);

		List<string> shots = new List<string>();
		Vector3 lookedAt = Player.transform.position;
		Step();
		Assert.True(RunUntil(() =>
		{
			Camera[] on = Array.FindAll(Camera.allCameras, c => c.enabled && c.tag == "replayCam");
			Assert.Single(on);
			Assert.Single(Array.FindAll((AudioListener[])UnityEngine.Object.FindObjectsOfType(typeof(AudioListener)), l => l.enabled));
			Assert.True(on[0].GetComponent<AudioListener>().enabled);
			Assert.Equal(15f, on[0].fieldOfView);
			// It looked at the car (2 above) in this frame's Update, before the playback moved it.
			Vector3 look = (lookedAt + Vector3.up * 2 - on[0].transform.position).normalized;
			Assert.True(Vector3.Distance(look, on[0].transform.forward) < 0.001f);
			lookedAt = Player.transform.position;
			if (shots.Count == 0 || shots[shots.Count - 1] != on[0].name)
				shots.Add(on[0].name);
			return Player.recRef.IsPlaybackDone;
		}, 200));
		Assert.Equal(new[] { "replay_cam_01", "replay_cam_02", "replay_cam_01" }, shots);
	}

	// The FOV moves by 0.05 degrees a frame at most; a connected pad turns the steering tilt off
	// for as long as it is used.
	[Fact]
	public void TheChaseCameraStepsItsFovAndTiltsOnlyWithoutAPad()
	{
		StartRace("career");
		Camera camera = GameObject.Find("Main Camera").camera;
		Input.SetKey(KeyCode.UpArrow, true);
		Input.SetKey(KeyCode.RightArrow, true);
		float fov = camera.fov;
		for (int i = 0; i < 30; i++)
		{
			Step();
			Assert.Equal(-0.05f, camera.fov - fov, 4);
			fov = camera.fov;
		}
		Assert.True(Roll(camera) < -10f);

		MOGAController.Connected = true;
		Step();
		Assert.Equal(0f, Roll(camera), 2);

		MOGAController.Connected = false;
		Step(30);
		Assert.True(Roll(camera) < -10f);
	}

	private static float Roll(Camera camera)
	{
		return Mathf.DeltaAngle(0f, camera.transform.eulerAngles.z);
	}

	// The platform's music player reports the end of a track: a new race track, or the replay's.
	[Theory]
	[InlineData(false, GameState.GameRunning, "track0")]
	[InlineData(true, GameState.GameReplay, "replay")]
	[InlineData(true, GameState.GameRunning, null)]
	public void TheEndOfAMusicTrackStartsTheNext(bool replayMusic, GameState state, string next)
	{
		GameController controller = StartRace("career");
		AudioSource music = GameObject.Find("InGameMusic").audio;
		if (replayMusic)
			controller.PlayReplayMusic();
		controller.GameCurrentState = state;
		music.Stop();
		music.clip = null;

		controller.SendMessage("audioPlayerDidFinishPlayingEvent");
		Assert.Equal(next != null, music.isPlaying);
		if (next != null)
			Assert.StartsWith(next, music.clip.name);
	}
}
