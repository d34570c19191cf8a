/*
 * Holds the game's shared settings as static fields and fills in the screen-dependent ones at
 * startup. InitGlobal runs once, guarded by isGlobalInit: it bumps the stored run count, fills the
 * resolution fields, adds the input component, initializes the game manager and the language, then
 * picks the per-platform device class, UI type, loader type and width/height ratios before
 * building the UI prefab folder paths from GAME_UI. It ends by profiling the device into
 * DEVICE_CLASS and initializing the quality specs. InitCameraProperty and InitReplayCameraProperty
 * rewrite the shared camera fields, and the KEY_ strings name stored preference entries.
 */
using System;
using UnityEngine;
using RR_BuildInfo;

public class CONST
{

    /// <summary>
    /// Mass presets in rising order from light to car, with bumper between light and medium.
    /// </summary>
    public const float MASS_LIGHT   = 1;
    public const float MASS_MEDIUM  = 5;
    public const float MASS_HEAVY   = 100;
    public const float MASS_CAR     = 200;
    public const float MASS_BUMPER  = 4;

    public const float DAMAGE_RB = 0.05f;
    public const float DAMAGE_CAR = 0.2f;
    public const float DAMAGE_WALL = 0.1f;
    public const float DAMAGE_BUMPER = 0f;

    /// <summary>
    /// Relative UI prefab folder; InitGlobal appends a resolution folder such as "1280/" with +=,
    /// so it only has its final value after that call.
    /// </summary>
    public static string UI_PREFAB_BASE_RESOURCES_PATH = "Prefabs/UI/";    
    public static string UI_PREFAB_BASE_STREAMING_PATH = string.Empty;
    public static string UI_PREFAB_BASE_LOCAL_PATH = string.Empty;

    /// <summary>
    /// Filled by InitScreenResolutionsVariables; they hold zero until it runs.
    /// </summary>
    public static int SCREEN_RESOLUTION_WIDTH;
    public static int SCREEN_RESOLUTION_HEIGHT;
    public static float WIDTH_FACTOR;
    public static float HEIGHT_FACTOR;

    public static float SCREEN_RESOLUTION_RATIO;
    public static int MODIFIED_WIDTH_WITH_RATIO;
    public static int MODIFIED_HEIGHT_WITH_RATIO;
    public static float SCREEN_WIDTH_DIFFERENCE_RATIO;
    public static float SCREEN_HEIGHT_DIFFERENCE_RATIO;
    public static int APP_RUN_COUNT = 0;

    /// <summary>
    /// None until InitGlobal copies one of the per-resolution loader types below into it.
    /// </summary>
    public static eUIResourceLoader UI_LOADER_TYPE = eUIResourceLoader.None;
	
    /// <summary>
    /// Per-resolution loader choices, all ResourcesDirectory by default; each platform branch in
    /// InitGlobal that sets a loader copies the 1280 entry.
    /// </summary>
    public static eUIResourceLoader UI_LOADER_TYPE_480     = eUIResourceLoader.ResourcesDirectory;
    public static eUIResourceLoader UI_LOADER_TYPE_960     = eUIResourceLoader.ResourcesDirectory;
    public static eUIResourceLoader UI_LOADER_TYPE_1136    = eUIResourceLoader.ResourcesDirectory;
    public static eUIResourceLoader UI_LOADER_TYPE_1024    = eUIResourceLoader.ResourcesDirectory;
    public static eUIResourceLoader UI_LOADER_TYPE_2048    = eUIResourceLoader.ResourcesDirectory;
    public static eUIResourceLoader UI_LOADER_TYPE_1280    = eUIResourceLoader.ResourcesDirectory;
    public static int SHOW_POP_UP_AFTER = 8;
    public static bool PUSH_PROD = true;
    public static string DEFAULT_VERSION = "1.0";
    /// <summary>
    /// Set independently of APP_TYPE; InitGlobal compares this string, not the enum, to decide
    /// whether lite keys are synced.
    /// </summary>
    public static string APP_VERSION_TYPE = eAppType.full.ToString();
    public static eAppType APP_TYPE = eAppType.full;
    /// <summary>
    /// Read from the build info on every access rather than stored.
    /// </summary>
    public static string APP_VERSION { get{ return  RR_BuildInfo.RRBuildInfo.GetInfo().GameVersion; } }
    public static string NEXT_LOADING="main_menu";

    //STORE URL'S
    public static string APP_STORE_URL = "http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=537695621&mt=8";
    public static string MAC_STORE_URL = "https://itunes.apple.com/us/app/drift-mania-championship-2/id572777786?ls=1&mt=12";
    public static string GOOGLE_PLAY_URL = "https://market.android.com/details?id=com.ratrodstudio.driftmania2";
    public static string AMAZON_URL    = "https://www.amazon.com/gp/mas/dl/android?p=com.ratrodstudio.driftmania2";
    /// <summary>
    /// qty sits last, so its value equals the number of targets listed before it.
    /// </summary>
    public enum AndroidTarget {
        GooglePlay,
        Amazon,
        qty
    };
    public static AndroidTarget ANDROID_TARGET = AndroidTarget.GooglePlay;

    public static string METRO_URL = "http://studio.example/dmc2_win8/";
    public static string FB_APP_URL = "http://studio.example/";
    public static string FB_IMAGE_URL = "http://media.example/games/facebook/dmc2_icon.png";
    public static string FB_URL_NAME = "Drift Mania Championship 2";
    public static string FB_LOGO_NAME = "Drift Mania Championship 2";
    public static bool ENABLE_LVL_CHECK = true;
    public static bool PIXEL_PERFECT = false;
    public static bool IAB_SUPPORTED = false;
    public static bool USE_MM_VMC_TIME = false;
    public static bool IAB_RESTORE_ENABLE = true;

    //gameplay_settings
    public static string APP_PLATFORM = "android";  //android,ios,win phone,other
    public static eDeviceClass DEVICE_CLASS = eDeviceClass.AndroidFastDevice;
    public static float LB_TIME_OUT = 60;
    public static eSessionMode SESSION_MODE = eSessionMode.leader;
    public static float LOCAL_MM_TIME_OUT = 20;
    public static float ONLINE_MM_TIME_OUT = 25;
    public static float IAP_TIME_OUT = 45;
    public static float IMAGE_UPLOAD_TIME = 60;
    public static int MAX_CASH_LIMIT = 99999999;
    public static string CASH_SECRET_KEY = "CASH_SECRET_KEY_PLACEHOLDER";
    public static int UNLOCK_VALUE = 1981;
    public static string UNLOCK_SECRET_KEY = "UNLOCK_SECRET_KEY_PLACEHOLDER";

    //device specific
    public static float SHORT_SWIPE_LEN = 15.0f;

    /// <summary>
    /// Reference layout size; the factors and ratios below divide the real screen size by these, so
    /// a 1920-wide screen gives a width factor of 1920 / 1280 = 1.5.
    /// </summary>
    public static float BASE_WIDTH = 1280.0f;
    public static float BASE_HEIGHT = 760.0f;

    /// <summary>
    /// Scaling multipliers that stay 1 until InitGlobal sets them from the screen size.
    /// </summary>
    public static float WIDTH_RATIO = 1.0f;
    public static float HEIGHT_RATIO = 1.0f;
    public static float DELTA_RATIO = 1.0f;

    public static float UI_WIDTH_FACTOR = 1.0f;
    public static float UI_HEIGHT_FACTOR = 1.0f;

    /// <summary>
    /// Default UI type; InitGlobal overwrites it on the android, mac_osx, metro and psm platforms,
    /// and both GetResolutionText and the prefab folder choice key off it.
    /// </summary>
    public static UIType GAME_UI = UIType.UIRetina;
    public static int UI_Y_OFFSET = 0;
    public static float TEXT_Y_OFFSET = 0.05f;
    public static bool IS_IPAD = false;
    public static bool HAS_HEADLIGHTS = true;

    /// <summary>
    /// Score thresholds in ascending order: bronze below silver below gold.
    /// </summary>
    public static long BRONZE_CUP_PTS = 50000;
    public static long SILVER_CUP_PTS = 75000;
    public static long GOLDEN_CUP_PTS = 100000;  
  
    public static float RACE_TIME = 300;
    public static int LAP_COUNT = 1;
    public static int MM_LAP_COUNT = 1;
    public static float MM_RACE_TIME = 300;

    //game_camera
    public static eCameraMode CAMERA_MODE = eCameraMode.Normal;
    public static float CAMERA_HEIGHT = -5.0f;
    public static float CAMERA_DIST = 13.0f;
    public static float CAMERA_SMOOTH = 20;
    public static float CAMERA_X_FACTOR = -13;
    public static Vector3 CAMERA_HOOD_OFFSET = new Vector3(0.0f, -7.0f, 11.5f);

    public static float CAMERA_INIT_FOV = 53.0f;
    public static float CAMERA_MAX_FOV_OFFSET = 20.0f;

    //Cars_Settings
    public static eCarType CAR_TYPE = eCarType.car_mizuchi_srz;
    public static eCarStage CAR_STAGE = eCarStage.stage_default;
    public static eCarType AICAR_TYPE = eCarType.car_mizuchi_srz;
    public static eCarStage AICAR_STAGE = eCarStage.stage_default;
    public static eCarType DEFAULT_CAR = eCarType.car_mizuchi_srz;
    public static eCarStage DEFAULT_CAR_COLOR = eCarStage.stage_default;

    //Car_script
    public static float TURN_SPEED = 0.18f;
    public static float WHEEL_GRIP = 0.6f;
    public static float DRIVE_RATIO = 5.0f;
    public static float HAND_BRAKE = 0.0f;
    public static int MAX_TORQUE = 110;
    public static int SHIFT_DOWN_RPM = 2500;
    public static int SHIFT_UP_RPM = 4500;
    public static float TOP_SPEED = 9000.0f;
    public static float ACCELERATION = 0.1f;
    public static float TORQUE_MULTI_1 = 2.0f;
    public static float TORQUE_MULTI_2 = 1.0f;
    public static float TORQUE_ADD_1 = 2.0f;
    public static float STEERING_FACTOR = 1.0f;
    public static float STEERING_MIN = 2.0f;
    public static float STEERING_MAX = 11.0f;
    public static float STEERING_WHEEL_FACTOR = 1f;
    public static float TILT_FACTOR = 1f;
    public static int CHEAT_VALUE = 0;
    public static int FRESH_INSTALL = 0;
    public static float OFFTRACK_DELAY = 2.0f;
    public static float POINTLOST_DELAY = 2.0f;
    public static int REPLAY_CAM_FOV = 15;
    public static string GARAGE_CAR_TEX_OFFSET = "car_textures_512";
    public static string IN_GAME_CAR_TEX_OFFSET = "car_textures_512";
    /// <summary>
    /// Both arrays hold the same five folder names in the same order.
    /// </summary>
    public static string[] GARAGE_TEX_OFFSET = new string[5] { "car_textures_1280", "car_textures_1024", "car_textures_2048", "car_textures_512", "car_textures_256"} ;
    public static string[] TRACK_TEX_OFFSET = new string[5]{"car_textures_1280","car_textures_1024","car_textures_2048","car_textures_512","car_textures_256"};
    public static float MAX_SUSPENSION_SIDE = 0.7f;
    public static float STIFFNESS_SIDE = 0.5f;
    public static float CAR_MAX_POSSIBLE_SPEED = 100;

    public static float MAX_CAMERA_TILT = 70;
    public static float CAMERA_TILT_SMOOTH = 0.3f;
    public static float CAMERA_STEER_SMOOTH = 0.3f;

    //practice session mode
    public static bool EDIT_MODE = false;
    public static bool NORMAL_MODE = true;
    public static PlayingHand PLAYING_HAND = PlayingHand.RightHanded;
    public static float COMBO_SOUND_PLAY_PROBABILITY =  0.5f;
    public static long COMBO_SOUND_THES =  3500;
    /// <summary>
    /// Set by InitGlobal on its first run; later calls return at once.
    /// </summary>
    public static bool isGlobalInit = false;

    /// <summary>
    /// Recomputes the resolution fields from the current screen, so a later call refreshes them.
    /// For 1920x1080: WIDTH_FACTOR 1.5, HEIGHT_FACTOR about 1.421, ratio about 1.778, modified
    /// width (int)(1.778 * 760) = 1351, modified height (int)(0.5625 * 1280) = 720, difference
    /// ratios about 1.055 and 0.947.
    /// </summary>
    public static void InitScreenResolutionsVariables()
    {
        SCREEN_RESOLUTION_WIDTH = Screen.width;
        SCREEN_RESOLUTION_HEIGHT = Screen.height;
        // The screen sizes are ints but BASE_WIDTH and BASE_HEIGHT are floats, so these divide in
        // floating point instead of truncating.
        WIDTH_FACTOR = SCREEN_RESOLUTION_WIDTH / BASE_WIDTH;
        HEIGHT_FACTOR = SCREEN_RESOLUTION_HEIGHT / BASE_HEIGHT;

        SCREEN_RESOLUTION_RATIO = (float)SCREEN_RESOLUTION_WIDTH / (float)SCREEN_RESOLUTION_HEIGHT;
        // Width the screen would have at the base height with its real aspect, and below the
        // height it would have at the base width; both are truncated to int.
        MODIFIED_WIDTH_WITH_RATIO = (int)(((float)SCREEN_RESOLUTION_WIDTH / (float)SCREEN_RESOLUTION_HEIGHT) * BASE_HEIGHT);
        MODIFIED_HEIGHT_WITH_RATIO = (int)(((float)SCREEN_RESOLUTION_HEIGHT / (float)SCREEN_RESOLUTION_WIDTH) * BASE_WIDTH);

        SCREEN_WIDTH_DIFFERENCE_RATIO = MODIFIED_WIDTH_WITH_RATIO / BASE_WIDTH;
        SCREEN_HEIGHT_DIFFERENCE_RATIO = MODIFIED_HEIGHT_WITH_RATIO / BASE_HEIGHT;
    }

    /// <summary>
    /// Maps GAME_UI to the same label used as its prefab folder name in InitGlobal; three UI types
    /// share "1280", and any type not listed gives "OTHER".
    /// </summary>
    public static string GetResolutionText()
    {
        switch (GAME_UI)
        {
            case UIType.UIIphone:
                return "480";

            case UIType.UIRetina:
                return "960";

            case UIType.UIIpad:
                return "1024";

            case UIType.UIIpadRetina:
                return "2048";


            case UIType.UIAndroidClassic:
                return "827";

            case UIType.UIAndroidTablet:
                return "1280";

            case UIType.UIMetro:
                return "1280";

            case UIType.UIIphone5:
                return "1136";

            case UIType.UIPSVita:
                return "1280";

            default:
                return "OTHER";
        }
    }

    /// <summary>
    /// One-time startup setup; the order matters because the platform branches set GAME_UI before
    /// the folder switch reads it, and ProfileAndroidSystem runs after them.
    /// </summary>
    public static void InitGlobal()
    {
        // The guard matters because UI_PREFAB_BASE_RESOURCES_PATH is extended with += below; a
        // second full run would append a second resolution folder.
        if( isGlobalInit )
        {
            return;
        }

        isGlobalInit = true;

        // Increments the persisted run count: a first launch reads the default 0 and stores 1, a
        // stored 3 becomes 4, and APP_RUN_COUNT matches the saved value.
        int _appRunCount = PlayerPrefsExt.GetInt(KEY_APP_RUN_COUNT, 0);
        PlayerPrefsExt.SetInt(KEY_APP_RUN_COUNT, _appRunCount + 1);
        APP_RUN_COUNT = _appRunCount + 1;

        InitScreenResolutionsVariables();

        if (APP_VERSION_TYPE == eAppType.lite.ToString())
        {
            KEYS.SyncLiteKeys();
        }


        // GameObject.Find returns null when no active object has this name, and AddComponent would
        // then throw, so the scene must contain an active _GLOBAL_OBJECT when this runs.
        GameObject gObj = GameObject.Find("_GLOBAL_OBJECT");
        gObj.AddComponent<RRInput>();
        GameManager.Instance.Initialize();

        // A saved language is reapplied; otherwise the current language is detected and stored in
        // the settings, and the unit type is derived from it.
        if (GAME_SETTINGS.Language != Language.none)
        {
            Language.SwitchLanguage(GAME_SETTINGS.Language);
        }
        else
        {
            GAME_SETTINGS.Language = Language.CurrentLanguage();
            GAME_SETTINGS.UnitType = GAME_SETTINGS.GetUnitTypeLanguage();
        }

         // Default scaling against the base size; the platform branches below may replace these.
         WIDTH_RATIO = Screen.width / BASE_WIDTH;
         HEIGHT_RATIO = Screen.height / BASE_HEIGHT;
        
        // DELTA_RATIO compares the screen's aspect with the base aspect of 1280 / 760, about
        // 1.684: a 1920x1080 screen (1.778) gives about 1.056, and a 4:3 screen gives about 0.79.
        float d_standard = BASE_WIDTH / BASE_HEIGHT;
        float d_actual = (float)Screen.width / (float)Screen.height;
        DELTA_RATIO = d_actual / d_standard;

        if (APP_PLATFORM == "android")
        {
            float tabletNativeRes = 1.6842105f;
            float phoneNativeRes = 1.7229167f;

            // Divides the screen aspect by a fixed aspect; a 1920x1080 screen gives about 1.056.
            float tabletDt = d_actual / tabletNativeRes;
            float phoneDt = d_actual / phoneNativeRes;

            Debug.Log("tabletDt: " + tabletDt + " phoneDt: " + phoneDt);

            // Screens narrower than 1000 pixels count as slow here; ProfileAndroidSystem at the
            // end of InitGlobal assigns DEVICE_CLASS again.
            if (Screen.width < 1000)
                DEVICE_CLASS = eDeviceClass.AndroidSlowDevice;
            else
                DEVICE_CLASS = eDeviceClass.AndroidFastDevice;

            GAME_UI = UIType.UIAndroidTablet;

            UI_LOADER_TYPE = UI_LOADER_TYPE_1280;
            // Pixel-perfect mode scales both axes by screen size; otherwise only the width scales
            // by aspect and the height stays 1, so 1920x1080 gives 1.056 and 1.
            if (PIXEL_PERFECT)
            {
                WIDTH_RATIO = Screen.width / BASE_WIDTH;
                HEIGHT_RATIO = Screen.height / BASE_HEIGHT;
            }
            else
            {
                WIDTH_RATIO = tabletDt;
                HEIGHT_RATIO = 1;
            }
        }
        else if (APP_PLATFORM == "mac_osx")
        {
            // Same tablet UI, loader and scaling as android, but with a fixed device class instead
            // of a width test.
            DEVICE_CLASS = eDeviceClass.MacOSDevice;
            GAME_UI = UIType.UIAndroidTablet;
            UI_LOADER_TYPE = UI_LOADER_TYPE_1280;


            float tabletNativeRes = 1.6842105f;
            float tabletDt = d_actual / tabletNativeRes;

            if (PIXEL_PERFECT)
            {
                WIDTH_RATIO = Screen.width / BASE_WIDTH;
                HEIGHT_RATIO = Screen.height / BASE_HEIGHT;
            }
            else
            {
                WIDTH_RATIO = tabletDt;
                HEIGHT_RATIO = 1;
            }
        }
        else if (APP_PLATFORM == "windows")
        {
        }
        else if (APP_PLATFORM == "metro")
        {
            // Own device class and UI type, with the same aspect-based scaling as android.
            DEVICE_CLASS = eDeviceClass.MetroDevice;
            GAME_UI = UIType.UIMetro;
            UI_LOADER_TYPE = UI_LOADER_TYPE_1280;

            float tabletNativeRes = 1.6842105f;
            float tabletDt = d_actual / tabletNativeRes;

            if (PIXEL_PERFECT)
            {
                WIDTH_RATIO = Screen.width / BASE_WIDTH;
                HEIGHT_RATIO = Screen.height / BASE_HEIGHT;
            }
            else
            {
                WIDTH_RATIO = tabletDt;
                HEIGHT_RATIO = 1;
            }
        }
        else if (APP_PLATFORM == "psm")
        {
            // Own device class and UI type, again with the same aspect-based scaling.
            DEVICE_CLASS = eDeviceClass.PSVitaFastDevice;
            GAME_UI = UIType.UIPSVita;
            UI_LOADER_TYPE = UI_LOADER_TYPE_1280;

            float tabletNativeRes = 1.6842105f;
            float tabletDt = d_actual / tabletNativeRes;

            if (PIXEL_PERFECT)
            {
                WIDTH_RATIO = Screen.width / BASE_WIDTH;
                HEIGHT_RATIO = Screen.height / BASE_HEIGHT;
            }
            else
            {
                WIDTH_RATIO = tabletDt;
                HEIGHT_RATIO = 1;
            }
        }


        //update ui base path
        UI_PREFAB_BASE_STREAMING_PATH = "file://" + Application.streamingAssetsPath + "/";
        // Both paths are reassigned here before being extended, so only the resources path relies
        // on the run guard; on android with the tablet UI the local path ends in android/1280/.
        UI_PREFAB_BASE_LOCAL_PATH = Application.streamingAssetsPath + "/";
        UI_PREFAB_BASE_STREAMING_PATH += "android/";
        UI_PREFAB_BASE_LOCAL_PATH += "android/";

        // A GAME_UI not listed here adds no resolution folder to any of the three paths.
        switch (GAME_UI)
        {
            case UIType.UIIphone:
                UI_PREFAB_BASE_STREAMING_PATH += "480/";
                UI_PREFAB_BASE_LOCAL_PATH += "480/";
                UI_PREFAB_BASE_RESOURCES_PATH += "480/";
                break;

            case UIType.UIRetina:
                UI_PREFAB_BASE_STREAMING_PATH += "960/";
                UI_PREFAB_BASE_LOCAL_PATH += "960/";
                UI_PREFAB_BASE_RESOURCES_PATH += "960/";
                break;

            case UIType.UIIpad:
                UI_PREFAB_BASE_STREAMING_PATH += "1024/";
                UI_PREFAB_BASE_LOCAL_PATH += "1024/";
                UI_PREFAB_BASE_RESOURCES_PATH += "1024/";
                break;

            case UIType.UIIpadRetina:
                UI_PREFAB_BASE_STREAMING_PATH += "2048/";
                UI_PREFAB_BASE_LOCAL_PATH += "2048/";
                UI_PREFAB_BASE_RESOURCES_PATH += "2048/";
                break;

            case UIType.UIAndroidClassic:
                UI_PREFAB_BASE_STREAMING_PATH += "827/";
                UI_PREFAB_BASE_LOCAL_PATH += "827/";
                UI_PREFAB_BASE_RESOURCES_PATH += "827/";
                break;

            case UIType.UIAndroidTablet:
                UI_PREFAB_BASE_STREAMING_PATH += "1280/";
                UI_PREFAB_BASE_LOCAL_PATH += "1280/";
                UI_PREFAB_BASE_RESOURCES_PATH += "1280/";
                break;

            case UIType.UIMetro:
                UI_PREFAB_BASE_STREAMING_PATH += "1280/";
                UI_PREFAB_BASE_LOCAL_PATH += "1280/";
                UI_PREFAB_BASE_RESOURCES_PATH += "1280/";
                break;

            case UIType.UIIphone5:
                UI_PREFAB_BASE_STREAMING_PATH += "1136/";
                UI_PREFAB_BASE_LOCAL_PATH += "1136/";
                UI_PREFAB_BASE_RESOURCES_PATH += "1136/";
                break;

            case UIType.UIPSVita:
                UI_PREFAB_BASE_STREAMING_PATH += "1280/";
                UI_PREFAB_BASE_LOCAL_PATH += "1280/";
                UI_PREFAB_BASE_RESOURCES_PATH += "1280/";
                break;

        }

        Debug.Log("UI_PREFAB_BASE_STREAMING_PATH = " + UI_PREFAB_BASE_STREAMING_PATH);
        Debug.Log("UI_PREFAB_BASE_LOCAL_PATH = " + UI_PREFAB_BASE_LOCAL_PATH);
        Debug.Log("UI_PREFAB_BASE_RESOURCES_PATH = " + UI_PREFAB_BASE_RESOURCES_PATH);

        Debug.Log(" GAME_UI = " + GAME_UI + " Screen.width = " + Screen.width + " Screen.height = " + Screen.height);

        // Runs after the platform branches, so its DEVICE_CLASS replaces theirs before the quality
        // specs are initialized.
        ProfileAndroidSystem();
        QUALITY_SPECS.InitGlobalQualitySpecs();

    }


    //Scene Names
    public static string SHOP_FEATURES = "shop_features";
    public static string DMC_SHOP = "dmc_shop";
    public static string DUMMY_SCENE = "dummy_loader";
    public static string MAIN_MENU = "main_menu";
    public static string CAR_SELECTION = "car_selection";
    public static string TRACK_SELECTION = "track_selection";
    public static string RACE_RESULT = "race_results";
    public static string LEADER_BOARD = "leader_board";
    public static string CONGRATS_PAGE = "congrats_page";
    public static string OPTIONS = "options";
    public static string TUTORIAL = "tutorial_page";
    public static string BONUS = "bonus_screen";
    public static string BONUS_PARTNER = "bonus_partner";

     //Track Names
     public static string TRACK1 = "beginner_circuit";  
     public static string TRACK2 = "amateur_circuit";
     public static string TRACK3 = "pro_circuit";
     public static string TRACK4 = "expert_circuit";
     public static string TRACK5 = "master_circuit";
     public static string TRACK6 = "endurance_circuit";
     public static string TRACK7 = "american_circuit";
     public static string TRACK8 = "japan_circuit";
          
    //DRIFT Type
    public static string DRIFT_TYPE1 = "CAREER";
    public static string DRIFT_TYPE2 = "PRACTICE";

    //Default Track and Drift Type
    public static string DEFAULT_TRACK = TRACK1;
    public static string DEFAULT_DRIFT_TYPE = DRIFT_TYPE1;

    //Which circult to play
    public static eTrack TRACK_TYPE = eTrack.montreal;
    public static eMMType MM_TYPE = eMMType.local;

    public static string TUTORIAL_LOADED_BY = string.Empty;
    public static bool AI_HAS_COSTUME = false;
    public static CarCostume AI_CAR_COSTUME;
    public static int AI_CAR_COLORIDX = 0;

    //PLAYER_DATA KEYS
    public static string KEY_APP_INSTALL = "AppInstallCount";
    public static string KEY_CAREER_TOTAL = "CareerTotal";
    public static string KEY_DRIFT_TYPE = "DriftType";
    public static string KEY_TRACK_NAME = "TrackName";
    public static string KEY_LOADED_TRACK = "LoadedTrack";
    public static string KEY_TRACK_INDEX = "PLAYER_Track_Index";
    public static string KEY_CAR_INDEX = "PLAYER_CAR_Index";
    public static string KEY_CURRENT_SCENE = "CurrentScene";
    public static string KEY_PREV_SCENE = "PrevScene";
    public static string KEY_UNLOCKED_TRACK = "UnlockedTrack";
    public static string KEY_LAST_SELECTED_CAR = "LastSelectedCar";
    public static string KEY_LAST_SELECTED_TRACK = "LastSelectedTrack";
    public static string KEY_LAST_SELECTED_COLOR = "LastSelectedColor";
    public static string KEY_UI_LAYOUT            = "KEY_UI_LAYOUT";
    public static string KEY_UI_OPACITY           = "KEY_UI_OPACITY";
    public static string KEY_UI_PLAYING_HAND      = "KEY_UI_PLAYING_HAND";
    public static string KEY_EBREAK_BUTTON        = "KEY_EBREAK_BUTTON";

    public static string KEY_GASPEDAL_BUTTON      = "KEY_GASPEDAL_BUTTON";
    public static string KEY_GASPEDALREV_BUTTON   = "KEY_GASPEDALREV_BUTTON";
    public static string KEY_THROTTLEA_BUTTON     = "KEY_THROTTLEA_BUTTON";
    public static string KEY_THROTTLEB_BUTTON     = "KEY_THROTTLEB_BUTTON";
    public static string KEY_STEERING_BUTTON      = "KEY_STEERING_BUTTON";

    //GAME_SETTINGS KEYS
    public static string KEY_CAR_NAME = "CarName";
    public static string KEY_CAR_COLOR = "CarColor";
    public static string KEY_CAMERA_LEVEL = "Camera_Level";
    public static string KEY_DIFFICULTY_LEVEL = "Diff_Level";
    public static string KEY_MUSIC_LIBRARY_USE = "Music_Library_use";    
    public static string KEY_MUSIC_VOLUME_LEVEL = "Music_Volume_Level";
    public static string KEY_SFX_VOLUME_LEVEL = "SFX_Volume_Level";
    public static string KEY_LEADER_BOARD_TYPE = "Leader_Board_Type";
    public static string KEY_STEERING_SENSITIVITY = "Steering_Sensitivity";
    public static string KEY_GAS_SOURCE = "Gas_Source";
    public static string KEY_CROWD_SOUND_STATE = "Crowd_Sound_State";
    public static string KEY_CAMERA_STABILIZER_STATE = "Camera_Stabilizer_State";
    /// <summary>
    /// Used by InitGlobal to read and store the run count.
    /// </summary>
    public static string KEY_APP_RUN_COUNT = "KEY_APP_RUN_COUNT";
    public static string KEY_GAME_QUALITY = "Game_Quality";
    public static string KEY_USE_CHEAT = "CheatToUnlock";
    public static string KEY_REPLAY_CAM_FOV = "ReplayCamFov";
    public static string KEY_SHOW_TUTORIAL = "ShowTutorial";
    public static string KEY_SHOW_CONGRATS = "ShowCongtas";

    //bundle key application_settings
    public static string KEY_BUNDLE_ID = "Current_Bundel";
    public static string KEY_APP_VERSION = "App_Version";

    //dream key
    public static string KEY_LOADING_INDEX = "KEY_LOADING_INDEX";

    //drift_mania_profile_data
    public static string KEY_PROFILE_NAME = "KEY_PROFILE_NAME";
    public static string KEY_PLAYER_MONEY = "KEY_PLAYER_MONEY";
    public static string KEY_IAP_RESTORED = "KEY_IAP_RESTORED";


    /// <summary>
    /// Saves REPLAY_CAM_FOV to the preferences, records the mode, then loads that mode's camera
    /// values; a mode not listed keeps the previous values. All listed modes share the same FOV
    /// settings and differ only in height, distance, smoothing and X factor.
    /// </summary>
    public static void InitCameraProperty(eCameraMode modeIndex)
    {
        PlayerPrefsExt.SetInt(KEY_REPLAY_CAM_FOV, REPLAY_CAM_FOV);
        CAMERA_MODE = modeIndex;
        
        switch (modeIndex)
        {
            case eCameraMode.Low:
                CAMERA_HEIGHT = -3.4f;
                CAMERA_DIST = 0.78f;
                CAMERA_SMOOTH = 20;
                CAMERA_X_FACTOR = -12.94f;

                CAMERA_INIT_FOV = 53.0f;
                CAMERA_MAX_FOV_OFFSET = 20.0f;
                break;

            case eCameraMode.Normal:
                CAMERA_HEIGHT = -3.41f;
                CAMERA_DIST = 1.1f;
                CAMERA_SMOOTH = 20;
                CAMERA_X_FACTOR = -14.95f;

                CAMERA_INIT_FOV = 53.0f;
                CAMERA_MAX_FOV_OFFSET = 20.0f;
                break;

            case eCameraMode.High:
                CAMERA_HEIGHT = -1.93f;
                CAMERA_DIST = 1.2f;
                CAMERA_SMOOTH = 20;
                CAMERA_X_FACTOR = -12.2f;

                CAMERA_INIT_FOV = 53.0f;
                CAMERA_MAX_FOV_OFFSET = 20.0f;
                break;

            case eCameraMode.Hood:
                // Hood differs most from the other modes: height is positive, distance negative
                // and smoothing 2000 instead of 20.
                CAMERA_HEIGHT = 5.56f;
                CAMERA_DIST = -0.32f;
                CAMERA_SMOOTH = 2000;
                CAMERA_X_FACTOR = -12.2f;

                CAMERA_INIT_FOV = 53.0f;
                CAMERA_MAX_FOV_OFFSET = 20.0f;
                break;
        }
    }

    /// <summary>
    /// Overwrites the same shared camera fields for replays but leaves CAMERA_MODE untouched, so
    /// calling InitCameraProperty(CAMERA_MODE) afterwards restores the driving values.
    /// </summary>
    public static void InitReplayCameraProperty()
    {
        CAMERA_HEIGHT = -13.5f;
        CAMERA_DIST = 1.2f;
        CAMERA_SMOOTH = 25;
        CAMERA_X_FACTOR = -6.08f;

        CAMERA_INIT_FOV = 53.0f;
        CAMERA_MAX_FOV_OFFSET = 20.0f;
    }
    
    /// <summary>
    /// Returns the 0-based position of trackName among TRACK1 to TRACK8 by string equality; null or
    /// an unknown name returns 0, the same index as TRACK1.
    /// </summary>
    public static int GetTrackIndex(string trackName)
    {
        if (trackName == TRACK1)
        {
            return 0;
        }
        else if (trackName == TRACK2)
        {
            return 1;
        }
        else if (trackName == TRACK3)
        {
            return 2;
        }
        else if (trackName == TRACK4)
        {
            return 3;
        }
        else if (trackName == TRACK5)
        {
            return 4;
        }
        else if (trackName == TRACK6)
        {
            return 5;
        }
        else if (trackName == TRACK7)
        {
            return 6;
        }
        else if (trackName == TRACK8)
        {
            return 7;
        }

        return 0;
    }

    /// <summary>
    /// Classifies the device by vote: OS SDK level, screen size and system memory each add to slow,
    /// medium or fast counts, a strict winner picks the class, and tablets get the Large variant of
    /// it.
    /// </summary>
    public static void ProfileAndroidSystem()
    {
        Debug.Log("Model: " + SystemInfo.deviceModel);
        Debug.Log("OS: " + SystemInfo.operatingSystem);
        Debug.Log("GPU Mem: " + SystemInfo.graphicsMemorySize);
        Debug.Log("SYS Mem: " + SystemInfo.systemMemorySize);
        Debug.Log("IsTablet: " + RREtcetera.isTablet());
        Debug.Log("OSSDK: " + RREtcetera.OSSDKVersion());
        Debug.Log("Screen height: " + Screen.height + " Screen Width: " + Screen.width);

        int OSLevel = RREtcetera.OSSDKVersion();
        bool isTablet = RREtcetera.isTablet();
        int memory = SystemInfo.systemMemorySize;
        int rezs = Screen.width;
        // In portrait the height is used, so rezs measures the same screen edge that the width
        // does in landscape.
        if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
        {
            rezs = Screen.height;
        }

        Debug.Log("Orientation: " + Screen.orientation + " Size: " + rezs);
        
        // Starting value kept when no count is strictly highest, e.g. SDK 12, size 1200 and 400 MB
        // give slow 2, medium 2, fast 1, so no block below fires.
        if (isTablet)
        {
            DEVICE_CLASS = eDeviceClass.AndroidMediumLargeDevice;
        }
        else
        {
            DEVICE_CLASS = eDeviceClass.AndroidMediumDevice;
        }

        int slowCount = 0;
        int mediumCount = 0;
        int fastCount = 0;

        // SDK 11 to 15 votes for both slow and medium; below 11 only slow, above 15 only fast.
        if (OSLevel < 11)
        {
            slowCount++;
        }
        else if (OSLevel <= 15)
        {
            slowCount++;
            mediumCount++;
        }
        else
        {
            fastCount++;
        }

        // Sizes under 1000 vote slow and medium, larger ones medium and fast.
        if (rezs < 1000)
        {
            slowCount++;
            mediumCount++;
        }
        else
        {
            mediumCount++;
            fastCount++;
        }

        // Unity reports memory in megabytes: up to 512 votes slow, under 1700 medium, otherwise
        // fast. Example: SDK 14, size 1280 and 1024 MB give slow 1, medium 3, fast 1, so medium
        // wins.
        if (memory <= 512)
        {
            slowCount++;
        }
        else if (memory < 1700)
        {
            mediumCount++;
        }
        else
        {
            fastCount++;
        }

        //TABLETS Samsung SGH-I337M - galaxy s4 do not run with 1280/720
        if (SystemInfo.deviceModel.Contains("samsung SGH-I337M"))
        {
                DEVICE_CLASS = eDeviceClass.AndroidMediumDevice;
        }
        else
        {
            // Each test needs a strict maximum, so at most one of the three blocks fires.
            if (slowCount > mediumCount && slowCount > fastCount)
            {
                if (isTablet)
                {
                    DEVICE_CLASS = eDeviceClass.AndroidSlowLargeDevice;
                }
                else
                {
                    DEVICE_CLASS = eDeviceClass.AndroidSlowDevice;
                }
            }

            if (mediumCount > slowCount && mediumCount > fastCount)
            {
                if (isTablet)
                {
                    DEVICE_CLASS = eDeviceClass.AndroidMediumLargeDevice;
                }
                else
                {
                    DEVICE_CLASS = eDeviceClass.AndroidMediumDevice;
                }
            }

            if (fastCount > slowCount && fastCount > mediumCount)
            {
                if (isTablet)
                {
                    DEVICE_CLASS = eDeviceClass.AndroidFastLargeDevice;
                }
                else
                {
                    DEVICE_CLASS = eDeviceClass.AndroidFastDevice;
                }
            }
        }

        Debug.Log("Device Class: " + DEVICE_CLASS + " SlowCount: " + slowCount + " Medium  Count: " + mediumCount + " Fast Count: " + fastCount);

    }
}
