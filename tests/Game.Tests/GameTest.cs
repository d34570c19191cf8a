using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and from the game's statics as they were before any
/// test ran, with the example's scenes registered.
/// </summary>
public abstract class GameTest
{
	private static List<KeyValuePair<FieldInfo, object>> s_initialStatics;

	protected GameTest()
	{
		if (s_initialStatics == null)
			s_initialStatics = ReadStatics();
		Relaunch(null);
	}

	/// <summary>
	/// A new process: the statics and the engine as new. With a saved-data folder, the saved data
	/// of an earlier launch is kept.
	/// </summary>
	protected static void Relaunch(string persistentDataPath)
	{
		foreach (KeyValuePair<FieldInfo, object> field in s_initialStatics)
			field.Key.SetValue(null, field.Value);
		EngineHost.Reset();
		EngineHost.Echo = false;
		MOGAController.Reset();
		Sfs2X.SmartFoxRelay.Reset();
		if (persistentDataPath != null)
			Application.persistentDataPath = persistentDataPath;
		Scenes.Register();
	}

	private static List<KeyValuePair<FieldInfo, object>> ReadStatics()
	{
		List<KeyValuePair<FieldInfo, object>> statics = new List<KeyValuePair<FieldInfo, object>>();
		Assembly[] assemblies = { typeof(GameController).Assembly, typeof(Sfs2X.SmartFox).Assembly };
		foreach (Assembly assembly in assemblies)
		{
			foreach (Type type in assembly.GetTypes())
			{
				if (type.Namespace == "UnityEngine" || type.Name.Contains("<") || type.ContainsGenericParameters)
					continue;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsLiteral || field.IsInitOnly || field.Name.Contains("<"))
						continue;
					statics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
				}
			}
		}
		return statics;
	}

	protected static void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++)
			EngineHost.Step(Program.FRAME_TIME);
	}

	protected static bool RunUntil(Func<bool> condition, int maxFrames)
	{
		return Program.RunUntil(condition, maxFrames);
	}

	/// <summary>
	/// The program's start, through the first scene, up to the main menu.
	/// </summary>
	protected static void StartToMainMenu()
	{
		Program.Start();
		Assert.True(RunUntil(() => Application.loadedLevelName == "main_menu", 300), "main_menu not reached");
	}
}
