using UnityEngine;

/// <summary>
/// Builds the race's cars from the car body prefabs (Prefabs/Cars/&lt;car type&gt;) and gives each
/// its driver: the player, the recorded AI or the remote opponent.
/// </summary>
public class CAR_SPECS
{
	private static eCarType[] c_arUnlockOrder = new eCarType[] { eCarType.car_mizuchi_srz };

	public static eCarType GetCarUnlockOrder(int index)
	{
		return c_arUnlockOrder[Mathf.Clamp(index, 0, c_arUnlockOrder.Length - 1)];
	}

	private static GameObject CreateCarBody(eCarType type)
	{
		GameObject car = Object.Instantiate(Resources.Load("Prefabs/Cars/" + type)) as GameObject;
		car.name = type.ToString();
		return car;
	}

	/// <summary>
	/// Only the player's car is tagged "player", and only its camera node "cameraNode", so the
	/// cameras find it among the cars.
	/// </summary>
	public static GameObject CreatePlayerCarPrefab()
	{
		GameObject car = CreateCarBody(CONST.CAR_TYPE);
		car.tag = "player";
		car.transform.FindChild("cameraNode").gameObject.tag = "cameraNode";
		car.AddComponent<carController>();
		return car;
	}

	public static GameObject CreateAICarPrefab()
	{
		GameObject car = CreateCarBody(CONST.AICAR_TYPE);
		car.AddComponent<AICar>();
		return car;
	}

	public static GameObject CreateRemoteCarPrefab(eCarType type, CarCostume costume, int colorIndex)
	{
		GameObject car = CreateCarBody(type);
		carRemote remote = car.AddComponent<carRemote>();
		remote.costume = costume;
		remote.colorIndex = colorIndex;
		return car;
	}
}
