using UnityEngine;
using Sfs2X;

/// <summary>
/// The connection to the multiplayer server.
/// </summary>
public class OnlineConnectionManager : MonoBehaviour
{
	public static OnlineConnectionManager INSTANCE;
	public static bool USE_UDP = true;

	private SmartFox m_smartFox;

	public SmartFox Connection
	{
		get { return m_smartFox; }
	}

	public void ResetSmartFox()
	{
		m_smartFox = null;
	}
}
