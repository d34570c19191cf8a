using System;
using UnityEngine;

/// <summary>
/// The race's intro, as the player sees it: the camera's flyover of the track's intro points, up to
/// StartSequence1 (GameController state GameWaiting). With tap, a tap (mouse button 0) once the
/// first point is shown skips the rest.
/// </summary>
public static class RaceIntro
{
	// Two intro points of 10 s each, with room to spare.
	const int MAX_FRAMES = 1200;

	public static bool Run(bool tap)
	{
		GameObject shown = null;
		float start = Time.time;
		for (int frame = 0; frame < MAX_FRAMES; frame++)
		{
			GameController game = GameController.GetInstance();
			if (game && game.GameCurrentState == GameState.GameWaiting)
			{
				Console.WriteLine("StartSequence1 reached at " + (Time.time - start).ToString("0.0") + " s: game state " + game.GameCurrentState);
				Input.SetMouseButton(0, false);
				return true;
			}
			GameObject point = game ? VisitedPoint(game) : null;
			if (point && point != shown)
			{
				shown = point;
				Console.WriteLine("Intro camera at " + point.name + " (" + (Time.time - start).ToString("0.0") + " s)");
				if (tap)
				{
					Console.WriteLine("Tap to skip the intro");
					Input.SetMouseButton(0, true);
				}
			}
			EngineHost.Step(Program.FRAME_TIME);
		}
		Console.WriteLine("The intro did not reach StartSequence1");
		return false;
	}

	// The intro point the main camera stands on, if any.
	static GameObject VisitedPoint(GameController game)
	{
		Camera camera = Camera.main;
		if (!camera)
			return null;
		foreach (GameObject point in game.IntroPointList)
		{
			if (point && Vector3.Distance(point.transform.position, camera.transform.position) < 0.01f)
				return point;
		}
		return null;
	}
}
