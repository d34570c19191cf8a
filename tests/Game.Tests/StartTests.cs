/*
 * Checks start-up: global initialisation, a launch counter that survives Relaunch, the
 * device-class vote in CONST.ProfileAndroidSystem, and the mapping from game state to scene name.
 * Device inputs are set on RREtcetera, Screen and SystemInfo before a profiling call, so the class
 * chosen follows only from those values.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstStartInitialisesOnceAndReachesMainMenu()
	{
		StartToMainMenu();

		// After one start to the main menu, the launch counter reads 1. The UI prefab path, device
		// class, size factors and zero money are the values this start produces.
		Assert.Equal(1, CONST.APP_RUN_COUNT);
		Assert.Equal("Prefabs/UI/1280/", CONST.UI_PREFAB_BASE_RESOURCES_PATH);
		Assert.Equal(eDeviceClass.AndroidFastDevice, CONST.DEVICE_CLASS);
		Assert.Equal(1f, CONST.WIDTH_FACTOR);
		Assert.Equal(720f / 760f, CONST.HEIGHT_FACTOR);
		Assert.Equal(0, GameManager.Instance.Player.Money);
		Assert.NotNull(GameObject.Find("_GLOBAL_OBJECT").GetComponent<RRInput>());
		Assert.Contains(EngineHost.Log, line => line.Contains("Scene reached: main_menu"));
	}

	[Fact]
	public void InitGlobalRunsOncePerProcessAndCountsLaunches()
	{
		StartToMainMenu();
		// A second InitGlobal in the same process must not count another launch or change the
		// prefab path, so the counter stays at 1.
		CONST.InitGlobal();
		Assert.Equal(1, CONST.APP_RUN_COUNT);
		Assert.Equal("Prefabs/UI/1280/", CONST.UI_PREFAB_BASE_RESOURCES_PATH);

		// The money reaches the next start only through saved data: Relaunch reuses the same data
		// path, so the money reads back as 500 and the counter goes to 2.
		GameManager.Instance.Player.Money = 500;
		Relaunch(Application.persistentDataPath);
		StartToMainMenu();
		Assert.Equal(2, CONST.APP_RUN_COUNT);
		Assert.Equal(500, GameManager.Instance.Player.Money);
	}

	[Theory]
	// OS level, screen width, memory, tablet, model, expected class
	[InlineData(19, 1280, 2048, false, "phone", eDeviceClass.AndroidFastDevice)]
	[InlineData(19, 1280, 2048, true, "tablet", eDeviceClass.AndroidFastLargeDevice)]
	[InlineData(14, 1280, 1024, false, "phone", eDeviceClass.AndroidMediumDevice)]
	[InlineData(9, 800, 512, false, "phone", eDeviceClass.AndroidSlowDevice)]
	[InlineData(9, 800, 512, true, "tablet", eDeviceClass.AndroidSlowLargeDevice)]
	// slow 1, medium 2, fast 2: no strict majority keeps the default
	[InlineData(12, 1280, 2048, false, "phone", eDeviceClass.AndroidMediumDevice)]
	[InlineData(12, 1280, 2048, true, "tablet", eDeviceClass.AndroidMediumLargeDevice)]
	// this model is always medium
	[InlineData(19, 1280, 2048, false, "samsung SGH-I337M", eDeviceClass.AndroidMediumDevice)]
	public void ProfileAndroidSystemVotes(int osLevel, int width, int memory, bool tablet, string model, eDeviceClass expected)
	{
		// The tablet flag turns each class into its Large variant, as the paired rows show. When
		// no class wins a strict majority of the votes, the medium default is kept.
		RREtcetera.SdkVersion = osLevel;
		RREtcetera.Tablet = tablet;
		Screen.width = width;
		SystemInfo.systemMemorySize = memory;
		SystemInfo.deviceModel = model;

		CONST.ProfileAndroidSystem();

		Assert.Equal(expected, CONST.DEVICE_CLASS);
	}

	[Fact]
	public void ProfileAndroidSystemTakesTheHeightInPortrait()
	{
		// In portrait the profiler uses the height, 1280, as the screen size instead of the width
		// of 720. With 2048 MB of memory this gives the same fast class as the landscape row.
		Screen.orientation = ScreenOrientation.Portrait;
		Screen.width = 720;
		Screen.height = 1280;
		SystemInfo.systemMemorySize = 2048;

		CONST.ProfileAndroidSystem();

		Assert.Equal(eDeviceClass.AndroidFastDevice, CONST.DEVICE_CLASS);
	}

	[Theory]
	[InlineData(eGameState.gamestate_multiplayer, "multiplayer")]
	[InlineData(eGameState.gamestate_race_results, "race_results")]
	[InlineData(eGameState.gamestate_upgrade, "upgrade")]
	public void LevelNamesFollowTheGameState(eGameState state, string scene)
	{
		// GetLevelName is called without any start, so the mapping from each state to its scene
		// name is static.
		Assert.Equal(scene, GameManager.GetLevelName(state));
	}
}
