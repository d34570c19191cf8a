using UnityEngine;

/// <summary>
/// The player's controls, polled once a frame: the game pad through PowerVInput when one is
/// connected, otherwise the arrow keys (PowerVInput.PollTest).
/// </summary>
public class RRInput : MonoBehaviour
{
	private static bool s_padConnected = false;

	void Awake()
	{
		new GameObject("PowerVInput").AddComponent<PowerVInput>();
	}

	void Update()
	{
		PowerVInput.PollPowerAInput();
		s_padConnected = PowerVInput.CONNECTED;
		if (!s_padConnected)
		{
			PowerVInput.PollTest();
		}
	}

	public static bool AnyActiveController()
	{
		return s_padConnected;
	}

	private static bool IsPressed(PowerVKeyCode key)
	{
		return PowerVInput.GetKeyDown(key) || PowerVInput.GetKey(key);
	}

	/// <summary>
	/// -1 full left to 1 full right.
	/// </summary>
	public static float GetSteering()
	{
		float steer = 0f;
		if (IsPressed(PowerVKeyCode.KEYCODE_DPAD_LEFT))
			steer -= 1f;
		if (IsPressed(PowerVKeyCode.KEYCODE_DPAD_RIGHT))
			steer += 1f;
		if (s_padConnected && Mathf.Abs(PowerVInput.AXIS_X) > Mathf.Abs(steer))
			steer = Mathf.Clamp(PowerVInput.AXIS_X, -1f, 1f);
		return steer;
	}

	/// <summary>
	/// 1 full throttle, -1 brake. The pad's buttons count only while the pad is connected, because
	/// PowerVInput keeps their last state after it drops.
	/// </summary>
	public static float GetThrottle()
	{
		if (IsPressed(PowerVKeyCode.KEYCODE_DPAD_UP) || (s_padConnected && IsPressed(PowerVKeyCode.KEYCODE_BUTTON_A)))
			return 1f;
		if (IsPressed(PowerVKeyCode.KEYCODE_DPAD_DOWN) || (s_padConnected && IsPressed(PowerVKeyCode.KEYCODE_BUTTON_B)))
			return -1f;
		return 0f;
	}
}
