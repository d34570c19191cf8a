using UnityEngine;
using System.Collections;

/// <summary>
/// Loads a scene behind the loading screen. The screen (RRLoadingScreenController) outlives the
/// scene change and is removed once the new scene has been loaded.
/// </summary>
public class LevelLoading : MonoBehaviour
{
	private static LevelLoading s_instance;
	private GameObject m_loadingScreen;

	public static LevelLoading INSTANCE
	{
		get
		{
			if (!s_instance)
			{
				GameObject go = new GameObject("LevelLoading");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<LevelLoading>();
			}
			return s_instance;
		}
	}

	public IEnumerator LoadLevelByName(string levelName)
	{
		m_loadingScreen = new GameObject("LoadingScreen");
		m_loadingScreen.AddComponent<RRLoadingScreenController>();
		// One frame for the loading screen to show before the scene change.
		yield return null;
		Application.LoadLevel(levelName);
	}

	void OnLevelWasLoaded(int level)
	{
		if (m_loadingScreen)
		{
			Destroy(m_loadingScreen);
			m_loadingScreen = null;
		}
	}
}
