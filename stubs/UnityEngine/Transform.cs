// Stand-in of the Unity engine for running the game's scripts outside Unity: Transform (the hierarchy, position and rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Position, rotation and scale of a GameObject, and its place in the hierarchy.
	/// World values are the parent's world rotation and position applied to the local ones;
	/// the scale is only stored.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_localPosition = Vector3.zero;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		internal Transform()
		{
		}

		#region Local and world values
		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 position
		{
			get
			{
				if ((object)m_parent == null)
				{
					return m_localPosition;
				}
				return m_parent.position + m_parent.rotation * m_localPosition;
			}
			set
			{
				if ((object)m_parent == null)
				{
					m_localPosition = value;
				}
				else
				{
					m_localPosition = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
				}
			}
		}

		public Quaternion rotation
		{
			get
			{
				if ((object)m_parent == null)
				{
					return m_localRotation;
				}
				return m_parent.rotation * m_localRotation;
			}
			set
			{
				if ((object)m_parent == null)
				{
					m_localRotation = value;
				}
				else
				{
					m_localRotation = Quaternion.Inverse(m_parent.rotation) * value;
				}
			}
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}
		#endregion

		#region Hierarchy
		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (!Object.IsAlive(parent))
			{
				parent = null;
			}
			if (ReferenceEquals(parent, m_parent))
			{
				return;
			}
			if ((object)parent != null && parent.IsChildOf(this))
			{
				Debug.LogError("SetParent: " + name + " cannot become a child of itself or of its own child");
				return;
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			EngineHost.ChangeActive(m_gameObject, () =>
			{
				if ((object)m_parent != null)
				{
					m_parent.m_children.Remove(this);
				}
				m_parent = parent;
				if ((object)parent != null)
				{
					parent.m_children.Add(this);
				}
				if (worldPositionStays)
				{
					position = pos;
					rotation = rot;
				}
			});
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.m_parent != null)
				{
					t = t.m_parent;
				}
				return t;
			}
		}

		public Transform Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform next = null;
				foreach (Transform child in current.m_children)
				{
					if (child.m_gameObject.m_name == part)
					{
						next = child;
						break;
					}
				}
				if ((object)next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; (object)t != null; t = t.m_parent)
			{
				if (ReferenceEquals(t, parent))
				{
					return true;
				}
			}
			return false;
		}

		public IEnumerator GetEnumerator()
		{
			// Enumeration runs over a copy of the child list, so reparenting or destroying
			// children inside a foreach neither skips nor repeats any. Unity's enumerator instead
			// reads the live children by index.
			return m_children.ToArray().GetEnumerator();
		}
		#endregion

		#region Moving
		/// <summary>
		/// Old form: turns about a world axis through the transform's own position.
		/// </summary>
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f)
			{
				rotation = Quaternion.LookRotation(dir, worldUp);
			}
		}
		#endregion
	}
}
