// Stand-in for the SmartFox 2X client API (the requests a client sends), so the game's multiplayer code runs on this
// machine. The relay (SmartFoxRelay.cs) reads the requests and answers them.
using System.Collections.Generic;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Requests
{
	/// <summary>Anything SmartFox.Send takes.</summary>
	public interface IRequest
	{
	}

	public class LoginRequest : IRequest
	{
		internal string UserName;
		internal string Password;
		internal string ZoneName;

		public LoginRequest(string userName, string password, string zoneName)
		{
			UserName = userName;
			Password = password;
			ZoneName = zoneName;
		}
	}

	public class JoinRoomRequest : IRequest
	{
		internal string RoomName;

		public JoinRoomRequest(string roomName)
		{
			RoomName = roomName;
		}
	}

	public class SetUserVariablesRequest : IRequest
	{
		internal List<UserVariable> Variables;

		public SetUserVariablesRequest(ICollection<UserVariable> userVariables)
		{
			Variables = userVariables != null ? new List<UserVariable>(userVariables) : new List<UserVariable>();
		}
	}

	public class ExtensionRequest : IRequest
	{
		internal string Command;
		internal ISFSObject Parameters;
		internal Room TargetRoom;
		internal bool UseUDP;

		public ExtensionRequest(string extCmd, ISFSObject parameters, Room room, bool useUDP)
		{
			Command = extCmd;
			Parameters = parameters;
			TargetRoom = room;
			UseUDP = useUDP;
		}

		public ExtensionRequest(string extCmd, ISFSObject parameters, Room room) : this(extCmd, parameters, room, false)
		{
		}
	}
}
