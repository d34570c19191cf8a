// Stand-in of the Unity engine for running the game's scripts outside Unity: GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A named thing in the scene holding a Transform and other components.
	/// </summary>
	public sealed class GameObject : Object
	{
		/// <summary>
		/// Keeps a scene object's name, tag, layer, active flag and an ordered component list that
		/// starts with its Transform, and answers component lookups, child walks and scene-wide
		/// searches from that state. Activation changes, component registration and messages go
		/// through EngineHost, and the static finders scan EngineHost.s_objects, returning only
		/// objects active in the hierarchy.
		/// </summary>
		internal Transform m_transform;
		internal List<Component> m_components = new List<Component>();
		internal string m_tag = "Untagged";
		internal int m_layer;
		internal bool m_activeSelf = true;
		internal bool m_inScene;
		internal bool m_dontDestroyOnLoad;
		internal bool m_destroying;

		public GameObject(string name)
		{
			m_name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (EngineHost.s_assetDepth == 0)
			{
				EngineHost.AddToScene(this);
			}
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		#region State
		public Transform transform { get { return m_transform; } }

		public string tag
		{
			get { return m_tag; }
			// Any string is stored here, whereas Unity throws when the tag is not defined in the
			// project's tag list.
			set { m_tag = value; }
		}

		public int layer
		{
			get { return m_layer; }
			set { m_layer = value; }
		}

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; (object)t != null; t = t.m_parent)
				{
					if (!t.m_gameObject.m_activeSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
			{
				return;
			}
			EngineHost.ChangeActive(this, () => m_activeSelf = value);
		}

		public void SetActiveRecursively(bool state)
		{
			EngineHost.ChangeActive(this, () => SetFlagRecursively(m_transform, state));
		}

		static void SetFlagRecursively(Transform t, bool state)
		{
			t.m_gameObject.m_activeSelf = state;
			foreach (Transform child in t.m_children)
			{
				SetFlagRecursively(child, state);
			}
		}
		#endregion

		#region Shortcuts
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		#endregion

		#region Adding components
		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: " + (componentType == null ? "null" : componentType.Name) + " is not a component type");
				return null;
			}
			if (componentType == typeof(Transform))
			{
				return m_transform;
			}
			if (m_destroyed)
			{
				Debug.LogError("AddComponent: the GameObject " + m_name + " was destroyed");
				return null;
			}
			Component c = CreateComponent(componentType);
			if ((object)c != null && m_inScene)
			{
				EngineHost.Register(c);
				if (activeInHierarchy && c is MonoBehaviour)
				{
					EngineHost.ActivateBehaviour((MonoBehaviour)c);
				}
			}
			return c;
		}

		public Component AddComponent(string className)
		{
			Type t = EngineHost.FindComponentType(className);
			if (t == null)
			{
				Debug.LogError("AddComponent: there is no component class named '" + className + "'");
				return null;
			}
			return AddComponent(t);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Makes and attaches the component without any callback.
		internal Component CreateComponent(Type componentType)
		{
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(componentType, true);
			}
			catch (Exception e)
			{
				EngineHost.LogException(e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e);
				return null;
			}
			c.m_gameObject = this;
			m_components.Add(c);
			return c;
		}
		#endregion

		#region Getting components
		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
			{
				for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				{
					if (t.Name == type)
					{
						return c;
					}
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(m_transform, includeInactive, c => c is T, list);
			T[] result = new T[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				result[i] = (T)(object)list[i];
			}
			return result;
		}

		static void CollectInChildren(Transform t, bool includeInactive, Predicate<Component> match, List<Component> into)
		{
			GameObject go = t.m_gameObject;
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.m_components)
			{
				if (match(c))
				{
					into.Add(c);
				}
			}
			foreach (Transform child in t.m_children)
			{
				CollectInChildren(child, includeInactive, match, into);
			}
		}
		#endregion

		#region Messages
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!EngineHost.SendMessageTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
		#endregion

		#region Finding
		public static GameObject Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			if (name.IndexOf('/') >= 0)
			{
				string path = name.TrimStart('/');
				int cut = path.IndexOf('/');
				string first = cut < 0 ? path : path.Substring(0, cut);
				string rest = cut < 0 ? "" : path.Substring(cut + 1);
				foreach (GameObject go in EngineHost.s_objects)
				{
					if ((object)go.m_transform.m_parent == null && go.m_name == first && go.activeInHierarchy)
					{
						Transform t = rest.Length == 0 ? go.m_transform : go.m_transform.Find(rest);
						if ((object)t != null && t.m_gameObject.activeInHierarchy)
						{
							return t.m_gameObject;
						}
					}
				}
				return null;
			}
			foreach (GameObject go in EngineHost.s_objects)
			{
				if (go.m_name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag simply matches nothing, so this gives null and
			// FindGameObjectsWithTag an empty array; Unity throws for a tag that is not defined.
			foreach (GameObject go in EngineHost.s_objects)
			{
				if (go.m_tag == tag && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in EngineHost.s_objects)
			{
				if (go.m_tag == tag && go.activeInHierarchy)
				{
					list.Add(go);
				}
			}
			return list.ToArray();
		}
		#endregion
	}
}
