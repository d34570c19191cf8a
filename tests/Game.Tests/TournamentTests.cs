/*
 * Runs tournament races in which the AI car plays back the recording at Replays/track01_ plus its
 * replay type. The tests check its start slot, its hold through the countdown, pause and resume,
 * its stop on the last recorded frame, and its return to the slot for the replay. Game events are
 * sent to GameController by SendMessage with a DMEvent, as the dispatcher does.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// The tournament race against the recorded AI driver: the AI car on the other start slot, its
/// replayer, and its part in the replay.
/// </summary>
public class TournamentTests : GameTest
{
	// The tournament on the example's track, stepped until both cars are on their slots.
	private static GameController LoadTournament()
	{
		StartToMainMenu();
		Race.Setup("tournament");
		Application.LoadLevel(Scenes.TRACK_SCENE);
		// Waits up to 1200 frames. Unity's bool conversion of the controller and the player car
		// stays false while either one is missing.
		Assert.True(RunUntil(() => GameController.GetInstance() && GameController.GetInstance().GetPlayer(), 1200), "cars not created");
		return GameController.GetInstance();
	}

	private static bool Running()
	{
		return GameController.GetInstance().GameCurrentState == GameState.GameRunning;
	}

	// What the dispatcher calls on GameController for the event.
	private static void Dispatch(string callback, string type)
	{
		GameController.GetInstance().SendMessage(callback, new DMEvent(type));
	}

	// The last line of the recorded run: x y z yaw motorSpeed steer score.
	private static string[] LastFrame(eReplayType type)
	{
		// Trim drops the trailing newline, so the last element of the split is the final frame
		// rather than an empty string.
		string[] lines = (Resources.Load("Replays/track01_" + type) as TextAsset).text.Trim().Split('\n');
		return lines[lines.Length - 1].Split(' ');
	}

	private static void AssertOn(GameObject slot, Transform car)
	{
		// Only x and z are compared, to three decimals, so the car's height on the slot does not
		// count.
		Assert.Equal(slot.transform.position.x, car.position.x, 3);
		Assert.Equal(slot.transform.position.z, car.position.z, 3);
	}

	[Fact]
	public void Tournament_AIDrivesItsRecordingOnTheOtherSlotAndIsReplayed()
	{
		CHEATS.s_skipCountDown = true;
		GameController game = LoadTournament();
		AICar ai = game.GetAI();
		// The AI's recording type sets the slots: when it leads it takes StartPosition1 and the
		// player takes StartPosition2, and otherwise the slots swap.
		bool aiLeads = ai.m_replayType == eReplayType.AI;
		Assert.Equal(game.m_replayType, ai.m_replayType);
		AssertOn(aiLeads ? game.StartPosition1 : game.StartPosition2, ai.transform);
		AssertOn(aiLeads ? game.StartPosition2 : game.StartPosition1, game.GetPlayer().transform);

		Assert.True(RunUntil(Running, 600), "race not started");
		// Field 6 of the last recorded line is the run's score, which the session already holds as
		// the opponent's score once the race runs.
		Assert.Equal(long.Parse(LastFrame(ai.m_replayType)[6]), SESSION.STAT.OPPONENT_SCORE);
		Step(60);
		// GAME_TIME_UP ends the race early, so the replay is reached without driving a lap.
		Dispatch("OnGameEnd", GameEvent.GAME_TIME_UP);
		Assert.True(RunUntil(() => game.GameCurrentState == GameState.GameReplay, 600), "replay not reached");
		// For the replay the AI is put back near its slot, with z below 21, and starts with a
		// burnout; 30 frames later it has passed z 40.
		Assert.True(ai.transform.position.z < 21f, "AI not back on its slot");
		Assert.True(ai.isBurnout);
		Step(30);
		Assert.True(ai.transform.position.z > 40f, "AI not replayed");
	}

	[Theory]
	[InlineData(eDebugMode.RecordingAI_Leader, true)]
	[InlineData(eDebugMode.RecordingAI_Follower, false)]
	public void RecordingAIDebugMode_PlacesThePlayerAndCreatesNoAI(eDebugMode mode, bool leader)
	{
		CHEATS.s_debugMode = mode;
		CHEATS.s_skipCountDown = true;
		GameController game = LoadTournament();
		// In the recording modes no AI car is created, and the player takes the slot of the role
		// being recorded: the first slot for leader, the second for follower.
		Assert.False(game.GetAI());
		AssertOn(leader ? game.StartPosition1 : game.StartPosition2, game.GetPlayer().transform);
	}

	[Fact]
	public void Replayer_HoldsTheFirstMovingFrameUntilStartThenDrivesAtOnce()
	{
		// The countdown is not skipped here. The AI must hold still through the whole countdown,
		// then jump more than 0.1 in z on the first running frame because the idle frames are
		// skipped.
		GameController game = LoadTournament();
		AICar ai = game.GetAI();
		Vector3 held = ai.transform.position;
		bool moved = false;
		Assert.True(RunUntil(() => { moved |= ai.transform.position != held; return Running(); }, 900), "race not started");
		Assert.False(moved, "AI moved before the start");
		Step();
		Assert.True(ai.transform.position.z > held.z + 0.1f, "idle frames not skipped");
	}

	[Fact]
	public void Replayer_PausesResumesAndStopsAtTheEndOfTheRun()
	{
		CHEATS.s_skipCountDown = true;
		AICar ai = LoadTournament().GetAI();
		Assert.True(RunUntil(Running, 600), "race not started");
		Step(10);
		// The AI stays put for the 10 paused frames and moves on the first frame after the resume
		// event.
		Dispatch("OnGamePause", GameEvent.PAUSE_GAME);
		Vector3 paused = ai.transform.position;
		Step(10);
		Assert.Equal(paused, ai.transform.position);
		Dispatch("OnGameResume", GameEvent.RESUME_GAME);
		Step();
		Assert.NotEqual(paused, ai.transform.position);

		// 300 more frames run past the end of the recording. The car then stays at the x and z of
		// the last recorded line, and its score equals the replayer's final total.
		Step(300);
		string[] last = LastFrame(ai.m_replayType);
		Vector3 end = ai.transform.position;
		Step(5);
		Assert.Equal(end, ai.transform.position);
		Assert.Equal(float.Parse(last[0], CultureInfo.InvariantCulture), end.x, 1);
		Assert.Equal(float.Parse(last[2], CultureInfo.InvariantCulture), end.z, 1);
		Assert.Equal(ai.GetFinalReplayerTotalScore(), ai.CurrentScore());
	}
}
