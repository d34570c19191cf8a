/*
 * Starts LevelLoading's LoadLevelByName coroutine from the main menu and inspects the loading
 * screen it creates. The checks cover which LOADING_SCREEN_n_1280 layout is instantiated, the
 * layout index saved in PlayerPrefsExt, the tip and title texts, the animated title dots, and
 * loading the layout from a folder under streamingAssetsPath. StartLoad reads the screen straight
 * after starting the coroutine, so the screen exists before any frame is stepped. The last test
 * leaves a tutorial race through CloseTutorial and follows the loading screen until it is gone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The loading screen that LevelLoading shows between scenes, and leaving a tutorial through it.
/// </summary>
public class LoadingTests : GameTest
{
	private const string TITLE = "UIDecorationLayer/UITopBar/UITitle";
	private const string TIPS = "UIDecorationLayer/UIBotBar/UITipsVALUE";

	private static SpriteText Label(Transform layout, string path)
	{
		return layout.FindChild(path).GetComponent<SpriteText>();
	}

	private static IEnumerable<string> Tips()
	{
		// The shown tip must be one of tips_text0 to tips_text11, in upper case.
		return Enumerable.Range(0, 12).Select(i => Language.Get("tips_text" + i).ToUpper());
	}

	private static Transform StartLoad(string scene, int layout)
	{
		LevelLoading.INSTANCE.StartCoroutine(LevelLoading.INSTANCE.LoadLevelByName(scene));
		RRLoadingScreenController screen = UnityEngine.Object.FindObjectOfType<RRLoadingScreenController>();
		// The instantiated layout is a child of the screen named after its number, with Unity's
		// "(Clone)" suffix.
		return screen.transform.FindChild("LOADING_SCREEN_" + layout + "_1280(Clone)");
	}

	/// <summary>
	/// The saved index moves on by one before showing: 0 gives layout 1, and 4 wraps back to 0. In
	/// the lite app, which shows ads, the title is hidden.
	/// </summary>
	[Theory]
	// saved layout, layout shown, ads on (the title hides then)
	[InlineData(0, 1, false)]
	[InlineData(4, 0, true)]
	public void LoadShowsTheNextLayoutUntilTheNewSceneHasStarted(int saved, int shown, bool ads)
	{
		if (ads)
			CONST.APP_TYPE = eAppType.lite;
		StartToMainMenu();
		PlayerPrefsExt.SetInt(CONST.KEY_LOADING_INDEX, saved);

		Transform layout = StartLoad("race_results", shown);

		Assert.NotNull(layout);
		Assert.Equal(shown, PlayerPrefsExt.GetInt(CONST.KEY_LOADING_INDEX, -1));
		Assert.Contains(Label(layout, TIPS).Text, Tips());
		Assert.Equal(Language.Get("loading_loading").ToUpper(), Label(layout, TITLE).Text);
		Assert.Equal(ads, Label(layout, TITLE).IsHidden);

		// The screen survives the frame in which the new scene loads. A destroyed Unity object
		// converts to false, so the screen is gone one frame later.
		Step();
		Assert.Equal("race_results", Application.loadedLevelName);
		Assert.True(layout);
		Step();
		Assert.False(layout);
	}

	[Fact]
	public void TitleDotsCycleEveryQuarterSecond()
	{
		StartToMainMenu();
		// A controller added without a saved index in play shows layout 1.
		new GameObject("LoadingScreen").AddComponent<RRLoadingScreenController>();
		SpriteText title = Label(GameObject.Find("LOADING_SCREEN_1_1280(Clone)").transform, TITLE);
		List<string> shown = new List<string>();
		List<float> times = new List<float>();
		for (int frame = 0; frame < 46; frame++)
		{
			Step();
			if (shown.Count == 0 || shown[shown.Count - 1] != title.Text)
			{
				shown.Add(title.Text);
				times.Add(Time.time);
			}
		}

		string loading = Language.Get("loading_loading");
		// The dots run from none to three and then restart at one, so the bare title appears only
		// at the start. Each change comes 0.25 seconds after the last, give or take one frame.
		Assert.Equal(new[] { "", ".", "..", "...", ".", "..", "..." }.Select(dots => loading + dots), shown);
		for (int i = 1; i < times.Count; i++)
			Assert.InRange(times[i] - times[i - 1], 0.25f - Program.FRAME_TIME, 0.25f + Program.FRAME_TIME);
	}

	[Theory]
	[InlineData(eUIResourceLoader.StreamingDirectory)]
	[InlineData(eUIResourceLoader.LocalAssetBundleDirectory)]
	public void BundleLoadersReadTheLayoutFromStreamingAssets(eUIResourceLoader loader)
	{
		string streaming = Application.streamingAssetsPath;
		// A fresh temp folder holds a copy of the layout prefab saved as
		// android/1280/LOADING_SCREEN_1_1280.unity3d, where both bundle loaders are expected to
		// find it.
		string folder = Path.Combine(Path.GetTempPath(), "loading-" + Guid.NewGuid().ToString("N"));
		try
		{
			Directory.CreateDirectory(Path.Combine(folder, "android", "1280"));
			File.Copy(Path.Combine(EngineHost.ResourcesPath, "Prefabs", "UI", "1280", "LOADING_SCREEN_1_1280.prefab"),
				Path.Combine(folder, "android", "1280", "LOADING_SCREEN_1_1280.unity3d"));
			Application.streamingAssetsPath = folder;
			CONST.UI_LOADER_TYPE_1280 = loader;
			StartToMainMenu();

			LevelLoading.INSTANCE.StartCoroutine(LevelLoading.INSTANCE.LoadLevelByName("race_results"));
			Step();

			Transform layout = GameObject.Find("LOADING_SCREEN_1_1280(Clone)").transform;
			Assert.Equal(1, PlayerPrefsExt.GetInt(CONST.KEY_LOADING_INDEX, -1));
			Assert.Contains(Label(layout, TIPS).Text, Tips());
			Assert.Equal(Language.Get("loading_loading"), Label(layout, TITLE).Text, ignoreCase: true);
			Assert.Equal("race_results", Application.loadedLevelName);
		}
		finally
		{
			// The path and the temp folder are restored even when an assert fails, so later tests
			// read the real streaming assets.
			Application.streamingAssetsPath = streaming;
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void CloseTutorialReturnsToTheSceneThatOpenedIt()
	{
		StartToMainMenu();
		GameManager.Instance.PlayMode = ePlayMode.playmode_tutorial;
		CONST.TUTORIAL_LOADED_BY = "tutorial";
		Application.LoadLevel(Scenes.TRACK_SCENE);
		// Up to 3000 frames are allowed for the tutorial track to reach the countdown before
		// CloseTutorial is called.
		Assert.True(RunUntil(() => GameController.GetInstance() != null && GameController.GetInstance().GameCurrentState >= GameState.GameCountDown, 3000));

		GameController.GetInstance().CloseTutorial();

		// The loading screen appears within the CloseTutorial call itself. The scene named by
		// TUTORIAL_LOADED_BY loads within three frames, and the screen is gone one frame after
		// that.
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<RRLoadingScreenController>());
		Assert.True(RunUntil(() => Application.loadedLevelName == "tutorial", 3));
		Assert.Contains("Scene reached: tutorial", EngineHost.Log);
		Step();
		Assert.Null(UnityEngine.Object.FindObjectOfType<RRLoadingScreenController>());
	}
}
