/*
 * Shows a loading screen that persists across scene loads. Awake picks the next of five
 * loading-screen prefabs in rotation and loads it from Resources, a local asset bundle, or a
 * streamed bundle, depending on the configured loader type. The prefab is parented and scaled
 * under this object. Initialize then fills in a random tip and starts a repeating invoke that
 * animates dots on the title.
 */
using UnityEngine;
using System.Collections;
using RRPlugin;

public class RRLoadingScreenController : MonoBehaviour 
{
	private SpriteText m_titleText;
	private SpriteText m_tipsText;
	
	private static int TOTAL_LOADER = 5;
	private static int TOTAL_TIPS = 12;

	void Awake()
	{
		// Keeps this object, and the prefab parented under it, alive while the next scene loads.
		DontDestroyOnLoad(gameObject);
		
		int index = PlayerPrefsExt.GetInt (CONST.KEY_LOADING_INDEX, 0);
		// Rotates with wraparound: a stored 4 gives (4+1)%5 = 0, and a missing key (default 0)
		// gives 1.
		index = (index + 1) % TOTAL_LOADER;

		// If the loader type matches no case, no prefab is created and Initialize never runs.
		switch (CONST.UI_LOADER_TYPE) 
		{
		case eUIResourceLoader.ResourcesDirectory:
			CreateFromResources(index);
			break;
		case eUIResourceLoader.StreamingDirectory:
			StartCoroutine(CreateFromStreaming (index));
			break;
		case eUIResourceLoader.LocalAssetBundleDirectory:
			CreateFromLocalAssetBundle(index);
			break;
		}
	}

	protected void CreateFromResources(int index)
	{
		string fileName = CONST.UI_PREFAB_BASE_RESOURCES_PATH + "LOADING_SCREEN_" + index + "_" + CONST.GetResolutionText() + GAME_SETTINGS.PrefabLanguageSuffix;
		GameObject loader = Instantiate(Resources.Load(fileName)) as GameObject;
		loader.transform.parent = transform;
		// All three create paths look up these same child paths, so every prefab variant must
		// contain them.
		m_titleText = loader.transform.FindChild("UIDecorationLayer/UITopBar/UITitle").gameObject.GetComponent<SpriteText>();
		m_tipsText  = loader.transform.FindChild ("UIDecorationLayer/UIBotBar/UITipsVALUE").gameObject.GetComponent<SpriteText>();
		
		PlayerPrefsExt.SetInt	(CONST.KEY_LOADING_INDEX, index);
		
		loader.transform.localScale = new Vector3(CONST.WIDTH_RATIO, CONST.HEIGHT_RATIO, 1f);
		Initialize ();
	}

	protected void CreateFromLocalAssetBundle(int index)
	{
		string fileName = CONST.UI_PREFAB_BASE_LOCAL_PATH + "LOADING_SCREEN_" + index + "_" + CONST.GetResolutionText() + GAME_SETTINGS.PrefabLanguageSuffix;
		string file = fileName + ".unity3d";
		AssetBundle bundle = AssetBundle.CreateFromFile(file);
		GameObject loader = Instantiate (bundle.mainAsset) as GameObject;
		// Unloading with false frees the bundle data but keeps the already instantiated object.
		bundle.Unload (false);
		loader.transform.parent = transform;
		m_titleText = loader.transform.FindChild("UIDecorationLayer/UITopBar/UITitle").gameObject.GetComponent<SpriteText>();
		m_tipsText  = loader.transform.FindChild ("UIDecorationLayer/UIBotBar/UITipsVALUE").gameObject.GetComponent<SpriteText>();
		
		PlayerPrefsExt.SetInt	(CONST.KEY_LOADING_INDEX, index);
		
		loader.transform.localScale = new Vector3(CONST.WIDTH_RATIO, CONST.HEIGHT_RATIO, 1f);
		Initialize ();
	}

	protected IEnumerator CreateFromStreaming(int index)
	{
		string assetPath = CONST.UI_PREFAB_BASE_STREAMING_PATH + "LOADING_SCREEN_" + index + "_" + CONST.GetResolutionText() + GAME_SETTINGS.PrefabLanguageSuffix;
		string file = assetPath + ".unity3d";
		www = new WWW (file);
		// Everything after this runs on a later frame, once the download finishes, so the texts
		// stay unset until then.
		yield return www;

		GameObject loader = Instantiate (www.assetBundle.mainAsset) as GameObject;
		
		loader.transform.parent = transform;
		www.assetBundle.Unload (false);
		www.Dispose ();
		www = null;
		
		m_titleText = loader.transform.FindChild("UIDecorationLayer/UITopBar/UITitle").gameObject.GetComponent<SpriteText>();
		m_tipsText  = loader.transform.FindChild ("UIDecorationLayer/UIBotBar/UITipsVALUE").gameObject.GetComponent<SpriteText>();
		
		PlayerPrefsExt.SetInt	(CONST.KEY_LOADING_INDEX, index);
		
		loader.transform.localScale = new Vector3(CONST.WIDTH_RATIO, CONST.HEIGHT_RATIO, 1f);
		Initialize ();
	}

	private void Initialize()
	{
		// Guards against starting a second repeating SimulateLoader.
		if (isInit) 
		{
			return;
		}

		Random.seed = Time.frameCount;
		// The upper bound is exclusive, so the tip key ranges from tips_text0 to tips_text11.
		int tips = Random.Range (0, TOTAL_TIPS);
		m_tipsText.Text = Language.Get ("tips_text" + tips).ToUpper ();

		m_titleText.Text = Language.Get ("loading_loading").ToUpper ();

		InvokeRepeating ("SimulateLoader", 0f, 0.25f);
		isInit = true;

		// Hide the loading text if we have a mediation layer implemented
		if( RRPlugins.GetInstance().MediationController.IsImplemented() )
		{
			m_titleText.SendMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Start () 
	{
	
	}

	#region Play

	int dotCount = 0;
	void SimulateLoader()
	{
		string dot = string.Empty;

		// Tick 1 shows no dots. The next ticks show one, two and three dots. At three, the count
		// resets to 0 and the increment below makes it 1, so later cycles repeat one, two, three
		// dots.
		switch (dotCount) 
		{
		case 1:
			dot += ".";
			break;
		case 2:
			dot += "..";
			break;
		case 3:
			dot += "...";
			dotCount = 0;
			break;
		}

		// This rewrites the title without ToUpper, unlike the text Initialize sets.
		m_titleText.Text = Language.Get ("loading_loading") + dot;
		dotCount++;
	} 

	#endregion

	/// <summary>
	/// Stored as a field so the request survives across the coroutine's yield.
	/// </summary>
	WWW www;
	bool isInit = false;
}
