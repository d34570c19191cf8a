using UnityEngine;

// The game's small enums and its event callback type, gathered in one file.

public delegate void CallBack(DMEvent evt);

public enum eUIResourceLoader { None, ResourcesDirectory, StreamingDirectory, LocalAssetBundleDirectory }

public enum eAppType { full, lite }

// Device classes are the columns of the 15-wide quality tables, so values stay within 0 to 14.
public enum eDeviceClass
{
	AndroidSlowDevice,
	AndroidSlowLargeDevice,
	AndroidMediumDevice,
	AndroidMediumLargeDevice,
	AndroidFastDevice,
	AndroidFastLargeDevice,
	MacOSDevice,
	MetroDevice,
	PSVitaFastDevice
}

public enum eSessionMode { leader, follower }

public enum UIType { UIIphone, UIRetina, UIIpad, UIIpadRetina, UIAndroidClassic, UIAndroidTablet, UIMetro, UIIphone5, UIPSVita }

public enum eCameraMode { Low, Normal, High, Hood }

public enum eCarType { car_mizuchi_srz }

public enum eCarStage { stage_default }

public enum PlayingHand { RightHanded }

public enum eTrack { montreal }

public enum eMMType { local, online, offline }

public enum eSteeringType { virtual_wheel, buttons }

public enum eSound { no_sound, sound_on }

public enum UISound
{
	NAVIGATION_SOUND, SELECTION_SOUND, EXTRA_SOUND, CHANGE_SELECTION, BACK_SOUND, PURCHASE_CONFIRM, OVERLAY_CLOSE,
	CAMERA_SHOT, SLIDER_CHANGE, INSTALL_UPGRADE, LOCKED_UPGRADE, POPUP_APPEAR, ACCEPT_SOUND, CASH_GAIN, TOGGLE_SOUND,
	UNI_SELECTION_FX, THUMBNAIL_FX
}

// Values are indexes into GameManager.arSceneNames.
public enum eGameState
{
	gamestate_none = -1,
	gamestate_multiplayer = 8,
	gamestate_race_results = 9,
	gamestate_upgrade = 14
}

public enum ePlayMode { playmode_none, playmode_multiplayer, playmode_tournament, playmode_tutorial }

public enum eUpgradeCategory { Performance }

public enum eTextureQuality { Medium, Large, XLarge }

// Slots follow TRACKS_QUALITY.c_arCommonTextureSuffix: 0-7 the plain common textures, 8 ground02_alpha,
// 9-10 the skies, 11-14 the track-specific copies.
public enum eTrackCommonTexture { Ground_A = 8, Sky01 = 9, Sky02 = 10 }

public enum GameState { GameIntro, GameWaiting, CountDownStart, GameCountDown, GameRunning, GamePaused, GameFinished, GameReplay, GameEnding }

public enum eReplayType { AI, Follower }

public enum eDebugMode { None, RecordingAI_Leader, RecordingAI_Follower }

public enum eFadeState { In, Out }

public enum eMessageKeys { header, payload }

public enum eMessageTag { skip_intro, count_down, pause_game, resume_game, end_game, replay_done, timer_update, game_data }
