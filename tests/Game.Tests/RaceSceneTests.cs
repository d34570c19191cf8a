/*
 * Loads the track scene, or builds bare objects, and checks what the race scene's setup leaves
 * behind. The checks cover GameController's intro flyover and its tap-to-skip, LevelParser's tags,
 * layers, components and lists chosen by object name, and the checkpoint ring with the AI path it
 * feeds. They also cover the groups kept or dropped for each device class, TRACKS_QUALITY's
 * material copies and texture swaps, and the Cinematic bars' scale. LoadTrack is the shared entry.
 * NewCheckpoints and Parts build objects that setupCheckpoints or ApplyTrackQuality then process.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A race scene sets itself up: track quality, level parsing, the checkpoint ring, the intro
/// flyover and its skip, the cinematic bars.
/// </summary>
public class RaceSceneTests : GameTest
{
	// Loads the example's track from the main menu as Race.Run does; after two frames the scene is
	// built and GameController's Start has parsed it and begun the intro.
	private static GameController LoadTrack()
	{
		StartToMainMenu();
		Race.Setup("practice");
		Application.LoadLevel(Scenes.TRACK_SCENE);
		Step(2);
		return GameController.GetInstance();
	}

	private static GameObject IntroPointUnderCamera(GameController game)
	{
		foreach (GameObject point in game.IntroPointList)
		{
			// A point counts only when the camera sits within 0.01 units of it, which records the
			// flyover's stops in order.
			if (Vector3.Distance(point.transform.position, Camera.main.transform.position) < 0.01f)
				return point;
		}
		return null;
	}

	[Fact]
	public void TrackScene_FliesOverIntroPointsThenReachesGameWaiting()
	{
		GameController game = LoadTrack();
		float start = Time.time;
		Assert.Equal(GameState.GameIntro, game.GameCurrentState);
		// The road gets the ground shader chosen by QUALITY_SPECS and the track's alpha blend
		// texture.
		Assert.False(GameObject.Find("FADE_IN_1280(Clone)").GetComponent<FadeIn>().enabled);
		Material road = GameObject.Find("road").renderer.sharedMaterial;
		Assert.Equal(QUALITY_SPECS.GetGround02Shader(), road.shader.name);
		Assert.Equal("track01_ground02_alpha", road.GetTexture("_BlendTex").name);

		Step(40);
		Assert.Null(GameObject.Find("FADE_IN_1280(Clone)"));
		List<string> visited = new List<string>();
		bool waiting = RunUntil(() =>
		{
			GameObject point = IntroPointUnderCamera(game);
			if (point && !visited.Contains(point.name))
				visited.Add(point.name);
			return game.GameCurrentState == GameState.GameWaiting;
		}, 700);

		Assert.True(waiting);
		Assert.Equal(new[] { "intro_point_01", "intro_point_02" }, visited);
		// The camera visits both intro points in order and reaches GameWaiting between 19.8 and
		// 20.3 seconds after the load. No texture-lookup warnings are logged, and track music is
		// playing.
		Assert.InRange(Time.time - start, 19.8f, 20.3f);
		Assert.Empty(EngineHost.Log.FindAll(line => line.StartsWith("Warning: Cannot find")));
		AudioSource music = GameObject.Find("InGameMusic").audio;
		Assert.True(music.isPlaying);
		Assert.StartsWith("track0", music.clip.name);
	}

	[Fact]
	public void TrackLoadedFirst_InitsGlobalAndTakesTrackFromSceneName()
	{
		// Only _GLOBAL_OBJECT is made; the main menu never ran. The saved track index does not
		// match the scene, so the one taken from the scene name wins and the warning is logged.
		Object.DontDestroyOnLoad(new GameObject("_GLOBAL_OBJECT"));
		CONST.TRACK_TYPE = (eTrack)2;
		Application.LoadLevel(Scenes.TRACK_SCENE);
		Step(2);

		Assert.True(CONST.isGlobalInit);
		Assert.Equal(eTrack.montreal, CONST.TRACK_TYPE);
		Assert.Contains("Warning: Loaded scene name and saved track index are not in sync ... Overwritting PlayerPrefsExt index to 0", EngineHost.Log);
		Assert.Equal(2, GameController.GetInstance().IntroPointList.Count);
	}

	[Fact]
	public void Tap_SkipsIntroAtOnce()
	{
		GameController game = LoadTrack();
		Step(30);
		Assert.Equal(GameState.GameIntro, game.GameCurrentState);

		// A tap after 30 intro frames jumps straight to GameWaiting. It removes the intro and skip
		// components and leaves the camera on the first intro point.
		Input.SetMouseButton(0, true);
		Step();

		Assert.Equal(GameState.GameWaiting, game.GameCurrentState);
		Assert.Null(game.GetComponent<GameIntro>());
		Assert.Null(game.GetComponent<TouchToSkip>());
		Assert.Equal("intro_point_01", IntroPointUnderCamera(game).name);
	}

	// A replay point's layer 15 is overwritten by Camera.CopyFrom, which takes the main camera's.
	[Theory]
	[InlineData("intro_point_01", "collision", 10, null)]
	[InlineData("replay_cam_01", "replayCam", 0, typeof(Camera))]
	[InlineData("spawn_01", "collision", 10, null)]
	[InlineData("cp_01", "CheckPoint", 12, typeof(MeshCollider))]
	[InlineData("lap_01", "Untagged", 21, typeof(MeshCollider))]
	[InlineData("env_mesh", "collision", 25, typeof(MeshCollider))]
	[InlineData("barrier_01", "collision", 10, typeof(BoxCollider))]
	[InlineData("fall_01", "collision", 19, typeof(BoxCollider))]
	[InlineData("grass_01", "collision", 13, typeof(MeshCollider))]
	[InlineData("ditch_01", "collision", 18, typeof(MeshCollider))]
	[InlineData("cone_01", "collision", 20, typeof(Rigidbody))]
	public void LevelParser_NameRulesSetTagLayerAndComponent(string name, string tag, int layer, System.Type component)
	{
		// Each named object gets its tag, layer and, where given, component from the rules its
		// name matches.
		LoadTrack();

		GameObject go = GameObject.Find(name);
		Assert.Equal(tag, go.tag);
		Assert.Equal(layer, go.layer);
		if (component != null)
			Assert.NotNull(go.GetComponent(component));
	}

	[Fact]
	public void LevelParser_FillsListsAndMarksTriggers()
	{
		GameController game = LoadTrack();

		// The parser lists the replay and lap points and picks both start positions. Replay
		// cameras are disabled and set to a 15 degree field of view. Checkpoint colliders are
		// convex while lap colliders are not, grass is raised to y 0.5, and checkpoint_trigger is
		// gone.
		Assert.Equal(new[] { "replay_cam_01", "replay_cam_02" }, Names(game.ReplayPointList));
		Assert.Equal(new[] { "lap_01" }, Names(game.LapPointList));
		Assert.Equal("start_01", game.StartPosition1.name);
		Assert.Equal("start_02", game.StartPosition2.name);
		Camera replay = GameObject.Find("replay_cam_01").camera;
		Assert.False(replay.enabled);
		Assert.Equal(15f, replay.fieldOfView);
		Assert.True(GameObject.Find("cp_01").GetComponent<MeshCollider>().convex);
		Assert.False(GameObject.Find("lap_01").GetComponent<MeshCollider>().convex);
		Assert.Equal(0.5f, GameObject.Find("grass_01").transform.position.y, 3);
		Assert.Null(GameObject.Find("checkpoint_trigger"));
	}

	private static string[] Names(System.Collections.ArrayList list)
	{
		List<string> names = new List<string>();
		foreach (GameObject go in list)
			names.Add(go.name);
		return names.ToArray();
	}

	/// <summary>
	/// Rows: a fast device keeps everything. A medium one drops extra_trees. A slow one also drops
	/// dynamic_group, the railing and the barrier texture. In multiplayer a fast device drops only
	/// dynamic_group.
	/// </summary>
	[Theory]
	[InlineData(eDeviceClass.AndroidFastDevice, false, true, true, true)]
	[InlineData(eDeviceClass.AndroidMediumDevice, false, true, false, true)]
	[InlineData(eDeviceClass.AndroidSlowDevice, false, false, false, false)]
	[InlineData(eDeviceClass.AndroidFastDevice, true, false, true, true)]
	public void DeviceClass_DecidesOptionalGroupsAndTrackTextures(eDeviceClass device, bool multiplayer, bool dynamicKept, bool extrasKept, bool textured)
	{
		StartToMainMenu();
		CONST.DEVICE_CLASS = device;
		QUALITY_SPECS.InitGlobalQualitySpecs();
		if (multiplayer)
			GameManager.Instance.GameState = eGameState.gamestate_multiplayer;
		Application.LoadLevel(Scenes.TRACK_SCENE);
		Step(2);

		Assert.Equal(dynamicKept, GameObject.Find("dynamic_group") != null);
		Assert.Equal(extrasKept, GameObject.Find("extra_trees") != null);
		Assert.Equal(device != eDeviceClass.AndroidSlowDevice, GameObject.Find("railing_01") != null);
		Texture barriers = GameObject.Find("barriers").renderer.sharedMaterial.GetTexture("_MainTex");
		Assert.Equal(textured, barriers != null);
	}

	[Fact]
	public void Checkpoints_FormRingInNameOrder()
	{
		GameController game = LoadTrack();
		CheckPoint[] ring = new CheckPoint[4];
		for (int i = 0; i < 4; i++)
			ring[i] = GameObject.Find("cp_0" + (i + 1)).GetComponent<CheckPoint>();
		// In name order, each checkpoint links to the next, with cp_04 wrapping to cp_01, and back
		// to the previous. Its track direction points toward the next: right, back, left, forward.
		// cp_01 becomes the lap object, and AI path 0 is the ring in that order.
		Vector3[] directions = { Vector3.right, Vector3.back, Vector3.left, Vector3.forward };

		for (int i = 0; i < 4; i++)
		{
			Assert.Same(ring[(i + 1) % 4], ring[i].nextCheckPoint);
			Assert.Same(ring[(i + 3) % 4], ring[i].prevCheckpoint);
			Assert.True(Vector3.Distance(directions[i], ring[i].trackDirection) < 0.001f, ring[i].name + " " + ring[i].trackDirection);
		}
		Assert.Same(ring[0].gameObject, game.lapGo);
		Assert.Equal(ring, AIPathController.GetInstance().GetPath(0).ToArray());
	}

	// Checkpoints made after the track's own ring is put away, handed to setupCheckpoints again.
	private static CheckPoint[] NewCheckpoints(params string[] names)
	{
		// Unity's FindObjectsOfType skips inactive objects, so deactivating the track's ring
		// leaves only the new checkpoints to set up.
		foreach (CheckPoint old in Object.FindObjectsOfType(typeof(CheckPoint)))
			old.gameObject.SetActive(false);
		CheckPoint[] made = new CheckPoint[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			made[i] = new GameObject(names[i]).AddComponent<CheckPoint>();
			// Position i is (10i, 0, 10i²), so the gaps between checkpoints differ.
			made[i].transform.position = new Vector3(10 * i, 0, 10 * i * i);
		}
		GameController.GetInstance().GetComponent<LevelParser>().setupCheckpoints();
		return made;
	}

	[Fact]
	public void Checkpoints_SortIgnoringCase()
	{
		LoadTrack();
		// Sorting ignores case, which gives cp_a, CP_b, cp_C. So a links to b, b to C, and C back
		// to a, and cp_a, first in the sort, is the lap object.
		CheckPoint[] made = NewCheckpoints("cp_C", "CP_b", "cp_a");

		Assert.Same(made[1], made[2].nextCheckPoint);
		Assert.Same(made[0], made[1].nextCheckPoint);
		Assert.Same(made[2], made[0].nextCheckPoint);
		Assert.Same(made[2].gameObject, GameController.GetInstance().lapGo);
	}

	[Fact]
	public void Checkpoints_SingleOneIsLapButUnlinked()
	{
		LoadTrack();
		// A lone checkpoint has no neighbours and a zero direction, yet it still becomes the lap
		// object and the only entry of its AI path.
		CheckPoint only = NewCheckpoints("cp_only")[0];

		Assert.Null(only.nextCheckPoint);
		Assert.Null(only.prevCheckpoint);
		Assert.Equal(Vector3.zero, only.trackDirection);
		Assert.Same(only.gameObject, GameController.GetInstance().lapGo);
		Assert.Equal(new object[] { only }, AIPathController.GetInstance().GetPath(1).ToArray());
	}

	// One renderer under the root for each material, in order.
	private static Renderer[] Parts(GameObject root, params Material[] materials)
	{
		Renderer[] renderers = new Renderer[materials.Length];
		for (int i = 0; i < renderers.Length; i++)
		{
			GameObject part = new GameObject("part");
			part.transform.parent = root.transform;
			renderers[i] = part.AddComponent<MeshRenderer>();
			renderers[i].sharedMaterial = materials[i];
		}
		return renderers;
	}

	/// <summary>
	/// Rows: material names match ignoring case and outer spaces, and each property gets its own
	/// texture. When a texture is missing, the copy keeps "old" and one warning is logged. On track
	/// 2 "Sun" is copied with a warning, but "sun" is left uncopied.
	/// </summary>
	[Theory]
	[InlineData(1, "track01_barriers", "_MainTex", "track01_barriers", true, null)]
	[InlineData(1, "TRACK01_Barriers", "_LightMap", "track01_lightmap", true, null)]
	[InlineData(1, " Sky_01_Material ", "_DetailTex", "track01_sky02", true, null)]
	[InlineData(1, "track01_billboards", "_MainTex", "old", true, "Cannot find texture : Textures/Tracks/Large/track01_billboards")]
	[InlineData(1, "track01_barriers", "_Cube", "old", true, "Cannot find CubeMap : Textures/Tracks/Large/track01_specular")]
	[InlineData(2, "sky_02_material", "_MainTex", "old", true, "Cannot find sky texture : Textures/Tracks/Large/track02_sky01")]
	[InlineData(2, "Sun", "_MainTex", "old", true, "Cannot find track specific texture : Textures/Tracks/Large/track02_sun")]
	[InlineData(2, "sun", "_MainTex", null, false, null)]
	public void TrackQuality_SwapsMaterialsForCopiesWithQualityTextures(int track, string materialName, string property, string texture, bool copyShared, string warning)
	{
		GameObject root = new GameObject("rootenv");
		Material original = new Material(Shader.Find("Diffuse")) { name = materialName };
		original.SetTexture(property, new Texture2D { name = "old" });
		Renderer[] renderers = Parts(root, original, original);

		TRACKS_QUALITY.ApplyTrackQuality(ref root, track);

		// The original material keeps its texture. Both renderers end up sharing one copy, except
		// in the "sun" row, where both keep the original.
		Assert.Equal("old", original.GetTexture(property).name);
		Assert.Same(copyShared ? renderers[0].sharedMaterial : original, renderers[1].sharedMaterial);
		if (texture == null)
		{
			Assert.Same(original, renderers[0].sharedMaterial);
			return;
		}
		Assert.NotSame(original, renderers[0].sharedMaterial);
		Assert.Equal(texture, renderers[0].sharedMaterial.GetTexture(property).name);
		List<string> warnings = EngineHost.Log.FindAll(line => line.StartsWith("Warning: "));
		Assert.Equal(warning == null ? new string[0] : new[] { "Warning: " + warning }, warnings);
	}

	[Fact]
	public void TrackQuality_SkyAndCommonSky01KeepTheirOwnCopies()
	{
		GameObject root = new GameObject("rootenv");
		Renderer[] renderers = Parts(root,
			new Material(Shader.Find("Diffuse")) { name = "sky_01_material" },
			new Material(Shader.Find("Diffuse")) { name = "track01_sky01" });

		TRACKS_QUALITY.ApplyTrackQuality(ref root, 1);

		// The sky material and the common track01_sky01 each get a copy of their own rather than
		// one shared copy.
		Assert.NotSame(renderers[0].sharedMaterial, renderers[1].sharedMaterial);
		Assert.Equal("track01_sky01", renderers[1].sharedMaterial.name);
	}

	/// <summary>
	/// The bars start at scale 2 and close to about 1.67 after 30 frames and to 1 after 120.
	/// DoWideOut grows them from whatever scale they have, by 0.001 to 0.02 in the first frame, and
	/// brings them back to 2 within 90 frames.
	/// </summary>
	[Theory]
	[InlineData(30, 2 - 1f / 3)]
	[InlineData(120, 1f)]
	public void Cinematic_WideOutContinuesFromCurrentScale(int framesWideIn, float scaleAtWideOut)
	{
		GameObject bars = new GameObject("Cinematic");
		Cinematic cinematic = bars.AddComponent<Cinematic>();
		Assert.Equal(2f, bars.transform.localScale.y);
		Step(framesWideIn);
		Assert.Equal(scaleAtWideOut, bars.transform.localScale.y, 2);

		cinematic.DoWideOut();
		Step();
		float next = bars.transform.localScale.y;
		Assert.InRange(next - scaleAtWideOut, 0.001f, 0.02f);

		Step(90);
		Assert.Equal(2f, bars.transform.localScale.y, 3);
	}
}
