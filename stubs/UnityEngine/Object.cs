// Stand-in of the Unity engine for running the game's scripts outside Unity: Object, Component and Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything the engine owns. A destroyed Object compares equal to null.
	/// </summary>
	public class Object
	{
		static int s_nextId;

		internal int m_id;
		internal bool m_destroyed;
		internal string m_name = "";

		public Object()
		{
			m_id = ++s_nextId;
		}

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		#region Destroyed-equals-null
		internal static bool IsAlive(Object o)
		{
			return (object)o != null && !o.m_destroyed;
		}

		static bool Same(Object a, Object b)
		{
			if ((object)a == null)
			{
				return !IsAlive(b);
			}
			if ((object)b == null)
			{
				return !IsAlive(a);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object a, Object b)
		{
			return Same(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !Same(a, b);
		}

		public static implicit operator bool(Object exists)
		{
			return IsAlive(exists);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return Same(this, other as Object);
		}

		public override int GetHashCode()
		{
			return m_id;
		}
		#endregion

		#region Statics
		public static void Destroy(Object obj)
		{
			EngineHost.Destroy(obj, 0f);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if ((object)go != null)
			{
				// Unity keeps only root objects and warns for any other, but this stub marks the
				// root of the target's hierarchy, so calling it on a child object or on one of its
				// components keeps the whole tree.
				go.transform.root.gameObject.m_dontDestroyOnLoad = true;
			}
		}

		public static Object Instantiate(Object original)
		{
			return EngineHost.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return EngineHost.FindObjectsOfType(type);
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = EngineHost.FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectOfType(typeof(T)) as T;
		}
		#endregion

		// A copy with a new identity, for value objects such as materials and textures.
		internal Object CloneObject()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_id = ++s_nextId;
			copy.m_destroyed = false;
			return copy;
		}
	}

	/// <summary>
	/// Something attached to a GameObject.
	/// </summary>
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }

		public Transform transform { get { return (object)m_gameObject != null ? m_gameObject.transform : null; } }

		public override string name
		{
			get { return (object)m_gameObject != null ? m_gameObject.name : base.name; }
			set
			{
				if ((object)m_gameObject != null)
				{
					m_gameObject.name = value;
				}
				else
				{
					base.name = value;
				}
			}
		}

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		#region Shortcuts
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		#endregion

		#region Components
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		#endregion

		#region Messages
		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, null, options); }
		#endregion
	}

	/// <summary>
	/// A component that can be switched on and off.
	/// </summary>
	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set { EngineHost.SetEnabled(this, value); }
		}
	}
}
