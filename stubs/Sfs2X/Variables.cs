// Stand-in for the SmartFox 2X client API (user variables), so the game's multiplayer code runs on this machine.
using System;
using System.Globalization;

namespace Sfs2X.Entities.Variables
{
	/// <summary>A named value a user sets on itself and its room mates see.</summary>
	public interface UserVariable
	{
		string Name { get; }

		string GetStringValue();
	}

	public class SFSUserVariable : UserVariable
	{
		private string m_name;
		private object m_value;

		public SFSUserVariable(string name, object val)
		{
			m_name = name;
			m_value = val;
		}

		public string Name
		{
			get { return m_name; }
		}

		internal bool IsNull
		{
			get { return m_value == null; }
		}

		public string GetStringValue()
		{
			if (m_value == null)
			{
				return null;
			}
			string text = m_value as string;
			return text != null ? text : Convert.ToString(m_value, CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return "[UserVar: " + m_name + ", value: " + GetStringValue() + "]";
		}
	}
}
