// Stand-in for the SmartFox 2X client API (its key/value data object), so the game's multiplayer code runs on this
// machine.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sfs2X.Entities.Data
{
	/// <summary>A typed key/value object carried by extension requests and responses.</summary>
	public interface ISFSObject
	{
		long GetLong(string key);

		string GetUtfString(string key);

		ISFSObject GetSFSObject(string key);

		void PutUtfString(string key, string val);

		bool ContainsKey(string key);

		void RemoveElement(string key);
	}

	/// <summary>
	/// Keys keep the order they were first put in. A getter of a missing key gives 0 or null.
	/// </summary>
	public class SFSObject : ISFSObject
	{
		private List<string> m_keys = new List<string>();
		private Dictionary<string, object> m_values = new Dictionary<string, object>();

		public SFSObject()
		{
		}

		public int GetInt(string key)
		{
			object val = Get(key);
			return IsNumber(val) ? Convert.ToInt32(val, CultureInfo.InvariantCulture) : 0;
		}

		public long GetLong(string key)
		{
			object val = Get(key);
			return IsNumber(val) ? Convert.ToInt64(val, CultureInfo.InvariantCulture) : 0L;
		}

		public string GetUtfString(string key)
		{
			return Get(key) as string;
		}

		public ISFSObject GetSFSObject(string key)
		{
			return Get(key) as ISFSObject;
		}

		public void PutInt(string key, int val)
		{
			Put(key, val);
		}

		public void PutLong(string key, long val)
		{
			Put(key, val);
		}

		public void PutUtfString(string key, string val)
		{
			Put(key, val);
		}

		public void PutSFSObject(string key, ISFSObject val)
		{
			Put(key, val);
		}

		public bool ContainsKey(string key)
		{
			return key != null && m_values.ContainsKey(key);
		}

		public void RemoveElement(string key)
		{
			if (key != null && m_values.Remove(key))
			{
				m_keys.Remove(key);
			}
		}

		public override string ToString()
		{
			List<string> parts = new List<string>();
			foreach (string key in m_keys)
			{
				object val = m_values[key];
				parts.Add(key + ": " + (val == null ? "null" : Convert.ToString(val, CultureInfo.InvariantCulture)));
			}
			return "{" + string.Join(", ", parts) + "}";
		}

		/// <summary>A deep copy: nested objects are copied too, so later changes to this one do not show.</summary>
		internal SFSObject Copy()
		{
			SFSObject copy = new SFSObject();
			foreach (string key in m_keys)
			{
				object val = m_values[key];
				SFSObject nested = val as SFSObject;
				copy.Put(key, nested != null ? nested.Copy() : val);
			}
			return copy;
		}

		private object Get(string key)
		{
			object val;
			if (key != null && m_values.TryGetValue(key, out val))
			{
				return val;
			}
			return null;
		}

		private void Put(string key, object val)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			if (!m_values.ContainsKey(key))
			{
				m_keys.Add(key);
			}
			m_values[key] = val;
		}

		private static bool IsNumber(object val)
		{
			return val is int || val is long || val is short || val is byte || val is double || val is float;
		}
	}
}
