// Stand-in for the SmartFox 2X client API (rooms and users), so the game's multiplayer code runs on this machine.
// The relay (SmartFoxRelay.cs) holds one object per room and per user, shared by every client.
using System.Collections.Generic;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Entities
{
	/// <summary>A room of the relay and the users in it.</summary>
	public class Room
	{
		private int m_id;
		private string m_name;
		private List<SFSUser> m_users = new List<SFSUser>();

		internal Room(int id, string name)
		{
			m_id = id;
			m_name = name;
		}

		public string Name
		{
			get { return m_name; }
		}

		/// <summary>The users now in the room (a copy; the relay keeps the list).</summary>
		public List<SFSUser> UserList
		{
			get { return new List<SFSUser>(m_users); }
		}

		internal List<SFSUser> Users
		{
			get { return m_users; }
		}

		public override string ToString()
		{
			return "[Room: " + m_name + ", Id: " + m_id + "]";
		}
	}

	/// <summary>A logged-in user of the relay and its user variables.</summary>
	public class SFSUser
	{
		private int m_id;
		private string m_name;
		private Dictionary<string, UserVariable> m_variables = new Dictionary<string, UserVariable>();

		internal SFSUser(int id, string name)
		{
			m_id = id;
			m_name = name;
		}

		public int Id
		{
			get { return m_id; }
		}

		/// <summary>The variable of that name, or null.</summary>
		public UserVariable GetVariable(string name)
		{
			UserVariable variable;
			if (name != null && m_variables.TryGetValue(name, out variable))
			{
				return variable;
			}
			return null;
		}

		/// <summary>Sets (or, with a null value, removes) one variable.</summary>
		internal void SetVariable(UserVariable variable)
		{
			if (variable == null || variable.Name == null)
			{
				return;
			}
			if (variable is SFSUserVariable && ((SFSUserVariable)variable).IsNull)
			{
				m_variables.Remove(variable.Name);
			}
			else
			{
				m_variables[variable.Name] = variable;
			}
		}

		public override string ToString()
		{
			return "[User: " + m_name + ", Id: " + m_id + "]";
		}
	}
}
