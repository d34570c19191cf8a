/*
 * Keeps one lazily created manager that holds the current and previous game state, the play mode
 * and the player profile, and maps a game state to its scene name by its position in a table.
 * Initialize must run before Player is read. It creates the profile, applies cheat and
 * first-launch resets, and sets up unlocks and upgrades. It then loads the saved profile over
 * those defaults.
 */
using System;
using UnityEngine;


public class GameManager : object
{
    public static string szLowResSceneSuffix = "_lowres";
    /// <summary>
    /// GetLevelName indexes this array with the numeric value of an eGameState, so each name must
    /// sit at the position equal to its state's value. Inserting or reordering entries shifts every
    /// later mapping.
    /// </summary>
    public static string[] arSceneNames = new string[]{ 
        "main_menu",        
        "select_vehicle",         
        "upgrade_vehicle",        
        "select_course",            
        "congratulations",         
        "drift_battle",         
        "game_options",       
        "leaderboards",           
        "multiplayer",              
        "race_results" ,        
        "shop",        
        "extra",            
        
        "dummy_loader" , 
        "tutorial" , 
        "upgrade"  , 

        "track_1"  ,
        "track_2"  , 
        "track_3"  , 
        "track_4"  , 
        "track_5"  , 
        "track_6"  , 
        "track_7"  , 
        "track_8"  , 
        "track_9"  , 
        "track_10" ,
        "track_11" ,
        "track_12" 
    };



    private static GameManager INSTANCE = null;
    /// <summary>
    /// Created on first read and shared afterwards; being a plain object rather than a
    /// MonoBehaviour, it is not tied to any scene.
    /// </summary>
    public static GameManager Instance
    {
        get
        {

            if (INSTANCE == null)
            {
                INSTANCE = new GameManager();
            }

            return INSTANCE;
        }
    }



    private PlayerProfile m_PlayerProfile = null;
    
    private eGameState m_CurrentGameState = eGameState.gamestate_none;
    public eGameState GameState
    {
        get { return m_CurrentGameState; }
        set { m_CurrentGameState = value; }
    }

    private eGameState m_PreviousGameState = eGameState.gamestate_none;
    public eGameState GamePrevState
    {
        get { return m_PreviousGameState; }
        set { m_PreviousGameState = value; }
    }   


    private ePlayMode m_PlayMode = ePlayMode.playmode_none;
    public ePlayMode PlayMode
    {
        get { return m_PlayMode; }
        set { m_PlayMode = value; }
    }

    public PlayerProfile Player
    {
        get { return m_PlayerProfile; }
    }


    public bool IsPlaymodeWithOpponent()
    {
        return ( m_PlayMode == ePlayMode.playmode_multiplayer || 
                 m_PlayMode == ePlayMode.playmode_tournament  );
    }
    
	
	/// <summary>
	/// Packs device class and play mode into one number with five slots per device class: device
	/// class 2 with play mode value 3 gives 2*5+3 = 13. Pairs stay distinct only while play mode
	/// values lie in 0 to 4.
	/// </summary>
	public int GetDevicePlaymodeOffset(){
		return (int) CONST.DEVICE_CLASS*5 + (int) m_PlayMode;
	}
	
	
    /// <summary>
    /// A state whose value is negative or not below the array length throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static string GetLevelName(eGameState state)
    {
        return arSceneNames[(int)state];
    }


    public void Initialize()
    {

        m_PlayerProfile = new PlayerProfile();

        if (CHEATS.RESET == 1){
            Player.Reset();
            GameUtil.MarkGreen();
            GameUtil.UpdateCache();
        }

        if (CONST.APP_RUN_COUNT == 1 || CHEATS.FRESH_INSTALL == 1)
        {
            UNLOCKING.SetFreshProfile();
            CAR_CUSTOMIZATION.SetFreshProfile();
            Player.SetFreshAccount();
        }

        UNLOCKING.Initialize();

        UPGRADES.InitValues();
        m_PlayerProfile.LoadProfile();    // loads cash over UNLOCKING.SetFreshProfile() values.
		
		if(CHEATS.UNLOCK_EVERYTHING == 1){
			UNLOCKING.UnlockAll();
		}



        // A lite start is switched to the stored GAME_SETTINGS.AppType, which
        // IAPController.TryUpgrade sets to full after the upgrade purchase.
        if (CONST.APP_TYPE == eAppType.lite)
            CONST.APP_TYPE = GAME_SETTINGS.AppType;

        Debug.Log("App Version type: " + CONST.APP_VERSION_TYPE + " App type: " + CONST.APP_TYPE);

    }

    private void TestCases()
    {
        CHEATS.UnlockUpgradeByCategory(eUpgradeCategory.Performance);
    }

}
