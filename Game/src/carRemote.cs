using UnityEngine;

/// <summary>
/// The multiplayer opponent's car, moved to each snapshot received from the network. It records
/// itself for the replay while the race runs, like the other cars.
/// </summary>
public class carRemote : carBase
{
	public CarCostume costume;
	public int colorIndex;

	/// <summary>
	/// A snapshot sent as game data (user variables).
	/// </summary>
	public void ReceiveMessage(string payload)
	{
		ApplySnapshot(snapShot.FromJSON(MiniJsonExtensions.hashtableFromJson(payload)));
	}

	/// <summary>
	/// A snapshot relayed by the server's extension, stamped with the server's time.
	/// </summary>
	public void ReceiveNetworkTransform(string payload, double timeStamp)
	{
		ReceiveMessage(payload);
	}

	void OnGameStart(DMEvent evt)
	{
		recRef.startRecording();
	}

	void OnGameEnd(DMEvent evt)
	{
		recRef.stopRecording();
	}
}
