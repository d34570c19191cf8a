using UnityEngine;

/// <summary>
/// A UI screen: Awake builds the screen's prefab, named by prefabName, below this object.
/// </summary>
public class UIBase : MonoBehaviour
{
	protected string prefabName;
	protected GameObject m_ui;

	public UIBase()
	{
	}

	public virtual void Awake()
	{
		string fileName = CONST.UI_PREFAB_BASE_RESOURCES_PATH + prefabName + "_" + CONST.GetResolutionText() + GAME_SETTINGS.PrefabLanguageSuffix;
		m_ui = Instantiate(Resources.Load(fileName)) as GameObject;
		if (m_ui == null)
		{
			Debug.LogError("UI prefab not found: " + fileName);
			return;
		}
		m_ui.transform.parent = transform;
		m_ui.transform.localScale = new Vector3(CONST.WIDTH_RATIO, CONST.HEIGHT_RATIO, 1f);
	}

	public virtual void Start()
	{
	}
}
