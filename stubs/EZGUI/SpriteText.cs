// Stand-in for EZGUI's SpriteText (a text label of the UI kit), so the game's UI code runs on this machine. Nothing
// is drawn: the label keeps its text and whether it is hidden.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	private string m_text = "";
	private bool m_hidden;

	public string Text
	{
		get { return m_text; }
		set { m_text = value; }
	}

	public bool IsHidden
	{
		get { return m_hidden; }
	}

	public void Hide(bool hide)
	{
		m_hidden = hide;
	}
}
