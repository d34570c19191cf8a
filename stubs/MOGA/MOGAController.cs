// Stand-in for the MOGA game-pad device and its Android controller library: the device's state is
// set by the host or a test through public statics, so the game's pad code runs on this machine.
using System.Collections.Generic;
using UnityEngine;

public class MOGAController
{
	// getState arguments
	private const int STATE_CONNECTION = 1;
	private const int STATE_IS_PRO = 4;

	/// <summary>Host/test side: whether a pad is connected, and whether it is a MOGA Pro.</summary>
	public static bool Connected;
	public static bool IsPro;

	/// <summary>Observable: init, onResume, onPause and exit were called (Resumed and Paused tell the latest of the two).</summary>
	public static bool Initialized;
	public static bool Resumed;
	public static bool Paused;
	public static bool Exited;

	private static Dictionary<int, bool> s_keys = new Dictionary<int, bool>();
	private static Dictionary<int, float> s_axes = new Dictionary<int, float>();

	private AndroidJavaObject m_context;

	public MOGAController(AndroidJavaObject context)
	{
		m_context = context;
	}

	/// <summary>The controller library's context for the activity.</summary>
	public static AndroidJavaObject getInstance(AndroidJavaObject activity)
	{
		return new AndroidJavaObject();
	}

	/// <summary>Host/test side: presses or releases a key (Android key code, e.g. 96 = A, 19..22 = D-pad).</summary>
	public static void SetKey(int code, bool pressed)
	{
		s_keys[code] = pressed;
	}

	/// <summary>Host/test side: sets an axis (0 = X, 1 = Y, 11 = Z, 14, 17 = left trigger, 18 = right trigger).</summary>
	public static void SetAxis(int code, float value)
	{
		s_axes[code] = value;
	}

	/// <summary>Host side: no pad, no key pressed, all axes 0, no call recorded.</summary>
	public static void Reset()
	{
		Connected = false;
		IsPro = false;
		Initialized = false;
		Resumed = false;
		Paused = false;
		Exited = false;
		s_keys.Clear();
		s_axes.Clear();
	}

	public void init()
	{
		Initialized = true;
	}

	public void onResume()
	{
		Resumed = true;
		Paused = false;
	}

	public void onPause()
	{
		Paused = true;
		Resumed = false;
	}

	public void exit()
	{
		Exited = true;
	}

	/// <summary>1 = connection, 4 = is-Pro: 1 means yes, 0 no. Other states read 0.</summary>
	public int getState(int state)
	{
		if (state == STATE_CONNECTION)
		{
			return Connected ? 1 : 0;
		}
		if (state == STATE_IS_PRO)
		{
			return IsPro ? 1 : 0;
		}
		return 0;
	}

	/// <summary>A key: 0 pressed, 1 released (keys never set read released).</summary>
	public int getKeyCode(int code)
	{
		bool pressed;
		if (s_keys.TryGetValue(code, out pressed) && pressed)
		{
			return 0;
		}
		return 1;
	}

	/// <summary>An axis value (0 when never set).</summary>
	public float getAxisValue(int code)
	{
		float value;
		if (s_axes.TryGetValue(code, out value))
		{
			return value;
		}
		return 0f;
	}
}
