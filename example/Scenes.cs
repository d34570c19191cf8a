/*
 * Registers a builder with EngineHost for each scene name, and EngineHost runs it when that scene
 * is loaded. Program.Start loads FIRST_SCENE, and Race.Run later loads TRACK_SCENE. The first
 * builder creates objects kept across loads and an intro controller. The track builder creates a
 * circuit under "rootenv", then a camera, the HUD, a pause menu and the GameController, in that
 * order. Menu scenes only log that they were reached.
 */
using UnityEngine;

/// <summary>
/// The host's part of the scenes: each builder creates the few objects the game's code looks up
/// in that scene, as the engine would when loading it. Components are added in an order where
/// each Awake finds what it needs.
/// </summary>
public static class Scenes
{
	public const string FIRST_SCENE = "rr_intro";
	/// <summary>
	/// TRACKS.GetTrackFromSceneName reads the number after "track_", so this scene maps to track
	/// index 0 (1 - 1).
	/// </summary>
	public const string TRACK_SCENE = "track_1";
	public static readonly string[] MENU_SCENES = { "main_menu", "race_results", "multiplayer", "upgrade", "tutorial" };

	public static void Register()
	{
		EngineHost.RegisterScene(FIRST_SCENE, BuildFirstScene);
		EngineHost.RegisterScene(TRACK_SCENE, BuildTrackScene);
		// Each foreach iteration has its own loop variable, so each lambda logs its own menu name,
		// not the last one.
		foreach (string menu in MENU_SCENES)
			EngineHost.RegisterScene(menu, () => Debug.Log("Scene reached: " + menu));
	}

	public static GameObject Kept(string name)
	{
		GameObject go = new GameObject(name);
		// Objects kept here survive Application.LoadLevel, and Multiplayer.Setup relies on this
		// for its connection managers.
		Object.DontDestroyOnLoad(go);
		return go;
	}

	public static void BuildFirstScene()
	{
		Kept("_GLOBAL_OBJECT");
		Kept("PluginsController").AddComponent<PluginsController>();
		Kept("IAPController").AddComponent<IAPController>();
		Kept("UISoundController").AddComponent<UISoundController>();
		new GameObject("RRIntroController").AddComponent<RRIntroController>();
	}

	private static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A scene object marked by a child named by LevelParser's rules.
	private static GameObject Marked(GameObject parent, string name, string marker, float x, float z, int vertices = 0)
	{
		GameObject go = Child(parent, name, x, 0, z);
		// Only objects given a vertex count get a MeshFilter: the checkpoints get 8 vertices and
		// the lap trigger 4.
		if (vertices > 0)
			go.AddComponent<MeshFilter>().mesh = new Mesh { vertexCount = vertices };
		Child(go, marker);
		return go;
	}

	private static void Textured(GameObject parent, string name, string materialName, params string[] properties)
	{
		Material material = new Material(Shader.Find("Diffuse")) { name = materialName };
		// Sets each named texture property on the material without assigning a texture.
		foreach (string property in properties)
			material.SetTexture(property, null);
		Child(parent, name).AddComponent<MeshRenderer>().sharedMaterial = material;
	}

	/// <summary>
	/// A square circuit 200 units wide: four checkpoints at its corners (cp_01 to cp_04, driven in
	/// that order), the start line between the last and the first.
	/// </summary>
	public static void BuildTrackScene()
	{
		GameObject root = new GameObject("rootenv");
		GameObject env = Child(root, "environment");

		Marked(env, "intro_point_01", "preview_camera", 0, -50);
		Marked(env, "intro_point_02", "preview_camera", 100, 50);
		Marked(env, "replay_cam_01", "replay_camera", -10, -10);
		Marked(env, "replay_cam_02", "replay_camera", 210, 100);
		Marked(env, "spawn_01", "spawn_location", 0, 0);
		Marked(env, "spawn_02", "spawn_location", 200, 200);
		// The corners run (0,200), (200,200), (200,0), (0,0), so spawn_01 at the origin sits on
		// cp_04.
		Marked(env, "cp_01", "checkpoint_trigger", 0, 200, 8);
		Marked(env, "cp_02", "checkpoint_trigger", 200, 200, 8);
		Marked(env, "cp_03", "checkpoint_trigger", 200, 0, 8);
		Marked(env, "cp_04", "checkpoint_trigger", 0, 0, 8);
		// At (0,100), lap_01 lies halfway along the side from cp_04 at (0,0) to cp_01 at (0,200).
		Marked(env, "lap_01", "status_trigger", 0, 100, 4);
		Marked(env, "wall_01", "mesh_collider", -20, 100);
		Marked(env, "barrier_01", "box_collider", 220, 100);
		Marked(env, "fall_01", "stopfall_trigger", 100, 100);
		Marked(env, "grass_01", "zone_trigger", 100, -30);
		Marked(env, "ditch_01", "ditch_trigger", 230, 0);
		GameObject dynamicGroup = Child(env, "dynamic_group");
		Marked(dynamicGroup, "cone_01", "rigidbody_light", 5, 100);
		Child(env, "railing_01", 0, 0, 210);
		Child(env, "extra_trees", 100, 0, 250);
		Child(env, "start_01", -3, 0, 20);
		Child(env, "start_02", 3, 0, 20);
		Textured(env, "barriers", "track01_barriers", "_MainTex", "_LightMap");
		Textured(env, "road", "track01_ground02", "_MainTex", "_BlendTex");
		Textured(env, "sky", "sky_01_material", "_MainTex", "_DetailTex");

		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<AudioListener>();
		// The camera stays disabled until carController.Start passes it the player and enables it.
		cameraObject.AddComponent<CameraFollow>().enabled = false;

		GameObject hud = new GameObject("HUD");
		Child(hud, "Cinematic").AddComponent<Cinematic>();
		Child(Child(hud, "ReplayUI"), "TEXT_REPLAY");
		// HUDController is added only after its Cinematic and ReplayUI/TEXT_REPLAY children exist.
		hud.AddComponent<HUDController>();

		new GameObject("PauseMenu").AddComponent<PauseMenuController>();

		// GameController is added last, once the environment, camera, HUD and pause menu are all
		// in the scene.
		new GameObject("GameController").AddComponent<GameController>();
	}
}
