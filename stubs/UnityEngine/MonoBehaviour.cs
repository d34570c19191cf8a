// Stand-in of the Unity engine for running the game's scripts outside Unity: MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of the game's scripts: life-cycle callbacks, Invoke and coroutines.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;
		internal bool m_enableCalled;
		internal bool m_destroyCalled;

		#region Invoke
		public void Invoke(string methodName, float time)
		{
			EngineHost.AddInvoke(this, methodName, time, 0f, false);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.AddInvoke(this, methodName, time, repeatRate, true);
		}

		public void CancelInvoke(string methodName)
		{
			EngineHost.CancelInvoke(this, methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return EngineHost.IsInvoking(this, methodName);
		}
		#endregion

		#region Coroutines
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineHost.StartCoroutine(this, routine);
		}
		#endregion

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>
	/// Base of the things a coroutine can yield to wait.
	/// </summary>
	public class YieldInstruction
	{
	}

	/// <summary>
	/// A running coroutine; yielding it waits until it ends.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal List<IEnumerator> m_stack = new List<IEnumerator>();
		internal object m_wait;
		internal int m_resumeFrame;
		internal bool m_done;

		internal Coroutine()
		{
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
