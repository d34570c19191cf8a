/*
 * There are three fixed quality rows: slow Android classes get SLOW, medium ones get MEDIUM, and
 * every other class gets FAST. All getters read the chosen row from s_current, so a call made
 * before InitGlobalQualitySpecs sees FAST.
 */
using UnityEngine;

/// <summary>
/// What the current device class can afford: optional scene groups, the texture folders and the
/// road shading. InitGlobalQualitySpecs picks the row for CONST.DEVICE_CLASS.
/// </summary>
public class QUALITY_SPECS
{
	/// <summary>
	/// Spec is one row of settings, set only through its constructor, whose arguments come in field
	/// order.
	/// </summary>
	private class Spec
	{
		public bool dynamicObjects;
		public bool railingAlpha;
		public bool sun;
		public bool extras;
		public bool lowResTrack;
		public string ground02Shader;
		public Color roadColor;

		public Spec(bool dynamicObjects, bool railingAlpha, bool sun, bool extras, bool lowResTrack, string ground02Shader, Color roadColor)
		{
			this.dynamicObjects = dynamicObjects;
			this.railingAlpha = railingAlpha;
			this.sun = sun;
			this.extras = extras;
			this.lowResTrack = lowResTrack;
			this.ground02Shader = ground02Shader;
			this.roadColor = roadColor;
		}
	}

	// Color.magenta means the road keeps the color of its material.
	private static Spec SLOW = new Spec(false, false, false, false, true, "Mobile/Diffuse", new Color(0.5f, 0.5f, 0.5f));
	/// <summary>
	/// MEDIUM and FAST differ only in the extras flag.
	/// </summary>
	private static Spec MEDIUM = new Spec(true, true, true, false, false, "Custom/Ground02Blend", Color.magenta);
	private static Spec FAST = new Spec(true, true, true, true, false, "Custom/Ground02Blend", Color.magenta);

	private static Spec s_current = FAST;

	public static void InitGlobalQualitySpecs()
	{
		switch (CONST.DEVICE_CLASS)
		{
		case eDeviceClass.AndroidSlowDevice:
		case eDeviceClass.AndroidSlowLargeDevice:
			s_current = SLOW;
			break;
		case eDeviceClass.AndroidMediumDevice:
		case eDeviceClass.AndroidMediumLargeDevice:
			s_current = MEDIUM;
			break;
		// This branch covers the fast Android classes, MacOS, Metro and PSVita.
		default:
			s_current = FAST;
			break;
		}
		Debug.Log("Quality specs for " + CONST.DEVICE_CLASS + ": low res track " + s_current.lowResTrack);
	}

	public static bool HasDynamicObjects() { return s_current.dynamicObjects; }
	public static bool HasRailingAlpha() { return s_current.railingAlpha; }
	public static bool HasSun() { return s_current.sun; }
	public static bool HasExtraTrees() { return s_current.extras; }
	/// <summary>
	/// Trees, crowd and glows all follow the one extras flag, so they cannot be switched
	/// separately.
	/// </summary>
	public static bool HasExtraCrowd() { return s_current.extras; }
	public static bool HasExtraGlows() { return s_current.extras; }
	public static bool HasLowResTrack() { return s_current.lowResTrack; }

	public static string GetTextureQualityFolderName(eTextureQuality quality)
	{
		// The folder name is the enum member's name: XLarge gives "XLarge", so renaming a member
		// changes the folder that is looked for.
		return quality.ToString();
	}

	public static string GetGround02Shader()
	{
		return s_current.ground02Shader;
	}

	public static Color GetRoadColor()
	{
		return s_current.roadColor;
	}
}
