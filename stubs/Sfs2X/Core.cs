// Stand-in for the SmartFox 2X client API (its event types), so the game's multiplayer code runs on this machine
// against the in-process relay in SmartFoxRelay.cs.
using System.Collections;

namespace Sfs2X.Core
{
	/// <summary>Called with each event the client dispatches in ProcessEvents.</summary>
	public delegate void EventListenerDelegate(BaseEvent evt);

	/// <summary>An event of the client: its type and its named arguments.</summary>
	public class BaseEvent
	{
		private string m_type;
		private IDictionary m_params;

		public BaseEvent(string type, IDictionary args)
		{
			m_type = type;
			m_params = args != null ? args : new Hashtable();
		}

		public string Type
		{
			get { return m_type; }
		}

		public IDictionary Params
		{
			get { return m_params; }
		}

		public override string ToString()
		{
			return "SFSEvent " + m_type;
		}
	}

	/// <summary>The client's events and their type names.</summary>
	public class SFSEvent : BaseEvent
	{
		public const string CONNECTION = "connection";
		public const string CONNECTION_LOST = "connectionLost";
		public const string LOGIN = "login";
		public const string LOGIN_ERROR = "loginError";
		public const string ROOM_JOIN = "roomJoin";
		public const string ROOM_JOIN_ERROR = "roomJoinError";
		public const string USER_VARIABLES_UPDATE = "userVariablesUpdate";
		public const string EXTENSION_RESPONSE = "extensionResponse";

		public SFSEvent(string type, IDictionary args) : base(type, args)
		{
		}
	}
}
