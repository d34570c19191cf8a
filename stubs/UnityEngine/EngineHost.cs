// Stand-in of the Unity engine for running the game's scripts outside Unity: the host's controls and the frame loop (life cycle, Invoke, coroutines, messages, Instantiate, Destroy, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's handle on the engine. Reset empties it, RegisterScene names the builders that
	/// Application.LoadLevel runs, Step runs one frame:
	/// time and input, Start, FixedUpdate and Update, due invokes, coroutines, LateUpdate, then the
	/// pending destroys and the pending level load.
	/// </summary>
	public static class EngineHost
	{
		#region Host side
		/// <summary>Every logged line ("Warning: " and "Error: " prefixed for those).</summary>
		public static List<string> Log = new List<string>();
		/// <summary>Also write each logged line to the console.</summary>
		public static bool Echo = true;
		/// <summary>Where Resources.Load looks.</summary>
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>
		/// An empty engine: no objects (dropped without callbacks), no scenes, time 0, default
		/// device, fresh persistent data folder (so PlayerPrefs start empty), Random seed 0.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components)
				{
					c.m_destroyed = true;
				}
			}
			s_objects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_scenes.Clear();
			s_sceneNames.Clear();
			s_pendingLevel = null;
			s_assetDepth = 0;
			Log.Clear();
			Gizmos.Rays.Clear();
			Gizmos.color = Color.white;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			SystemInfo.Reset();
			Shader.Reset();
			AudioListener.volume = 1f;
			AudioListener.pause = false;
			// Platform is set to Android on each reset, whereas Unity reports the platform the
			// player actually runs on.
			Application.platform = RuntimePlatform.Android;
			Application.loadedLevelName = "";
			Application.loadedLevel = 0;
			Application.isLoadingLevel = false;
			// Each reset gets a new temporary folder with a random name, so saved files do not
			// carry over from one reset to the next; Unity keeps one fixed persistent data path
			// per application.
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "engine-standin-" + Guid.NewGuid().ToString("N"));
			PlayerPrefs.Drop();
			// Random starts from seed 0 after each reset, so runs repeat exactly; Unity seeds its
			// generator differently at each launch.
			Random.seed = 0;
		}

		/// <summary>The builder that Application.LoadLevel(name) runs after clearing the scene.</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (!s_scenes.ContainsKey(name))
			{
				s_sceneNames.Add(name);
			}
			s_scenes[name] = build;
		}

		/// <summary>Runs one frame of dt unscaled seconds.</summary>
		public static void Step(float dt)
		{
			// 1. time and input
			Time.Advance(dt);
			Input.NextFrame();

			// 2. Start
			for (int i = 0; i < s_behaviours.Count; i++)
			{
				MonoBehaviour b = s_behaviours[i];
				if (!b.m_started && !b.m_destroyed && b.m_awoken && b.m_enabled && b.m_gameObject.activeInHierarchy)
				{
					b.m_started = true;
					IEnumerator routine = Call(b, "Start") as IEnumerator;
					if (routine != null)
					{
						StartCoroutine(b, routine);
					}
				}
			}

			// 3. FixedUpdate, Update
			Time.fixedDeltaTime = Time.deltaTime;
			MonoBehaviour[] snapshot = s_behaviours.ToArray();
			foreach (MonoBehaviour b in snapshot)
			{
				if (IsRunning(b))
				{
					// FixedUpdate runs exactly once per Step, with fixedDeltaTime set to that
					// frame's deltaTime; Unity runs it zero or more times per frame on its own
					// fixed timestep.
					Call(b, "FixedUpdate");
				}
			}
			foreach (MonoBehaviour b in snapshot)
			{
				if (IsRunning(b))
				{
					Call(b, "Update");
				}
			}

			// 4. Invoke, 5. coroutines
			RunInvokes();
			RunCoroutines();

			// 6. LateUpdate
			foreach (MonoBehaviour b in s_behaviours.ToArray())
			{
				if (IsRunning(b))
				{
					Call(b, "LateUpdate");
				}
			}

			// 7. destroys, level load
			RunDestroys();
			if (s_pendingLevel != null)
			{
				LoadPendingLevel();
			}
			s_behaviours.RemoveAll(b => b.m_destroyed);
		}

		/// <summary>Sends OnApplicationFocus(focus) to every live behaviour.</summary>
		public static void SetFocus(bool focus)
		{
			SendToAll("OnApplicationFocus", focus);
		}

		/// <summary>Sends OnApplicationPause(pause) to every live behaviour.</summary>
		public static void SetPause(bool pause)
		{
			SendToAll("OnApplicationPause", pause);
		}

		/// <summary>Calls OnDrawGizmos on every live, enabled behaviour of an active object.</summary>
		public static void DrawGizmos()
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
			{
				if (!b.m_destroyed && b.m_enabled && b.m_gameObject.activeInHierarchy)
				{
					Call(b, "OnDrawGizmos");
				}
			}
		}
		#endregion

		#region State
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		// Above zero while assets (or Instantiate copies not yet placed) are being built.
		internal static int s_assetDepth;

		static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static List<PendingDestroy> s_destroys = new List<PendingDestroy>();
		static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static List<string> s_sceneNames = new List<string>();
		static string s_pendingLevel;
		static Dictionary<(Type, string), MethodSet> s_methods = new Dictionary<(Type, string), MethodSet>();
		static Dictionary<string, Type> s_componentTypes = new Dictionary<string, Type>();

		// Due times are compared with this much slack, so float sums of frame times still reach them.
		const double TIME_SLACK = 1e-6;

		class InvokeEntry
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
			public bool repeating;
			public bool cancelled;
		}

		class PendingDestroy
		{
			public Object target;
			public double due;
		}

		static bool IsRunning(MonoBehaviour b)
		{
			return !b.m_destroyed && b.m_started && b.m_enabled && b.m_gameObject.activeInHierarchy;
		}

		internal static void Write(string line)
		{
			Log.Add(line);
			if (Echo)
			{
				Console.WriteLine(line);
			}
		}

		internal static void LogException(Exception e)
		{
			string head = "";
			if (e.StackTrace != null)
			{
				foreach (string line in e.StackTrace.Split('\n'))
				{
					if (line.Trim().Length > 0)
					{
						head = "\n  " + line.Trim();
						// Only the first non-blank stack frame goes into the logged line; Unity's
						// exception log carries the whole stack trace.
						break;
					}
				}
			}
			Debug.LogError(e.GetType().Name + ": " + e.Message + head);
		}
		#endregion

		#region Scene membership and activation
		internal static void AddToScene(GameObject go)
		{
			go.m_inScene = true;
			s_objects.Add(go);
		}

		internal static void Register(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if ((object)b != null)
			{
				s_behaviours.Add(b);
			}
		}

		internal static void CollectTree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.m_transform.m_children)
			{
				CollectTree(child.m_gameObject, into);
			}
		}

		// Puts a built tree (an Instantiate copy) into the scene, then wakes its active objects.
		static void PlaceTree(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			CollectTree(root, all);
			foreach (GameObject go in all)
			{
				AddToScene(go);
				foreach (Component c in go.m_components)
				{
					Register(c);
				}
			}
			foreach (GameObject go in all)
			{
				if (!go.m_destroyed && go.activeInHierarchy)
				{
					Activate(go);
				}
			}
		}

		/// <summary>
		/// Runs a change of active flags or parents on a subtree, then calls Awake/OnEnable on the
		/// objects that became active and OnDisable on those that became inactive.
		/// </summary>
		internal static void ChangeActive(GameObject root, Action change)
		{
			List<GameObject> all = new List<GameObject>();
			CollectTree(root, all);
			bool[] before = new bool[all.Count];
			for (int i = 0; i < all.Count; i++)
			{
				before[i] = all[i].activeInHierarchy;
			}
			change();
			for (int i = 0; i < all.Count; i++)
			{
				if (before[i] && !all[i].activeInHierarchy)
				{
					Deactivate(all[i]);
				}
			}
			for (int i = 0; i < all.Count; i++)
			{
				if (!before[i] && all[i].activeInHierarchy)
				{
					Activate(all[i]);
				}
			}
		}

		static void Activate(GameObject go)
		{
			if (!go.m_inScene || go.m_destroyed)
			{
				return;
			}
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null)
				{
					ActivateBehaviour(b);
				}
			}
		}

		static void Deactivate(GameObject go)
		{
			if (!go.m_inScene || go.m_destroyed)
			{
				return;
			}
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null && b.m_enableCalled && !b.m_destroyed)
				{
					b.m_enableCalled = false;
					Call(b, "OnDisable");
				}
			}
		}

		/// <summary>Awake (once) then OnEnable, for a behaviour on an active scene object.</summary>
		internal static void ActivateBehaviour(MonoBehaviour b)
		{
			GameObject go = b.m_gameObject;
			if (b.m_destroyed || !go.m_inScene || !go.activeInHierarchy)
			{
				return;
			}
			if (!b.m_awoken)
			{
				b.m_awoken = true;
				Call(b, "Awake");
			}
			if (b.m_enabled && !b.m_enableCalled && !b.m_destroyed && go.activeInHierarchy)
			{
				b.m_enableCalled = true;
				Call(b, "OnEnable");
			}
		}

		internal static void SetEnabled(Behaviour behaviour, bool value)
		{
			if (behaviour.m_enabled == value)
			{
				return;
			}
			behaviour.m_enabled = value;
			MonoBehaviour b = behaviour as MonoBehaviour;
			GameObject go = behaviour.m_gameObject;
			if ((object)b == null || (object)go == null || b.m_destroyed || !go.m_inScene || !go.activeInHierarchy)
			{
				return;
			}
			if (value)
			{
				ActivateBehaviour(b);
			}
			else if (b.m_enableCalled)
			{
				b.m_enableCalled = false;
				Call(b, "OnDisable");
			}
		}
		#endregion

		#region Calling the game's methods
		// The methods of one name on one class, with their parameter counts.
		class MethodSet
		{
			public MethodInfo[] methods;
			public int[] counts;
			public MethodInfo plain;
		}

		// Methods of that name with at most one parameter, from the most derived class up to (not
		// including) the engine's MonoBehaviour; any visibility.
		static MethodSet Methods(Type type, string name)
		{
			MethodSet set;
			if (!s_methods.TryGetValue((type, name), out set))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1)
						{
							list.Add(m);
						}
					}
				}
				set = new MethodSet();
				set.methods = list.ToArray();
				set.counts = new int[list.Count];
				for (int i = 0; i < list.Count; i++)
				{
					set.counts[i] = list[i].GetParameters().Length;
					if (set.counts[i] == 0 && set.plain == null)
					{
						set.plain = list[i];
					}
				}
				s_methods[(type, name)] = set;
			}
			return set;
		}

		static object InvokeMethod(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				LogException(e);
			}
			return null;
		}

		/// <summary>Calls the parameterless method of that name, if the behaviour has one.</summary>
		internal static object Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Methods(b.GetType(), name).plain;
			return m == null ? null : InvokeMethod(b, m, null);
		}

		static bool Fits(Type parameter, object value, out object converted)
		{
			converted = value;
			if (value == null)
			{
				converted = parameter.IsValueType ? Activator.CreateInstance(parameter) : null;
				return !parameter.IsValueType || Nullable.GetUnderlyingType(parameter) != null;
			}
			if (parameter.IsInstanceOfType(value))
			{
				return true;
			}
			try
			{
				if (parameter.IsEnum)
				{
					converted = Enum.ToObject(parameter, value);
					return true;
				}
				if (parameter.IsPrimitive && value is IConvertible)
				{
					converted = Convert.ChangeType(value, parameter);
					return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Calls the named method on one behaviour, passing value if the method takes a parameter.
		/// An IEnumerator result is started as a coroutine. Returns whether the method exists.
		/// </summary>
		internal static bool SendTo(MonoBehaviour b, string name, object value)
		{
			MethodSet set = Methods(b.GetType(), name);
			MethodInfo[] methods = set.methods;
			if (methods.Length == 0)
			{
				return false;
			}
			MethodInfo chosen = null;
			object[] args = null;
			object converted;
			if (value != null)
			{
				for (int i = 0; i < methods.Length; i++)
				{
					if (set.counts[i] == 1 && Fits(methods[i].GetParameters()[0].ParameterType, value, out converted))
					{
						chosen = methods[i];
						args = new object[] { converted };
						break;
					}
				}
			}
			if (chosen == null)
			{
				chosen = set.plain;
			}
			if (chosen == null)
			{
				chosen = methods[0];
				Type p = chosen.GetParameters()[0].ParameterType;
				if (value != null)
				{
					Debug.LogError("SendMessage " + name + ": " + b.GetType().Name + "." + name + " takes a " + p.Name + ", not a " + value.GetType().Name);
					return true;
				}
				args = new object[] { p.IsValueType ? Activator.CreateInstance(p) : null };
			}
			IEnumerator routine = InvokeMethod(b, chosen, args) as IEnumerator;
			if (routine != null && !b.m_destroyed)
			{
				StartCoroutine(b, routine);
			}
			return true;
		}

		internal static bool SendMessageTo(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null && !b.m_destroyed && SendTo(b, name, value))
				{
					received = true;
				}
			}
			return received;
		}

		static void SendToAll(string name, object value)
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
			{
				if (!b.m_destroyed)
				{
					SendTo(b, name, value);
				}
			}
		}

		/// <summary>A component class by its simple name; engine classes first.</summary>
		internal static Type FindComponentType(string name)
		{
			Type found;
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			if (s_componentTypes.TryGetValue(name, out found))
			{
				return found;
			}
			found = typeof(Component).Assembly.GetType("UnityEngine." + name);
			if (found == null || !typeof(Component).IsAssignableFrom(found))
			{
				found = null;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try
					{
						types = a.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						types = e.Types;
					}
					foreach (Type t in types)
					{
						if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
						{
							found = t;
							break;
						}
					}
					if (found != null)
					{
						break;
					}
				}
			}
			if (found != null)
			{
				s_componentTypes[name] = found;
			}
			return found;
		}
		#endregion

		#region Invoke
		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat, bool repeating)
		{
			InvokeEntry e = new InvokeEntry();
			e.target = target;
			e.method = method;
			e.due = Time.s_time + time;
			e.repeat = repeat;
			e.repeating = repeating;
			s_invokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			foreach (InvokeEntry e in s_invokes)
			{
				if (ReferenceEquals(e.target, target) && (method == null || e.method == method))
				{
					e.cancelled = true;
				}
			}
			s_invokes.RemoveAll(e => e.cancelled);
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			foreach (InvokeEntry e in s_invokes)
			{
				if (!e.cancelled && ReferenceEquals(e.target, target) && (method == null || e.method == method))
				{
					return true;
				}
			}
			return false;
		}

		static void RunInvokes()
		{
			double now = Time.s_time + TIME_SLACK;
			List<InvokeEntry> due = s_invokes.FindAll(e => !e.cancelled && e.due <= now);
			// Earliest first; equal times keep the order they were asked in.
			due = SortStable(due);
			foreach (InvokeEntry e in due)
			{
				int guard = 0;
				while (!e.cancelled && e.due <= now && guard++ < 1000)
				{
					if (e.target.m_destroyed)
					{
						e.cancelled = true;
						break;
					}
					if (!e.repeating)
					{
						e.cancelled = true;
					}
					else
					{
						e.due = e.repeat > 0f ? e.due + e.repeat : Time.s_time + 1e-3;
					}
					MethodInfo m = Methods(e.target.GetType(), e.method).plain;
					if (m == null)
					{
						Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
						e.cancelled = true;
						break;
					}
					InvokeMethod(e.target, m, null);
				}
			}
			s_invokes.RemoveAll(e => e.cancelled);
		}

		static List<InvokeEntry> SortStable(List<InvokeEntry> list)
		{
			List<KeyValuePair<int, InvokeEntry>> indexed = new List<KeyValuePair<int, InvokeEntry>>();
			for (int i = 0; i < list.Count; i++)
			{
				indexed.Add(new KeyValuePair<int, InvokeEntry>(i, list[i]));
			}
			indexed.Sort((a, b) => a.Value.due != b.Value.due ? a.Value.due.CompareTo(b.Value.due) : a.Key.CompareTo(b.Key));
			List<InvokeEntry> sorted = new List<InvokeEntry>();
			foreach (KeyValuePair<int, InvokeEntry> p in indexed)
			{
				sorted.Add(p.Value);
			}
			return sorted;
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_owner = owner;
			c.m_stack.Add(routine);
			s_coroutines.Add(c);
			Advance(c);
			return c;
		}

		static bool OwnerGone(Coroutine c)
		{
			return c.m_owner.m_destroyed || (object)c.m_owner.m_gameObject == null || c.m_owner.m_gameObject.m_destroyed;
		}

		// Runs the coroutine until its next wait (or its end).
		static void Advance(Coroutine c)
		{
			while (!c.m_done)
			{
				if (OwnerGone(c))
				{
					c.m_done = true;
					break;
				}
				IEnumerator top = c.m_stack[c.m_stack.Count - 1];
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					LogException(e);
					c.m_done = true;
					break;
				}
				if (c.m_done)
				{
					break;
				}
				if (!more)
				{
					c.m_stack.RemoveAt(c.m_stack.Count - 1);
					if (c.m_stack.Count == 0)
					{
						c.m_done = true;
					}
					continue;
				}
				object yielded = top.Current;
				IEnumerator nested = yielded as IEnumerator;
				if (nested != null)
				{
					c.m_stack.Add(nested);
					continue;
				}
				c.m_wait = yielded;
				c.m_resumeFrame = Time.frameCount + 1;
				break;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (Time.frameCount < c.m_resumeFrame)
			{
				return false;
			}
			if (c.m_wait is WWW)
			{
				return ((WWW)c.m_wait).isDone;
			}
			if (c.m_wait is Coroutine)
			{
				return ((Coroutine)c.m_wait).m_done;
			}
			// Any other yielded value, null or a wait instruction alike, resumes the coroutine on
			// the next frame; Unity instead waits out instructions such as WaitForSeconds or
			// WaitForFixedUpdate.
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done)
				{
					continue;
				}
				if (OwnerGone(c))
				{
					c.m_done = true;
					continue;
				}
				// A coroutine whose object is inactive is only skipped here, and it resumes once
				// the object is active again; Unity stops all of a GameObject's coroutines when
				// that object is deactivated.
				if (c.m_owner.m_gameObject.activeInHierarchy && Ready(c))
				{
					Advance(c);
				}
			}
			s_coroutines.RemoveAll(c => c.m_done);
		}
		#endregion

		#region Destroy
		internal static void Destroy(Object obj, float delay)
		{
			if (!Object.IsAlive(obj))
			{
				return;
			}
			PendingDestroy p = new PendingDestroy();
			p.target = obj;
			p.due = Time.s_time + Math.Max(0f, delay);
			s_destroys.Add(p);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj))
			{
				return;
			}
			if (obj is GameObject)
			{
				DestroyTree((GameObject)obj, true);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the Transform of " + obj.name + " is not allowed; destroy its GameObject instead.");
			}
			else if (obj is Component)
			{
				Component c = (Component)obj;
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null)
				{
					EndBehaviour(b);
				}
				c.m_destroyed = true;
				if ((object)c.m_gameObject != null)
				{
					c.m_gameObject.m_components.Remove(c);
				}
			}
			else
			{
				obj.m_destroyed = true;
			}
		}

		static void EndBehaviour(MonoBehaviour b)
		{
			if (b.m_enableCalled)
			{
				b.m_enableCalled = false;
				Call(b, "OnDisable");
			}
			if (b.m_awoken && !b.m_destroyCalled)
			{
				b.m_destroyCalled = true;
				Call(b, "OnDestroy");
			}
		}

		static void DestroyTree(GameObject go, bool detach)
		{
			if (go.m_destroying || go.m_destroyed)
			{
				return;
			}
			go.m_destroying = true;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null && !b.m_destroyed)
				{
					EndBehaviour(b);
				}
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
			{
				DestroyTree(child.m_gameObject, false);
			}
			Transform parent = go.m_transform.m_parent;
			if (detach && (object)parent != null)
			{
				parent.m_children.Remove(go.m_transform);
			}
			go.m_destroyed = true;
			foreach (Component c in go.m_components)
			{
				c.m_destroyed = true;
			}
			s_objects.Remove(go);
		}

		static void RunDestroys()
		{
			for (int round = 0; round < 100 && s_destroys.Count > 0; round++)
			{
				double now = Time.s_time + TIME_SLACK;
				List<PendingDestroy> due = s_destroys.FindAll(p => p.due <= now);
				if (due.Count == 0)
				{
					break;
				}
				s_destroys.RemoveAll(p => p.due <= now);
				foreach (PendingDestroy p in due)
				{
					DestroyNow(p.target);
				}
			}
			s_destroys.RemoveAll(p => p.target.m_destroyed);
		}
		#endregion

		#region Levels
		internal static void RequestLevel(string name)
		{
			s_pendingLevel = name;
			Application.isLoadingLevel = true;
		}

		static void LoadPendingLevel()
		{
			string name = s_pendingLevel;
			s_pendingLevel = null;
			foreach (GameObject go in s_objects.ToArray())
			{
				if (!go.m_destroyed && (object)go.m_transform.m_parent == null && !go.m_dontDestroyOnLoad)
				{
					DestroyTree(go, true);
				}
			}
			List<MonoBehaviour> kept = s_behaviours.FindAll(b => !b.m_destroyed);
			Application.loadedLevelName = name;
			// loadedLevel counts loads here, starting from the reset value 0, so the first load
			// gives 1 and the second gives 2; Unity sets it to the loaded scene's build index.
			// OnLevelWasLoaded below receives this count.
			Application.loadedLevel++;
			Action build;
			// A name with no registered builder still clears the scene and counts as a load, which
			// leaves the scene empty; Unity logs that the level cannot be loaded and keeps the
			// current scene.
			if (s_scenes.TryGetValue(name, out build) && build != null)
			{
				try
				{
					build();
				}
				catch (Exception e)
				{
					LogException(e);
				}
			}
			Application.isLoadingLevel = s_pendingLevel != null;
			int level = Application.loadedLevel;
			foreach (MonoBehaviour b in kept)
			{
				if (!b.m_destroyed)
				{
					// Only behaviours that were live before the builder ran get OnLevelWasLoaded,
					// which means those that survived the clear; Unity also calls it on the
					// objects of the newly loaded scene.
					SendTo(b, "OnLevelWasLoaded", level);
				}
			}
		}
		#endregion

		#region Finding and copying
		internal static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			bool objects = type.IsAssignableFrom(typeof(GameObject));
			foreach (GameObject go in s_objects)
			{
				if (go.m_destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (objects)
				{
					found.Add(go);
				}
				foreach (Component c in go.m_components)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			// The array has the asked element type, so it can be cast to e.g. CheckPoint[].
			Object[] result = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, found.Count) : new Object[found.Count];
			for (int i = 0; i < found.Count; i++)
			{
				result[i] = found[i];
			}
			return result;
		}

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component)
			{
				source = ((Component)original).m_gameObject;
			}
			if ((object)source == null)
			{
				Object copy = original is Material ? new Material((Material)original) : original.CloneObject();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone;
			s_assetDepth++;
			try
			{
				clone = CopyTree(source, null, map);
			}
			finally
			{
				s_assetDepth--;
			}
			clone.m_name = source.m_name + "(Clone)";
			clone.m_transform.m_localPosition = place ? position : source.m_transform.position;
			clone.m_transform.m_localRotation = place ? rotation : source.m_transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			PlaceTree(clone);
			if (original is Component)
			{
				Object mapped;
				return map.TryGetValue(original, out mapped) ? mapped : null;
			}
			return clone;
		}

		static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.m_name);
			copy.m_tag = source.m_tag;
			copy.m_layer = source.m_layer;
			copy.m_activeSelf = source.m_activeSelf;
			map[source] = copy;
			map[source.m_transform] = copy.m_transform;
			Transform t = copy.m_transform;
			t.m_localPosition = source.m_transform.m_localPosition;
			t.m_localRotation = source.m_transform.m_localRotation;
			t.m_localScale = source.m_transform.m_localScale;
			if ((object)parent != null)
			{
				t.m_parent = parent.m_transform;
				parent.m_transform.m_children.Add(t);
			}
			foreach (Component c in source.m_components)
			{
				if (c is Transform || c.m_destroyed)
				{
					continue;
				}
				Component made = copy.CreateComponent(c.GetType());
				if ((object)made != null)
				{
					map[c] = made;
				}
			}
			foreach (Transform child in source.m_transform.m_children)
			{
				CopyTree(child.m_gameObject, copy, map);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour)
			{
				((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
			}
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every instance field is copied, private and non-serialized ones included;
					// Unity's Instantiate copies only serialized fields and leaves the rest as a
					// newly created component would have them.
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		// References into the copied tree point at the copies; arrays and lists are copied one level.
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
			{
				return null;
			}
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					list.Add(Remap(item, map));
				}
				return list;
			}
			// Any other reference, such as an instance of a plain serializable class or the
			// elements of a list of them, ends up shared by original and clone; Unity gives the
			// clone its own copy of serialized class data.
			return value;
		}
		#endregion
	}
}
