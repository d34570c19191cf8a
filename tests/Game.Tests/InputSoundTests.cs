/*
 * Checks the game pad, the UI and crowd sounds, and several small components by driving frames by
 * hand and reading back what the game code produced. Pad tests set MOGAController's static
 * connection, key and axis values. RRInput picks these up on the next Step, and the tests read
 * steering, throttle or key states back through RRInput and PowerVInput. Sound tests reach the one
 * UISoundController through GetInstance, or build a ComboSoundPlayer, then check clip names,
 * volumes and play state. The remaining tests cover touch parsing under a comma-decimal culture,
 * the checkpoint gizmo rays, listener order in EventDispatcherManager, and HeadTracking's first
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// The game pad (PowerVInput on the MOGA stand-in, read by RRInput on _GLOBAL_OBJECT), the UI and
/// crowd sounds, and the small components.
/// </summary>
public class InputSoundTests : GameTest
{
	// The first scene, up to RRInput's first poll of the pad.
	private static UISoundController StartFirstScene()
	{
		Program.Start();
		Step(2);
		return UISoundController.GetInstance();
	}

	// D down, H hold, U up, - undefined
	private static char KeyState(PowerVKeyCode key)
	{
		// Down is tested first, so a frame that counts as both pressed and held reports D. U shows
		// only when the key is neither down nor held.
		return PowerVInput.GetKeyDown(key) ? 'D' : PowerVInput.GetKey(key) ? 'H' : PowerVInput.GetKeyUp(key) ? 'U' : '-';
	}

	/// <summary>
	/// Traced from the rows: U follows only a held frame, so "x." gives D then '-'. In "xx.xx" the
	/// press straight after the U frame reads '-', and the state machine reports D again only on
	/// the following frame.
	/// </summary>
	[Theory]
	// one pad sample a frame: x pressed, . released
	[InlineData("xxx..", "DHHU-")]
	[InlineData("x.", "D-")]
	[InlineData("xx.xx", "DHU-D")]
	public void PadKeyFollowsTheStateMachine(string samples, string states)
	{
		StartFirstScene();
		// With the pad marked connected, RRInput counts it as an active controller, which the
		// final assert checks.
		MOGAController.Connected = true;
		string seen = "";
		foreach (char sample in samples)
		{
			// Raw key 96 is read back below as KEYCODE_BUTTON_A.
			MOGAController.SetKey(96, sample == 'x');
			Step();
			seen += KeyState(PowerVKeyCode.KEYCODE_BUTTON_A);
		}
		Assert.Equal(states, seen);
		Assert.True(RRInput.AnyActiveController());
	}

	/// <summary>
	/// From the rows: on a Pro pad, a stick at 0.5 or -0.2 sets steering to 1 or -1 whatever
	/// direction key is held. A stick at 0.1 stays inside the clamp, so held key 21 decides and
	/// gives -1, the same as on a non-Pro pad. A Y stick of 0.5 sets throttle to -1. On a non-Pro
	/// pad the 0.5 stick passes through as steering 0.5 when no direction key is held, and A gives
	/// throttle 1.
	/// </summary>
	[Theory]
	// Pro, axis (0 X, 1 Y), stick value, raw key held, steering, throttle
	[InlineData(true, 0, 0.5f, 21, 1f, 0f)]
	[InlineData(true, 0, -0.2f, 22, -1f, 0f)]
	[InlineData(true, 0, 0.1f, 21, -1f, 0f)]
	[InlineData(true, 1, 0.5f, 19, 0f, -1f)]
	[InlineData(false, 0, 0.5f, 21, -1f, 0f)]
	[InlineData(false, 0, 0.5f, 96, 0.5f, 1f)]
	public void ProStickOverridesTheDpadPastTheClamp(bool pro, int axis, float value, int rawKey, float steer, float throttle)
	{
		StartFirstScene();
		MOGAController.Connected = true;
		MOGAController.IsPro = pro;
		MOGAController.SetAxis(axis, value);
		MOGAController.SetKey(rawKey, true);
		Step();
		Assert.Equal(steer, RRInput.GetSteering());
		Assert.Equal(throttle, RRInput.GetThrottle());
	}

	/// <summary>
	/// The keyboard steers only while no pad is active. Once the pad connects, the still-held left
	/// arrow no longer counts and steering drops to 0.
	/// </summary>
	[Fact]
	public void WithoutPadTheArrowKeysSteer()
	{
		StartFirstScene();
		Input.SetKey(KeyCode.LeftArrow, true);
		Step(2);
		Assert.False(RRInput.AnyActiveController());
		Assert.Equal(-1f, RRInput.GetSteering());

		MOGAController.Connected = true;
		Step();
		Assert.True(RRInput.AnyActiveController());
		Assert.Equal(0f, RRInput.GetSteering());
	}

	/// <summary>
	/// Disconnecting the pad and releasing A clears throttle within one frame. The keyboard then
	/// takes over, and the up arrow gives full throttle on the next frame.
	/// </summary>
	[Fact]
	public void PadLostWhileAIsHeldNoLongerThrottles()
	{
		StartFirstScene();
		MOGAController.Connected = true;
		MOGAController.SetKey(96, true);
		Step(2);
		Assert.Equal(1f, RRInput.GetThrottle());

		MOGAController.Connected = false;
		MOGAController.SetKey(96, false);
		Step();
		Assert.Equal(0f, RRInput.GetThrottle());
		Input.SetKey(KeyCode.UpArrow, true);
		Step();
		Assert.Equal(1f, RRInput.GetThrottle());
	}

	/// <summary>
	/// Losing and regaining window focus pauses and resumes the pad. Unity destroys objects at the
	/// end of a frame, so the exit only shows after the Step.
	/// </summary>
	[Fact]
	public void FocusPausesAndResumesThePadAndDestroyExitsIt()
	{
		StartFirstScene();
		Assert.True(MOGAController.Initialized);
		EngineHost.SetFocus(false);
		Assert.True(MOGAController.Paused);
		EngineHost.SetFocus(true);
		Assert.True(MOGAController.Resumed);

		UnityEngine.Object.Destroy(GameObject.Find("PowerVInput"));
		Step();
		Assert.True(MOGAController.Exited);
	}

	/// <summary>
	/// A music setting of 0.5 gives a source volume of 0.3, which is 60% of the setting.
	/// </summary>
	[Fact]
	public void UIMusicLoopsAtSixtyPercentAndDoesNotRestart()
	{
		UISoundController sounds = StartFirstScene();
		GAME_SETTINGS.MusicVolume = 0.5f;
		sounds.PlayUIMusic();
		AudioSource music = GameObject.Find("UIMusic").audio;
		Assert.Equal("ui_music", music.clip.name);
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal(0.3f, music.volume, 4);

		// A second PlayUIMusic while the music is already playing leaves the play position where
		// it was.
		music.time = 4f;
		sounds.PlayUIMusic();
		Assert.Equal(4f, music.time);

		// kept across the load, and a second controller removes itself
		Assert.True(RunUntil(() => Application.loadedLevelName == "main_menu", 300));
		new GameObject("UISoundController").AddComponent<UISoundController>();
		Step();
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(UISoundController)));
		Assert.Same(sounds, UISoundController.GetInstance());
		Assert.True(music.isPlaying);
	}

	/// <summary>
	/// Rows traced: "ended" stops the AudioSource behind the controller's back, so the completion
	/// message restarts it from 0. After StopUIMusic nothing restarts it, even on resume.
	/// PauseMusic and an application pause both leave it at 7 seconds, and the resume continues
	/// from there.
	/// </summary>
	[Theory]
	// how the music halted; playing after OnMusicPlayComplete; playing after the resume; its place
	[InlineData("ended", true, true, 0f)]
	[InlineData("stop", false, false, 0f)]
	[InlineData("pause", false, true, 7f)]
	[InlineData("app pause", false, true, 7f)]
	public void MusicRestartsOnlyWhenItEndedOnItsOwn(string halt, bool restarted, bool resumed, float place)
	{
		UISoundController sounds = StartFirstScene();
		sounds.PlayUIMusic();
		AudioSource music = GameObject.Find("UIMusic").audio;
		music.time = 7f;
		if (halt == "ended")
			music.Stop();
		else if (halt == "stop")
			sounds.StopUIMusic();
		else if (halt == "pause")
			sounds.PauseMusic();
		else
			EngineHost.SetPause(true);

		// Delivers the end-of-music message by hand, as the music's end would.
		sounds.gameObject.SendMessage("OnMusicPlayComplete");
		Assert.Equal(restarted, music.isPlaying);

		if (halt == "app pause")
			EngineHost.SetPause(false);
		else
			sounds.ResumeMusic();
		Assert.Equal(resumed, music.isPlaying);
		Assert.Equal(place, music.time);
	}

	/// <summary>
	/// Each UISound id picks its own clip. Effects play once at the raw effects setting, with no
	/// 60% scaling.
	/// </summary>
	[Theory]
	[InlineData(UISound.NAVIGATION_SOUND, "ui_click_02")]
	[InlineData(UISound.SELECTION_SOUND, "ui_click_10")]
	[InlineData(UISound.EXTRA_SOUND, "ui_click_08")]
	[InlineData(UISound.CHANGE_SELECTION, "ui_click_changeselection")]
	[InlineData(UISound.BACK_SOUND, "ui_popup_close")]
	[InlineData(UISound.PURCHASE_CONFIRM, "ui_confirm_purchase")]
	[InlineData(UISound.OVERLAY_CLOSE, "ui_click_04")]
	[InlineData(UISound.CAMERA_SHOT, "camera_shot")]
	[InlineData(UISound.SLIDER_CHANGE, "ui_click03")]
	[InlineData(UISound.INSTALL_UPGRADE, "ui_swipe_01")]
	[InlineData(UISound.LOCKED_UPGRADE, "ui_click_06")]
	[InlineData(UISound.POPUP_APPEAR, "ui_popup_appear")]
	[InlineData(UISound.ACCEPT_SOUND, "ui_click_accept")]
	[InlineData(UISound.CASH_GAIN, "cash_gain")]
	[InlineData(UISound.TOGGLE_SOUND, "ui_click_01")]
	[InlineData(UISound.UNI_SELECTION_FX, "ui_click_05")]
	[InlineData(UISound.THUMBNAIL_FX, "ui_click_03")]
	public void EachSoundIdPlaysItsClipAtTheEffectsVolume(UISound id, string clip)
	{
		UISoundController sounds = StartFirstScene();
		GAME_SETTINGS.SoundFxVolume = 0.8f;
		sounds.PlaySoundById(id);
		Assert.Equal(clip, sounds.audio.clip.name);
		Assert.Equal(0.8f, sounds.audio.volume);
		Assert.True(sounds.audio.isPlaying && !sounds.audio.loop);
	}

	/// <summary>
	/// Volume 0.5 in the settings gives 0.2 on the source. Over the 200 tries a probability of 0.5
	/// must land between 80 and 120 plays. Turning the crowd sound off silences every try, even at
	/// probability 1. The plays draw on two clips.
	/// </summary>
	[Theory]
	// probability, crowd sound, plays out of 200 combos
	[InlineData(0.5f, eSound.sound_on, 80, 120)]
	[InlineData(0f, eSound.sound_on, 0, 0)]
	[InlineData(1f, eSound.sound_on, 200, 200)]
	[InlineData(1f, eSound.no_sound, 0, 0)]
	public void CrowdCheersWithTheProbabilityUnlessCrowdSoundIsOff(float probability, eSound crowd, int min, int max)
	{
		// No scene is loaded here. The Step runs the new component's Start before it is used.
		ComboSoundPlayer player = new GameObject("HUD").AddComponent<ComboSoundPlayer>();
		Step();
		CONST.COMBO_SOUND_PLAY_PROBABILITY = probability;
		GAME_SETTINGS.CrowdSound = crowd;
		GAME_SETTINGS.SoundFxVolume = 0.5f;
		AudioSource source = player.audio;
		HashSet<string> clips = new HashSet<string>();
		int plays = 0;
		for (int i = 0; i < 200; i++)
		{
			// Stopping first means isPlaying reflects only the call that follows.
			source.Stop();
			player.PlayComboSound();
			if (source.isPlaying)
			{
				plays++;
				clips.Add(source.clip.name);
				Assert.Equal(0.2f, source.volume);
			}
		}
		Assert.InRange(plays, min, max);
		Assert.Equal(plays > 0 ? 2 : 0, clips.Count);
	}

	/// <summary>
	/// Only a location with exactly two comma-separated parts moves the transform. Three parts or
	/// one part leave it at its starting (1, 2, 0).
	/// </summary>
	[Theory]
	[InlineData("12.5,40", 12.5f, 40f)]
	[InlineData("3,4,5", 1f, 2f)]
	[InlineData("7", 1f, 2f)]
	public void TouchMovesTheTransformOnlyForTwoParts(string location, float x, float y)
	{
		GameKitTestObjectJS touch = new GameObject("GameKitTestObject").AddComponent<GameKitTestObjectJS>();
		touch.someTransform = touch.transform;
		touch.transform.position = new Vector3(1f, 2f, 0f);
		// a device whose decimal separator is a comma still reads the dot
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Under de-DE a comma is the decimal separator, so "12.5" reads as 12.5 only if parsing
		// ignores the current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		touch.gameObject.SendMessage("touchMovedToLocation", location);
		CultureInfo.CurrentCulture = culture;
		Assert.Equal(new Vector3(x, y, 0f), touch.transform.position);
	}

	[Fact]
	public void CheckPointGizmoDrawsTheShaftAndTwoArrowheadRays()
	{
		// Two frames after the track scene loads, the checkpoints exist.
		StartToMainMenu();
		Application.LoadLevel(Scenes.TRACK_SCENE);
		Step(2);
		// cp_01 (0, 0, 200) leads to cp_02 (200, 0, 200)
		Gizmos.Rays.Clear();
		GameObject.Find("cp_01").SendMessage("OnDrawGizmos");

		Assert.Equal(3, Gizmos.Rays.Count);
		// The red shaft starts at cp_01 and runs 10 units toward cp_02 along +X.
		Assert.Equal((new Vector3(0f, 0f, 200f), new Vector3(10f, 0f, 0f), Color.red), Gizmos.Rays[0]);
		// The two yellow arrowhead rays start 1 unit to either side of the shaft's end, at z 201
		// and 199. Both meet at a tip 2 units further along, at x 12.
		Vector3 tip = new Vector3(12f, 0f, 200f);
		Assert.Equal((new Vector3(10f, 0f, 201f), Color.yellow), (Gizmos.Rays[1].from, Gizmos.Rays[1].color));
		Assert.Equal(tip, Gizmos.Rays[1].from + Gizmos.Rays[1].dir);
		Assert.Equal((new Vector3(10f, 0f, 199f), Color.yellow), (Gizmos.Rays[2].from, Gizmos.Rays[2].color));
		Assert.Equal(tip, Gizmos.Rays[2].from + Gizmos.Rays[2].dir);
	}

	/// <summary>
	/// The same callback added twice is kept twice and called in the order added, giving "aba". An
	/// unknown key reports false on both dispatch and remove.
	/// </summary>
	[Fact]
	public void DispatcherCallsListenersInOrderAndReportsKnownKeys()
	{
		string calls = "";
		CallBack a = evt => calls += "a";
		CallBack b = evt => calls += "b";
		EventDispatcherManager.GetInstance().addEventListener("ping", a);
		EventDispatcherManager.GetInstance().addEventListener("ping", b);
		EventDispatcherManager.GetInstance().addEventListener("ping", a);

		Assert.True(EventDispatcherManager.GetInstance().dispatchEvent(new DMEvent("ping")));
		Assert.Equal("aba", calls);
		Assert.False(EventDispatcherManager.GetInstance().dispatchEvent(new DMEvent("pong")));
		Assert.False(EventDispatcherManager.GetInstance().removeEventListener("pong", a));

		// the first of the two is removed; a callback never added still reports true
		Assert.True(EventDispatcherManager.GetInstance().removeEventListener("ping", a));
		Assert.True(EventDispatcherManager.GetInstance().removeEventListener("ping", evt => calls += "c"));
		calls = "";
		EventDispatcherManager.GetInstance().dispatchEvent(new DMEvent("ping"));
		Assert.Equal("ba", calls);

		// an emptied key still reports a dispatch
		EventDispatcherManager.GetInstance().removeEventListener("ping", a);
		EventDispatcherManager.GetInstance().removeEventListener("ping", b);
		Assert.True(EventDispatcherManager.GetInstance().dispatchEvent(new DMEvent("ping")));
		Assert.Equal("ba", calls);

		// a listener that removes itself during dispatch lets the others run
		CallBack once = null;
		// The lambda refers to its own variable, so the variable must be declared and assigned
		// null first. The first dispatch runs once and then b, giving "ob". The second runs only
		// b, which makes "obb".
		once = evt => { calls += "o"; EventDispatcherManager.GetInstance().removeEventListener("ping", once); };
		EventDispatcherManager.GetInstance().addEventListener("ping", once);
		EventDispatcherManager.GetInstance().addEventListener("ping", b);
		calls = "";
		EventDispatcherManager.GetInstance().dispatchEvent(new DMEvent("ping"));
		EventDispatcherManager.GetInstance().dispatchEvent(new DMEvent("ping"));
		Assert.Equal("obb", calls);
	}

	/// <summary>
	/// A career race is set up, and the intro is skipped with a click once TouchToSkip appears.
	/// HeadTracking is added only after the player's carController exists. After one frame its
	/// current position equals the target, and its private playerRef holds that car.
	/// </summary>
	[Fact]
	public void HeadTrackingStartsAtItsTargetAndFindsThePlayerCar()
	{
		StartToMainMenu();
		Race.Setup("career");
		Application.LoadLevel(Scenes.TRACK_SCENE);
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<TouchToSkip>() != null, 100));
		Input.SetMouseButton(0, true);
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<carController>() != null, 200));

		HeadTracking head = new GameObject("Head").AddComponent<HeadTracking>();
		head.TargetHeadPosition = new Vector3(1f, 2f, 3f);
		Step();

		Assert.Equal(head.TargetHeadPosition, head.currentHeadPosition);
		Assert.Same(UnityEngine.Object.FindObjectOfType<carController>(),
			typeof(HeadTracking).GetField("playerRef", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(head));
	}
}
