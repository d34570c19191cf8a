using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the track's driving paths: each one the checkpoints of the ring in order.
/// </summary>
public class AIPathController : MonoBehaviour
{
	private static AIPathController instance;
	private ArrayList m_paths = new ArrayList();

	void Awake()
	{
		instance = this;
	}

	public static AIPathController GetInstance()
	{
		return instance;
	}

	public void AddNewAIPath(ArrayList checkPoints)
	{
		m_paths.Add(checkPoints);
	}

	public ArrayList GetPath(int index)
	{
		return m_paths[index] as ArrayList;
	}
}
