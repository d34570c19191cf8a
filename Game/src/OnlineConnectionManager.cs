using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;

/// <summary>
/// The connection to the multiplayer server, kept across scenes: it connects to SERVER_HOST, logs
/// in to SERVER_ZONE and joins SERVER_ROOM. The client's events are dispatched once a frame.
/// </summary>
public class OnlineConnectionManager : MonoBehaviour
{
	public static OnlineConnectionManager INSTANCE;
	public static bool USE_UDP = true;

	// The server is a setting, and it points at this machine.
	public static string SERVER_HOST = "127.0.0.1";
	public static int SERVER_PORT = 9933;
	public static string SERVER_ZONE = "RaceZone";
	public static string SERVER_ROOM = "RaceRoom";

	private SmartFox m_smartFox;

	public SmartFox Connection
	{
		get { return m_smartFox; }
	}

	void Awake()
	{
		INSTANCE = this;
	}

	void Update()
	{
		if (m_smartFox != null)
		{
			m_smartFox.ProcessEvents();
		}
	}

	#region Connect, Login, Join
	public void Connect()
	{
		m_smartFox = new SmartFox();
		m_smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
		m_smartFox.AddEventListener(SFSEvent.LOGIN, OnLogin);
		m_smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnRoomJoin);
		m_smartFox.Connect(SERVER_HOST, SERVER_PORT);
	}

	void OnConnection(BaseEvent evt)
	{
		if ((bool)evt.Params["success"])
		{
			m_smartFox.Send(new LoginRequest(string.Empty, string.Empty, SERVER_ZONE));
		}
		else
		{
			ConnectionManager.INSTANCE.Log((string)evt.Params["errorMessage"]);
		}
	}

	void OnLogin(BaseEvent evt)
	{
		m_smartFox.Send(new JoinRoomRequest(SERVER_ROOM));
	}

	void OnRoomJoin(BaseEvent evt)
	{
		ConnectionManager.INSTANCE.OnRoomJoined((Room)evt.Params["room"]);
	}
	#endregion

	/// <summary>
	/// Drops the client after its connection is lost; a new Connect makes another.
	/// </summary>
	public void ResetSmartFox()
	{
		m_smartFox = null;
	}
}
