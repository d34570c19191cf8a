using UnityEngine;

/// <summary>
/// Remembers where a movable scene object started, so it can be put back there.
/// </summary>
public class TransformResetter : MonoBehaviour
{
	private Vector3 m_position;
	private Quaternion m_rotation;

	void Awake()
	{
		m_position = transform.position;
		m_rotation = transform.rotation;
	}

	public void ResetTransform()
	{
		transform.position = m_position;
		transform.rotation = m_rotation;
		if (rigidbody)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}
}
