// Stand-in for the SmartFox 2X server: an in-process relay holding users and rooms and answering the clients'
// requests the way the game's server extension would, so the game's multiplayer code runs on this machine.
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;
using UnityEngine;

namespace Sfs2X
{
	/// <summary>
	/// The server side. Only clients on this machine reach it (a loopback host). Each login gets a new user id
	/// (1, 2, ...); one SFSUser and one Room object each are shared by every client. All answers are queued on the
	/// receiving clients and dispatched by their ProcessEvents.
	/// </summary>
	public static class SmartFoxRelay
	{
		private static List<SmartFox> s_clients = new List<SmartFox>();
		private static Dictionary<SmartFox, SFSUser> s_userOfClient = new Dictionary<SmartFox, SFSUser>();
		private static Dictionary<SFSUser, SmartFox> s_clientOfUser = new Dictionary<SFSUser, SmartFox>();
		private static List<Room> s_rooms = new List<Room>();
		private static int s_nextUserId = 1;
		private static int s_nextRoomId = 1;
		private static long s_timeOffset;

		/// <summary>
		/// Host side: the server's clock in milliseconds. It follows the engine's unscaled time; setting it moves the
		/// clock to that value, from where it goes on.
		/// </summary>
		public static long ServerTime
		{
			get { return s_timeOffset + EngineMilliseconds(); }
			set { s_timeOffset = value - EngineMilliseconds(); }
		}

		/// <summary>Host side: drops every room, user and client (held clients lose their link and pending answers).</summary>
		public static void Reset()
		{
			foreach (SmartFox client in s_clients)
			{
				client.Drop();
			}
			s_clients.Clear();
			s_userOfClient.Clear();
			s_clientOfUser.Clear();
			s_rooms.Clear();
			s_nextUserId = 1;
			s_nextRoomId = 1;
			s_timeOffset = 0;
		}

		internal static bool IsLoopback(string host)
		{
			if (host == null)
			{
				return false;
			}
			string h = host.Trim();
			return h == "127.0.0.1" || h == "localhost" || h == "::1" || h == "[::1]";
		}

		internal static void Attach(SmartFox client)
		{
			if (!s_clients.Contains(client))
			{
				s_clients.Add(client);
			}
			client.Linked = true;
		}

		internal static void Detach(SmartFox client)
		{
			SFSUser user;
			if (s_userOfClient.TryGetValue(client, out user))
			{
				foreach (Room room in s_rooms)
				{
					room.Users.Remove(user);
				}
				s_userOfClient.Remove(client);
				s_clientOfUser.Remove(user);
			}
			s_clients.Remove(client);
			client.Linked = false;
		}

		internal static void Handle(SmartFox client, IRequest request)
		{
			if (request is LoginRequest)
			{
				Login(client, (LoginRequest)request);
			}
			else if (request is JoinRoomRequest)
			{
				JoinRoom(client, (JoinRoomRequest)request);
			}
			else if (request is SetUserVariablesRequest)
			{
				SetUserVariables(client, (SetUserVariablesRequest)request);
			}
			else if (request is ExtensionRequest)
			{
				Extension(client, (ExtensionRequest)request);
			}
			else
			{
				UnityEngine.Debug.LogWarning("SmartFox relay: request not handled: " + request.GetType().Name);
			}
		}

		private static void Login(SmartFox client, LoginRequest request)
		{
			Hashtable args = new Hashtable();
			if (s_userOfClient.ContainsKey(client))
			{
				args["errorMessage"] = "This client is already logged in";
				args["errorCode"] = (short)6;
				client.Enqueue(SFSEvent.LOGIN_ERROR, args, null);
				return;
			}
			int id = s_nextUserId++;
			string name = string.IsNullOrEmpty(request.UserName) ? "Guest#" + id : request.UserName;
			SFSUser user = new SFSUser(id, name);
			s_userOfClient[client] = user;
			s_clientOfUser[user] = client;
			args["user"] = user;
			args["zone"] = request.ZoneName;
			args["data"] = new SFSObject();
			client.Enqueue(SFSEvent.LOGIN, args, delegate { client.SetMySelf(user); });
		}

		private static void JoinRoom(SmartFox client, JoinRoomRequest request)
		{
			SFSUser user;
			if (!s_userOfClient.TryGetValue(client, out user))
			{
				Hashtable error = new Hashtable();
				error["errorMessage"] = "Log in before joining a room";
				error["errorCode"] = (short)19;
				client.Enqueue(SFSEvent.ROOM_JOIN_ERROR, error, null);
				return;
			}
			Room room = FindRoom(request.RoomName);
			if (room == null)
			{
				room = new Room(s_nextRoomId++, request.RoomName);
				s_rooms.Add(room);
			}
			// A user is in one room at a time: joining leaves the previous one.
			foreach (Room other in s_rooms)
			{
				if (other != room)
				{
					other.Users.Remove(user);
				}
			}
			if (!room.Users.Contains(user))
			{
				room.Users.Add(user);
			}
			Hashtable args = new Hashtable();
			args["room"] = room;
			client.Enqueue(SFSEvent.ROOM_JOIN, args, delegate { client.SetLastJoinedRoom(room); });
		}

		/// <summary>
		/// Sets the sender's variables now; each receiver's USER_VARIABLES_UPDATE sets them again to this update's
		/// values just before it is dispatched, so a listener reads the values of its own update even when several
		/// updates wait in one queue.
		/// </summary>
		private static void SetUserVariables(SmartFox client, SetUserVariablesRequest request)
		{
			SFSUser user;
			if (!s_userOfClient.TryGetValue(client, out user))
			{
				UnityEngine.Debug.LogWarning("SmartFox relay: user variables of a client that is not logged in");
				return;
			}
			List<UserVariable> variables = new List<UserVariable>(request.Variables);
			ArrayList names = new ArrayList();
			foreach (UserVariable variable in variables)
			{
				if (variable == null)
				{
					continue;
				}
				user.SetVariable(variable);
				names.Add(variable.Name);
			}
			Action apply = delegate
			{
				foreach (UserVariable variable in variables)
				{
					user.SetVariable(variable);
				}
			};
			foreach (SmartFox receiver in Receivers(user, null))
			{
				Hashtable args = new Hashtable();
				args["user"] = user;
				args["changedVars"] = new ArrayList(names);
				receiver.Enqueue(SFSEvent.USER_VARIABLES_UPDATE, args, apply);
			}
		}

		/// <summary>
		/// The room extension: relays the game's commands to the room (sender included), with the sender's id, and
		/// tells the sender the server time. Unknown commands get no answer.
		/// </summary>
		private static void Extension(SmartFox client, ExtensionRequest request)
		{
			SFSUser user;
			if (!s_userOfClient.TryGetValue(client, out user))
			{
				UnityEngine.Debug.LogWarning("SmartFox relay: extension request of a client that is not logged in");
				return;
			}
			// The data is copied now: the game reuses and changes its object after sending it.
			SFSObject sent = CopyOf(request.Parameters);
			string answer;
			string dataKey = "data";
			switch (request.Command)
			{
				case "skipIntro":
					answer = "skipintro";
					break;
				case "startCountDown":
					answer = "startcountdown";
					break;
				case "sendEndGame":
					answer = "endgame";
					break;
				case "sendReplayDone":
					answer = "replaydone";
					break;
				case "sendTransform":
					answer = "transform";
					dataKey = "snapshot";
					break;
				case "getTime":
					// The server's own answer: it carries no sender id.
					SFSObject time = new SFSObject();
					time.PutLong("t", ServerTime);
					EnqueueResponse(client, "time", time);
					return;
				default:
					return;
			}
			SFSObject response = new SFSObject();
			response.PutInt("id", user.Id);
			if (answer == "transform")
			{
				response.PutLong("timestamp", ServerTime);
			}
			response.PutSFSObject(dataKey, sent);
			foreach (SmartFox receiver in Receivers(user, request.TargetRoom))
			{
				EnqueueResponse(receiver, answer, response.Copy());
			}
		}

		private static void EnqueueResponse(SmartFox receiver, string cmd, SFSObject data)
		{
			Hashtable args = new Hashtable();
			args["cmd"] = cmd;
			args["params"] = data;
			receiver.Enqueue(SFSEvent.EXTENSION_RESPONSE, args, null);
		}

		// The clients of the users in the given room (or, with none given, in the sender's rooms), the sender's
		// own client always among them, each once.
		private static List<SmartFox> Receivers(SFSUser sender, Room room)
		{
			List<SmartFox> receivers = new List<SmartFox>();
			List<Room> rooms = new List<Room>();
			if (room != null)
			{
				rooms.Add(room);
			}
			else
			{
				foreach (Room candidate in s_rooms)
				{
					if (candidate.Users.Contains(sender))
					{
						rooms.Add(candidate);
					}
				}
			}
			foreach (Room candidate in rooms)
			{
				foreach (SFSUser member in candidate.Users)
				{
					SmartFox memberClient;
					if (s_clientOfUser.TryGetValue(member, out memberClient) && !receivers.Contains(memberClient))
					{
						receivers.Add(memberClient);
					}
				}
			}
			SmartFox own;
			if (s_clientOfUser.TryGetValue(sender, out own) && !receivers.Contains(own))
			{
				receivers.Add(own);
			}
			return receivers;
		}

		private static Room FindRoom(string name)
		{
			foreach (Room room in s_rooms)
			{
				if (room.Name == name)
				{
					return room;
				}
			}
			return null;
		}

		private static SFSObject CopyOf(ISFSObject data)
		{
			SFSObject copy = data as SFSObject;
			if (copy != null)
			{
				return copy.Copy();
			}
			return new SFSObject();
		}

		private static long EngineMilliseconds()
		{
			return (long)Math.Round(Time.unscaledTime * 1000.0);
		}
	}
}
