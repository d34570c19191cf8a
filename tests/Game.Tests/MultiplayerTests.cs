/*
 * Runs the multiplayer track scene over a SmartFox connection against one of two opponents. In
 * loop-back mode the player's own messages come back as the opponent's; otherwise a second
 * SmartFox client, played by the test, logs into the same zone and room. ToIntro and ToGrid take
 * the scene to fixed points. Opponent traffic is injected three ways: extension requests, user
 * variables, or Receive, which hands GameController's SendReceiveMessage the header-and-payload
 * JSON a peer would carry. The tests then read GameController's state, the SESSION statistics, the
 * HUD timer and the alert flag to check intro skip, countdown sync, pause, scoring, snapshots,
 * timeouts and the ping-driven snapshot interval.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;
using UnityEngine;
using Xunit;

/// <summary>
/// The online multiplayer race over the SmartFox stand-in: against the player's own echo, or
/// against an opponent that the test plays through a second client.
/// </summary>
public class MultiplayerTests : GameTest
{
	static GameController Game
	{
		get { return GameController.GetInstance(); }
	}

	static GameState State
	{
		get { return Game.GameCurrentState; }
	}

	// The multiplayer screen's part, then the track up to the track's intro.
	static void ToIntro(bool loopBack)
	{
		StartToMainMenu();
		Assert.True(Race.Setup("multiplayer"));
		ConnectionManager.USE_LOOP_BACK = loopBack;
		Application.LoadLevel(Scenes.TRACK_SCENE);
		Step(3);
	}

	// ... and on to the cars on the grid (StartSequence2 has just run).
	static void ToGrid(bool loopBack)
	{
		ToIntro(loopBack);
		// RaceIntro.Run(true) skips the intro. Up to 200 frames are then allowed for the remote
		// car to appear.
		Assert.True(RaceIntro.Run(true));
		Assert.True(RunUntil(() => Game.GetRemoteCar() != null, 200));
	}

	// A second client in the room, played by the test.
	static SmartFox Opponent()
	{
		SmartFox client = new SmartFox();
		// The second client connects, logs in with an empty user name and password, and joins the
		// game's room. ProcessEvents then delivers the queued responses so the client is in the
		// room before use.
		client.Connect(OnlineConnectionManager.SERVER_HOST, OnlineConnectionManager.SERVER_PORT);
		client.Send(new LoginRequest("", "", OnlineConnectionManager.SERVER_ZONE));
		client.Send(new JoinRoomRequest(OnlineConnectionManager.SERVER_ROOM));
		client.ProcessEvents();
		return client;
	}

	static void OpponentSends(SmartFox opponent, bool udp, string header, string command, string payload)
	{
		// The UDP path sends command as an extension request to the joined room, with the text
		// under "payload", and ignores header. The other path sets header and payload user
		// variables and ignores command.
		if (udp)
		{
			SFSObject data = new SFSObject();
			data.PutUtfString("payload", payload);
			opponent.Send(new ExtensionRequest(command, data, opponent.LastJoinedRoom));
		}
		else
		{
			opponent.Send(new SetUserVariablesRequest(new List<UserVariable> { new SFSUserVariable("header", header), new SFSUserVariable("payload", payload) }));
		}
	}

	static string Shot(float x, float z)
	{
		return MiniJsonExtensions.toJson(new snapShot(new Vector3(x, 0, z), Quaternion.identity, 1, 0, 0).SerializedJSON());
	}

	// A message as a local multiplayer peer passes it: a header and a JSON payload.
	static void Receive(string header, string payload)
	{
		Hashtable message = new Hashtable();
		message.Add("header", header);
		message.Add("payload", payload);
		Game.SendMessage("SendReceiveMessage", MiniJsonExtensions.toJson(message));
	}

	static string EndGame(long score, int timeLeft)
	{
		// Both values are written as JSON strings. For example, EndGame(5, 1) gives
		// {"final_score":"5","time_left":"1"}. The bad-payload test shows that bare numbers are
		// not taken.
		return "{\"final_score\":\"" + score + "\",\"time_left\":\"" + timeLeft + "\"}";
	}

	// The player's car crosses the line (the dispatcher's GAME_ENDED).
	static void Finish()
	{
		Game.SendMessage("OnGameEnd", new DMEvent(DMEvent.GAME_ENDED));
	}

	static void RunFor(float seconds, float frameTime)
	{
		// Steps at the given frame time until game time has moved on by the requested seconds. The
		// last frame may overshoot.
		for (float end = Time.time + seconds; Time.time < end; )
			EngineHost.Step(frameTime);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RaceAgainstItsEchoEndsInResults(bool udp)
	{
		OnlineConnectionManager.USE_UDP = udp;
		StartToMainMenu();
		// The loop-back race runs to the results, and each opponent message has to show up in the
		// log.
		Assert.True(Race.Run("multiplayer", true));
		foreach (string seen in new[] { "opponentSkipIntro", "opponentCountDown", "opponentEndGame", "opponentReplayDone" })
			Assert.Contains(seen, EngineHost.Log);
		// A perfect tie with its echo is a loss.
		Assert.Equal(SESSION.RECORD.TOTAL_SCORE, SESSION.STAT.OPPONENT_SCORE);
		Assert.False(SESSION.STAT.PLAYER_WON);
	}

	[Fact]
	public void OpponentSkipIntroSkipsIntro()
	{
		ToIntro(false);
		// The skip sent over UDP takes effect over the next two frames rather than at once.
		OpponentSends(Opponent(), true, null, "skipIntro", "");
		Assert.Equal(GameState.GameIntro, State);
		Step(2);
		Assert.Equal(GameState.GameWaiting, State);
	}

	/// <summary>
	/// The countdown starts only once both the local StartSequence3 and the opponent's signal have
	/// arrived, in either order. StartSequence3's pending invoke is cancelled so the test decides
	/// when it runs. A later signal after the state is set back to CountDownStart is ignored.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CountDownWaitsForOpponentSignalOnce(bool signalFirst)
	{
		ToGrid(false);
		Game.CancelInvoke("StartSequence3");
		if (signalFirst)
		{
			Receive("count_down", "countdown");
			Assert.Equal(GameState.GameWaiting, State);
		}
		Game.StartSequence3();
		if (!signalFirst)
		{
			Assert.Equal(GameState.CountDownStart, State);
			Receive("count_down", "countdown");
		}
		Assert.Equal(GameState.GameCountDown, State);

		Game.GameCurrentState = GameState.CountDownStart;
		Receive("count_down", "countdown");
		Assert.Equal(GameState.CountDownStart, State);
	}

	[Fact]
	public void OpponentReplayDoneEndsReplayOnce()
	{
		ToGrid(false);
		Game.GameCurrentState = GameState.GameReplay;
		// The first replay_done ends the replay. A second one, after the state is forced back to
		// GameReplay, changes nothing.
		Receive("replay_done", "endofreplay");
		Assert.Equal(GameState.GameEnding, State);
		Game.GameCurrentState = GameState.GameReplay;
		Receive("replay_done", "endofreplay");
		Assert.Equal(GameState.GameReplay, State);
	}

	[Fact]
	public void OpponentPausesAndResumesTheRace()
	{
		ToGrid(false);
		SmartFox opponent = Opponent();
		Game.GameCurrentState = GameState.GameRunning;
		// The pause and the resume arrive as user variables. Each one is applied within one frame
		// and shows or hides the pause menu.
		OpponentSends(opponent, false, "pause_game", null, "pause");
		Step();
		Assert.Equal(GameState.GamePaused, State);
		Assert.True(PauseMenuController.INSTANCE.IsVisible);
		OpponentSends(opponent, false, "resume_game", null, "resume");
		Step();
		Assert.Equal(GameState.GameRunning, State);
		Assert.False(PauseMenuController.INSTANCE.IsVisible);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void EndingWaitsForBothFinishes(bool localFirst)
	{
		ToGrid(false);
		if (localFirst)
		{
			Finish();
			Assert.False(Game.IsInvoking("EndFade"));
		}
		// Only the first end_game counts, so the score stays 5 rather than 9. EndFade is scheduled
		// only after both the local finish and the opponent's end_game.
		Receive("end_game", EndGame(5, 1));
		Receive("end_game", EndGame(9, 1));
		Assert.Equal(5, SESSION.STAT.OPPONENT_SCORE);
		Assert.Equal(localFirst, Game.IsInvoking("EndFade"));
		if (!localFirst)
		{
			Finish();
			Assert.True(Game.IsInvoking("EndFade"));
		}
	}

	/// <summary>
	/// Rows: text that is not JSON, an empty object, unparsable strings, and bare numbers. Each
	/// leaves the opponent score at 0, but the race still ends.
	/// </summary>
	[Theory]
	[InlineData("not json")]
	[InlineData("{}")]
	[InlineData("{\"final_score\":\"x\",\"time_left\":\"\"}")]
	[InlineData("{\"final_score\":12,\"time_left\":3}")]
	public void BadScorePayloadStillEndsTheRace(string payload)
	{
		ToGrid(false);
		Finish();
		Receive("end_game", payload);
		Assert.Equal(0, SESSION.STAT.OPPONENT_SCORE);
		Assert.True(Game.IsInvoking("EndFade"));
	}

	/// <summary>
	/// Rows traced: equal scores of 10 go to the larger time left, so 30 beats 20. A full tie, or
	/// less time left, loses. A score of 11 beats 10 even with 0 time left against 50.
	/// </summary>
	[Theory]
	[InlineData(10, 30, 10, 20, true)]
	[InlineData(10, 20, 10, 20, false)]
	[InlineData(10, 10, 10, 20, false)]
	[InlineData(11, 0, 10, 50, true)]
	public void WinnerByScoreThenTimeLeft(long score, int timeLeft, long opponentScore, int opponentTimeLeft, bool won)
	{
		ToGrid(false);
		Finish();
		SESSION.RECORD.TOTAL_SCORE = score;
		SESSION.STAT.TIME_LEFT = timeLeft;
		Receive("end_game", EndGame(opponentScore, opponentTimeLeft));
		Assert.Equal(won, SESSION.STAT.PLAYER_WON);
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, true)]
	public void SnapshotsCrossBothWays(bool udp, bool opponentJoinsFirst)
	{
		OnlineConnectionManager.USE_UDP = udp;
		SmartFox opponent = opponentJoinsFirst ? Opponent() : null;
		ToGrid(false);
		if (opponent == null)
			opponent = Opponent();
		// The client already in the room when the track loads makes this game the follower. An
		// opponent that joins later leaves it the leader.
		Assert.Equal(opponentJoinsFirst ? eSessionMode.follower : eSessionMode.leader, CONST.SESSION_MODE);

		List<string> heard = new List<string>();
		opponent.AddEventListener(SFSEvent.EXTENSION_RESPONSE, e =>
		{
			// Both listeners skip what the opponent itself sent, so heard holds only what the game
			// sent back.
			if (((SFSObject)e.Params["params"]).GetInt("id") != opponent.MySelf.Id)
				heard.Add((string)e.Params["cmd"]);
		});
		opponent.AddEventListener(SFSEvent.USER_VARIABLES_UPDATE, e =>
		{
			SFSUser user = (SFSUser)e.Params["user"];
			if (user != opponent.MySelf)
				heard.Add(user.GetVariable("header").GetStringValue());
		});
		OpponentSends(opponent, udp, "game_data", "sendTransform", Shot(7, 9));
		Step(2);
		opponent.ProcessEvents();
		// The opponent's snapshot moves the remote car to (7, 0, 9). Over UDP the game's own
		// snapshot arrives as the "transform" command; otherwise it arrives under the "game_data"
		// header.
		Assert.Equal(new Vector3(7, 0, 9), Game.GetRemoteCar().transform.position);
		Assert.Contains(udp ? "transform" : "game_data", heard);
	}

	[Theory]
	[InlineData(GameState.GameRunning, true)]
	[InlineData(GameState.GamePaused, false)]
	public void OpponentTimerUpdateSetsRunningTimer(GameState state, bool applies)
	{
		ToGrid(false);
		Game.GameCurrentState = state;
		float before = HUDController.GetInstance().Timer.getTime();
		OpponentSends(Opponent(), false, "timer_update", null, "42.5");
		Step();
		// A timer update sets the HUD timer only while the race is running. When the game is
		// paused, the timer keeps its value.
		Assert.Equal(applies ? 42.5f : before, HUDController.GetInstance().Timer.getTime());
	}

	[Theory]
	[InlineData(0f, 40f)]
	[InlineData(35f, 60f)]
	public void SilentOpponentIsLostAtTheChecks(float silentFrom, float lostAt)
	{
		// Frames are stepped at 0.25 seconds. An opponent silent from the start is reported lost
		// by 40 seconds. One that sends snapshots until 35 seconds is reported lost by 60 seconds.
		// Up to half a second before that time no alert shows, and within one more second it does.
		ToGrid(false);
		SmartFox opponent = Opponent();
		float start = Time.time;
		while (Time.time - start < lostAt - 0.5f)
		{
			if (Time.time - start < silentFrom)
				OpponentSends(opponent, true, null, "sendTransform", Shot(0, 0));
			EngineHost.Step(0.25f);
		}
		Assert.False(Prime31.EtceteraAndroid.AlertShowing);
		RunFor(1f, 0.25f);
		Assert.True(Prime31.EtceteraAndroid.AlertShowing);
		Assert.Equal(GameState.GamePaused, State);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LostOpponentAlertLeadsBackToMultiplayer(bool connectionLost)
	{
		ToGrid(false);
		// A dropped connection clears the Connection, while a peer disconnect keeps it. Both pause
		// the game and raise the alert.
		if (connectionLost)
			OnlineConnectionManager.INSTANCE.Connection.KillConnection();
		else
			Game.onPeerDisconnect("peer");
		Step();
		Assert.True(Prime31.EtceteraAndroid.AlertShowing);
		Assert.Equal(GameState.GamePaused, State);
		Assert.Equal(connectionLost, OnlineConnectionManager.INSTANCE.Connection == null);

		Prime31.EtceteraAndroid.ClickAlertButton();
		Assert.True(RunUntil(() => Application.loadedLevelName == "multiplayer", 30));
		// The game runs on at normal speed: one second of game time for each second of frames.
		Assert.Equal(1f, Time.timeScale);
		float start = Time.time;
		Step(10);
		// After the alert leads back to the multiplayer scene, ten steps advance game time by ten
		// frame times.
		Assert.Equal(start + 10 * Program.FRAME_TIME, Time.time, 3);
	}

	[Theory]
	[InlineData(0.04f, 0.05f)]
	[InlineData(0.07f, 1f / 15f)]
	[InlineData(0.15f, 0.1f)]
	public void PingSetsSnapshotInterval(float frameTime, float interval)
	{
		// The relay's time answer carries this user's id: only loop-back lets it through.
		ToGrid(true);
		// Twelve seconds of frames at each frame time give the pings time to set the private
		// interval. Frame times of 0.04, 0.07 and 0.15 seconds give intervals of 0.05, 1/15 and
		// 0.1.
		RunFor(12f, frameTime);
		FieldInfo field = typeof(GameController).GetField("mm_updateInterval", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(interval, (float)field.GetValue(Game));
	}
}
