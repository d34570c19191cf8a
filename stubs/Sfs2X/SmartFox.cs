// Stand-in for the SmartFox 2X client API (the client object), so the game's multiplayer code runs on this machine.
// It talks to the in-process relay in SmartFoxRelay.cs instead of a network server.
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using UnityEngine;

namespace Sfs2X
{
	/// <summary>
	/// The client. Answers of the relay wait in a queue until ProcessEvents dispatches them, in order; nothing is
	/// dispatched inside Connect or Send. The client's own view (IsConnected, MySelf, LastJoinedRoom) changes when
	/// the answer that brings it is dispatched, as with a real connection.
	/// </summary>
	public class SmartFox
	{
		private class QueuedEvent
		{
			public BaseEvent Event;
			public Action Before;
		}

		private Dictionary<string, List<EventListenerDelegate>> m_listeners = new Dictionary<string, List<EventListenerDelegate>>();
		private List<QueuedEvent> m_queue = new List<QueuedEvent>();
		private bool m_connected;
		private SFSUser m_mySelf;
		private Room m_lastJoinedRoom;
		private string m_host;
		private int m_port;

		// Set while the relay holds this client (from a successful Connect until it is dropped).
		internal bool Linked;

		public SmartFox()
		{
		}

		public bool IsConnected
		{
			get { return m_connected; }
		}

		public SFSUser MySelf
		{
			get { return m_mySelf; }
		}

		public Room LastJoinedRoom
		{
			get { return m_lastJoinedRoom; }
		}

		/// <summary>
		/// Queues CONNECTION: success for a loopback host (the relay runs in this process), a failure with
		/// errorMessage for any other.
		/// </summary>
		public void Connect(string host, int port)
		{
			if (Linked)
			{
				UnityEngine.Debug.LogWarning("SmartFox: already connected");
				return;
			}
			m_host = host;
			m_port = port;
			Hashtable args = new Hashtable();
			if (SmartFoxRelay.IsLoopback(host))
			{
				SmartFoxRelay.Attach(this);
				args["success"] = true;
				Enqueue(SFSEvent.CONNECTION, args, delegate { m_connected = true; });
			}
			else
			{
				args["success"] = false;
				args["errorMessage"] = "Connection failed: " + host + ":" + port + " is not reachable (the server relay runs on this machine only: use 127.0.0.1, localhost or ::1)";
				Enqueue(SFSEvent.CONNECTION, args, null);
			}
		}

		/// <summary>The server drops this client: queues CONNECTION_LOST with reason "unknown".</summary>
		public void KillConnection()
		{
			if (!Linked)
			{
				return;
			}
			SmartFoxRelay.Detach(this);
			Hashtable args = new Hashtable();
			args["reason"] = "unknown";
			Enqueue(SFSEvent.CONNECTION_LOST, args, delegate { m_connected = false; });
		}

		public void AddEventListener(string eventType, EventListenerDelegate listener)
		{
			if (eventType == null || listener == null)
			{
				return;
			}
			List<EventListenerDelegate> list;
			if (!m_listeners.TryGetValue(eventType, out list))
			{
				list = new List<EventListenerDelegate>();
				m_listeners[eventType] = list;
			}
			if (!list.Contains(listener))
			{
				list.Add(listener);
			}
		}

		public void RemoveAllEventListeners()
		{
			m_listeners.Clear();
		}

		/// <summary>Hands the request to the relay, which queues its answers.</summary>
		public void Send(IRequest request)
		{
			if (request == null)
			{
				return;
			}
			if (!Linked)
			{
				UnityEngine.Debug.LogWarning("SmartFox: not connected, request not sent: " + request.GetType().Name);
				return;
			}
			SmartFoxRelay.Handle(this, request);
		}

		/// <summary>
		/// Dispatches the events queued so far, in order. Events queued while dispatching wait for the next call.
		/// A listener that throws is logged and the others still run.
		/// </summary>
		public void ProcessEvents()
		{
			if (m_queue.Count == 0)
			{
				return;
			}
			List<QueuedEvent> batch = m_queue;
			m_queue = new List<QueuedEvent>();
			foreach (QueuedEvent queued in batch)
			{
				if (queued.Before != null)
				{
					queued.Before();
				}
				Dispatch(queued.Event);
			}
		}

		internal void Enqueue(string type, Hashtable args, Action before)
		{
			QueuedEvent queued = new QueuedEvent();
			queued.Event = new SFSEvent(type, args);
			queued.Before = before;
			m_queue.Add(queued);
		}

		internal void SetMySelf(SFSUser user)
		{
			m_mySelf = user;
		}

		internal void SetLastJoinedRoom(Room room)
		{
			m_lastJoinedRoom = room;
		}

		// The relay was reset: this client is no longer held and its pending answers are gone.
		internal void Drop()
		{
			Linked = false;
			m_connected = false;
			m_queue.Clear();
		}

		private void Dispatch(BaseEvent evt)
		{
			List<EventListenerDelegate> list;
			if (!m_listeners.TryGetValue(evt.Type, out list) || list.Count == 0)
			{
				return;
			}
			EventListenerDelegate[] listeners = list.ToArray();
			foreach (EventListenerDelegate listener in listeners)
			{
				try
				{
					listener(evt);
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogError("SmartFox: listener of " + evt.Type + " failed: " + e.Message);
				}
			}
		}
	}
}
