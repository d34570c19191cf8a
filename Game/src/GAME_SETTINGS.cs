/*
 * Each property reads PlayerPrefsExt on every get and writes on every set, so nothing is cached
 * and a new value is seen by the next read. Enum settings are saved as ints and cast back, except
 * AppType, which is saved as its name.
 */
using UnityEngine;

/// <summary>
/// The player's saved game settings, each read from and written to saved data under its CONST key,
/// with its default when nothing is saved yet.
/// </summary>
public class GAME_SETTINGS
{
	/// <summary>
	/// Only these three keys belong to this class; every other setting uses a key from CONST.
	/// </summary>
	private static string KEY_LANGUAGE = "Game_Language";
	private static string KEY_UNIT_TYPE = "Unit_Type";
	private static string KEY_APP_TYPE = "App_Type";

	public static string Language
	{
		get { return PlayerPrefsExt.GetString(KEY_LANGUAGE, global::Language.none); }
		set { PlayerPrefsExt.SetString(KEY_LANGUAGE, value); }
	}

	// 0 metric, 1 imperial
	public static int UnitType
	{
		get { return PlayerPrefsExt.GetInt(KEY_UNIT_TYPE, 0); }
		set { PlayerPrefsExt.SetInt(KEY_UNIT_TYPE, value); }
	}

	public static int GetUnitTypeLanguage()
	{
		// "English" gives 1 and any other name, including the unset default, gives 0; on
		// UnitType's scale, 1 is imperial.
		return Language == "English" ? 1 : 0;
	}

	public static eCameraMode CameraMode
	{
		// The saved int is cast back without a range check, so the declaration order of
		// eCameraMode fixes what saved values mean; reordering the enum changes what existing
		// profiles read back.
		get { return (eCameraMode)PlayerPrefsExt.GetInt(CONST.KEY_CAMERA_LEVEL, (int)eCameraMode.Normal); }
		set { PlayerPrefsExt.SetInt(CONST.KEY_CAMERA_LEVEL, (int)value); }
	}

	public static int StabilityState
	{
		// With nothing saved, this reads 1.
		get { return PlayerPrefsExt.GetInt(CONST.KEY_CAMERA_STABILIZER_STATE, 1); }
		set { PlayerPrefsExt.SetInt(CONST.KEY_CAMERA_STABILIZER_STATE, value); }
	}

	public static eSteeringType SteeringType
	{
		get { return (eSteeringType)PlayerPrefsExt.GetInt(CONST.KEY_STEERING_BUTTON, (int)eSteeringType.buttons); }
		set { PlayerPrefsExt.SetInt(CONST.KEY_STEERING_BUTTON, (int)value); }
	}

	public static float SoundFxVolume
	{
		get { return PlayerPrefsExt.GetFloat(CONST.KEY_SFX_VOLUME_LEVEL, 1f); }
		set { PlayerPrefsExt.SetFloat(CONST.KEY_SFX_VOLUME_LEVEL, value); }
	}

	public static float MusicVolume
	{
		get { return PlayerPrefsExt.GetFloat(CONST.KEY_MUSIC_VOLUME_LEVEL, 1f); }
		set { PlayerPrefsExt.SetFloat(CONST.KEY_MUSIC_VOLUME_LEVEL, value); }
	}

	// UI prefabs carry no language variants, so the suffix is empty.
	public static string PrefabLanguageSuffix
	{
		get { return string.Empty; }
	}

	public static eAppType AppType
	{
		// Only the exact saved string "full" gives full; a missing key or any other text gives
		// lite.
		get { return PlayerPrefsExt.GetString(KEY_APP_TYPE, eAppType.lite.ToString()) == eAppType.full.ToString() ? eAppType.full : eAppType.lite; }
		set { PlayerPrefsExt.SetString(KEY_APP_TYPE, value.ToString()); }
	}

	public static eSound CrowdSound
	{
		get { return (eSound)PlayerPrefsExt.GetInt(CONST.KEY_CROWD_SOUND_STATE, (int)eSound.sound_on); }
		set { PlayerPrefsExt.SetInt(CONST.KEY_CROWD_SOUND_STATE, (int)value); }
	}

	public static int GameDifficulty
	{
		// With nothing saved, the difficulty reads 1.
		get { return PlayerPrefsExt.GetInt(CONST.KEY_DIFFICULTY_LEVEL, 1); }
		set { PlayerPrefsExt.SetInt(CONST.KEY_DIFFICULTY_LEVEL, value); }
	}
}
