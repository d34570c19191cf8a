using UnityEngine;

/// <summary>
/// The multiplayer opponent's car, moved by the snapshots received from the network.
/// </summary>
public class carRemote : carBase
{
	public CarCostume costume;
	public int colorIndex;

	public void ReceiveMessage(string payload)
	{
	}

	public void ReceiveNetworkTransform(string payload, double timeStamp)
	{
	}

	void OnGameStart(DMEvent evt)
	{
	}

	void OnGameEnd(DMEvent evt)
	{
	}
}
