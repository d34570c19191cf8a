/*
 * Runs one race scene from load to results for tutorial, tournament and multiplayer modes. Awake
 * prepares the singleton, music object, track quality, camera and, in multiplayer, a TimeManager
 * and SmartFox listeners; once the HUD controller reports it is initialized, the level is parsed
 * and the intro starts. A chain of Invoke-timed steps (StartSequence1 to 4) creates the cars,
 * swaps fades and starts the countdown, and event-dispatcher callbacks then move gameCurrentState
 * through running, paused and finished. On finish it records session stats and, in multiplayer,
 * waits for the opponent's result. It then fades out, puts the cars back at the start, plays their
 * recordings as a replay and finally loads the results scene, while Update streams player
 * snapshots to the opponent and most incoming remote messages pass through SyncMMData.
 */
using UnityEngine;
using System.Threading;
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;
using Sfs2X.Entities;

/// <summary>
/// Scene-level singleton: GetInstance returns the instance stored by the first Awake, and a later
/// copy removes its own GameObject.
/// </summary>
public class GameController : MonoBehaviour
{
    public  GameObject   lapGo;
    public  GameObject   midLapGo;
    private HUDController hudController;
    /// <summary>
    /// Master state read by SyncMMData, Update, SanityCheckforOnlineMM and DisconnectFromOnline to
    /// decide whether remote messages, snapshot sending and disconnect handling apply; it is
    /// written by the intro and sequence chain and by the event callbacks.
    /// </summary>
    private GameState gameCurrentState;
    // Name of the current level/arena
    private string currentLevelName;

    // Player instance reference
    private carController aPlayerRef;

    // AI instance reference
    private AICar aAICarRef;

    // remote player instance reference
    private carRemote aRemoteCarRef;

    public ReplayCameraController m_replayCameraController;
    /// <summary>
    /// In tournament mode CreatePlayer replaces this with Random.Range(0,2), so it becomes one of
    /// the first two eReplayType values; InitPlayerPosition and InitAIPosition map Follower and AI
    /// to opposite start positions, so the player and the AI car never share one.
    /// </summary>
    public eReplayType m_replayType =  eReplayType.AI;

    //Start position
    private GameObject startposition_1;
    private GameObject startposition_2;

    /// <summary>
    /// Set in Awake only for online multiplayer; several send methods fetch it again from
    /// OnlineConnectionManager before sending.
    /// </summary>
    private SmartFox smartFox;
    /// <summary>
    /// Time.time of the last remote user-variable update or remote transform message;
    /// SanityCheckforOnlineMM measures silence from this value.
    /// </summary>
    private float m_lastRemoteResponse     = 0f;

    /// <summary>
    /// These lists are filled through the public Add methods below in call order, with no duplicate
    /// filtering.
    /// </summary>
    private ArrayList spawnPoints          = new ArrayList();
    private ArrayList checkPoints          = new ArrayList();
    private ArrayList introPoints          = new ArrayList();
    private ArrayList replayPoints         = new ArrayList();
    private ArrayList lapPoints            = new ArrayList();
    private ArrayList dynamicObjects       = new ArrayList();

    GameObject     gameMusicGO;
    private GameManager m_managerInstance;
    private GameObject blackScreen;
    private bool isInit = false;

    /// <summary>
    /// Seconds of remote silence tolerated before SanityCheckforOnlineMM disconnects.
    /// </summary>
    private float m_maxWaitedTime = 10;
    /// <summary>
    /// The sanity check first runs 40 s after StartSequence2 and then every 20 s; with a last
    /// response at t=50 and checks at t=60 and t=80, the first sees exactly 10 s (not more than 10)
    /// and the second sees 30 s and disconnects.
    /// </summary>
    private float m_onlineMMCheckDelay = 40.0f;
    private float m_onlineMMCheckInter = 20.0f;
    /// <summary>
    /// One-shot guard shared by onPeerDisconnect and DisconnectFromOnline, so the pause and the
    /// disconnect alert happen at most once per scene.
    /// </summary>
    private bool m_alreadyDisconnected = false;
    /// <summary>
    /// Set by PlayReplayMusic; once true, the track-finished callback stops choosing a random race
    /// track.
    /// </summary>
    private bool stopBGMusic;
    private GameIntro m_introInstance;
    private bool opponentIntroStarted = false;
    //Fade In object in the start
    /// <summary>
    /// The fade in.
    /// </summary>
    GameObject fadeIn;
    GameObject fadeOut;

    String[] musicTrack = {"track01", "track02", "track03", "track04", "track05", "track06"};
    /// <summary>
    /// Set when the opponent's count_down message arrives; in multiplayer StartSequence4 waits at
    /// CountDownStart until it is true.
    /// </summary>
    public bool opponentCountDown = false;
    /// <summary>
    /// Set when a remote pause message pauses the game and cleared by OnGameResume.
    /// </summary>
    private bool pausedByRemote = false;

    private bool   musicPausedByiPod = false;
    private int    mmScheduleCallBack = 30 ;
    /// <summary>
    /// Opponent's remaining race time from its end_game message, used only to break a score tie in
    /// PrepareForEnding.
    /// </summary>
    private int    opponentTimeLeft = 0;
    /// <summary>
    /// Set once by the first end_game message; OnGameEnd in multiplayer does not move on to the
    /// ending until it is true.
    /// </summary>
    private bool   opponentHasFinished = false;
    /// <summary>
    /// The end event is kept because PrepareForEnding and EndReset run later, through Invoke or a
    /// remote message, without an argument.
    /// </summary>
    DMEvent        lastEvt;
    /// <summary>
    /// Guards the replay_done message so EndSequence3 is triggered by the opponent only once.
    /// </summary>
    private bool   opponentReplayDone = false;
    /// <summary>
    /// Frame counter and accumulated time for the 30-frame average in Update; m_avgFrameTime holds
    /// 1/30 s until the first 30 frames have passed.
    /// </summary>
    private int    m_frameCount =0;
    private float  m_totalTime  = 0.0f;
    private float  m_avgFrameTime = ( 1.0f / 30.0f );
    /// <summary>
    /// Real-time countdown to the next snapshot send; mm_updateInterval defaults to 1/15 s, about
    /// 0.067 s, or roughly 15 snapshots per second.
    /// </summary>
    private float  m_syncTimeLeft = ( 1.0f / 15.0f );
    private float  mm_updateInterval = ( 1.0f / 15.0f );

    /// <summary>
    /// Reused for every UDP snapshot; SendSnapShot removes the old payload key before putting the
    /// new string.
    /// </summary>
    private ISFSObject syncData = new SFSObject ();
    #region Singleton


    
    private static GameController instance = null;

    public static GameController GetInstance()
    {
        return instance;
    }

    #endregion

    #region Unity Normal Methods

    void Awake ()
    {
        // Only the first instance sets the static reference and creates the music object.
        if (instance == null) 
        {
            instance = this;

            // Music plays through the AudioSource on this separate GameObject;
            // loadAudioFileAtPath, OnGamePause and OnGameResume all use it.
            gameMusicGO = new GameObject ("InGameMusic");
            //Add audio source
            gameMusicGO.AddComponent ("AudioSource");
        }
        else
        {
            Destroy(gameObject);
        }

        // Cached here; its PlayMode decides the multiplayer paths in Awake, StartSequence3,
        // StartSequence4 and Update.
        m_managerInstance = GameManager.Instance;

        //Stop UI music
        if(UISoundController.GetInstance()){
            UISoundController.GetInstance().StopUIMusic();
        }

        //Renaming game object
        gameObject.name = this.GetType().ToString();

        //Get access to the cheat menu
        GameObject cheatObject = GameObject.Find("CHEATS");
        // ApplyCheats is called here, before global and track setup, and once more after track
        // properties and camera mode have been set below.
        if(cheatObject){
            cheatObject.GetComponent<CHEATS>().ApplyCheats();
        }

        // Global init runs only while CONST.isGlobalInit is false; the saved track index is then
        // compared with the scene actually loaded and the scene wins, so a saved 2 against a scene
        // mapping to 4 sets TRACK_TYPE to 4 and logs a warning.
        if (!CONST.isGlobalInit) {
            CONST.InitGlobal ();
            //Make sure the track index is the same as the loaded scene, this is very important for rendering and assets loading
            int loadedIndex = (int)CONST.TRACK_TYPE;
            if( loadedIndex != (int)TRACKS.GetTrackFromSceneName(Application.loadedLevelName))
            {
                loadedIndex = (int)TRACKS.GetTrackFromSceneName(Application.loadedLevelName);
                Debug.LogWarning("Loaded scene name and saved track index are not in sync ... Overwritting PlayerPrefsExt index to " + loadedIndex.ToString());
                CONST.TRACK_TYPE = (eTrack)loadedIndex;
            }

        }
        //Now applying the quality assets instead .. this will override the track properties if there is no high res
        if( !QUALITY_SPECS.HasLowResTrack ()){
            int cTrackIndex = TRACKS.GetCurrentNumberInTrackName ();
            GameObject cRoot = GameObject.Find ("rootenv");
            if( !cRoot ){
                Debug.LogError ("Cannot find environment in this level!");
            }
            TRACKS_QUALITY.ApplyTrackQuality (ref cRoot, cTrackIndex);
        }

        //Init track properties according to (track type and difficulty)
        //Init agent : ai with agent instance
        TRACKS.InitTrackProperties (CONST.TRACK_TYPE , GAME_SETTINGS.GameDifficulty);

        //Init camera
        GameObject camObject = GameObject.Find ("Main Camera");
        camObject.camera.cullingMask = 890243073;
        //Read the camera position from player prefs
        CONST.InitCameraProperty ((eCameraMode)PlayerPrefsExt.GetInt (CONST.KEY_CAMERA_LEVEL, 1));

        //apply cheat menu
        if(cheatObject){
            cheatObject.GetComponent<CHEATS>().ApplyCheats();
        }

        //Init MM based on selection
        if (m_managerInstance.PlayMode == ePlayMode.playmode_multiplayer) {

            // Multiplayer gets a TimeManager on its own GameObject; HandleServerTime feeds it
            // server time and AdjustMMSyncInterval reads its average ping.
            GameObject timerObject = new GameObject("NtTimer");
            TimeManager ntt = timerObject.AddComponent(typeof(TimeManager)) as TimeManager;
            ntt.Init();

            if (CONST.MM_TYPE == eMMType.online) {
                smartFox = OnlineConnectionManager.INSTANCE.Connection;
                // Only the online matchmaking type registers SmartFox listeners; OnDisable removes
                // them under the same two conditions.
                RegisterSmartFoxEvent ();
            }
        }

        //Start a black screen, This is a temporarily solution before the intro
        //BlackScreen
        blackScreen = (GameObject)Instantiate(Resources.Load("Prefabs/UI/Effects/FADE_IN_1280"));
        // The black screen is kept as a static cover that does not fade. It is removed one second
        // into the intro by CleanUpBlackScreen.
        FadeIn fadeIn = blackScreen.GetComponent<FadeIn>();
        fadeIn.enabled = false;
    }

    /// <summary>
    /// Runs once, either from Start or from Update, whichever first sees the HUD controller
    /// initialized; setting isInit at the end stops Update from calling it again.
    /// </summary>
    void StartAfterHUDController()
    {
        currentLevelName = Application.loadedLevelName;

        // Add AI path controller
        gameObject.AddComponent("AIPathController");

        // Create level parser
        LevelParser level = (LevelParser)gameObject.AddComponent("LevelParser");
        // The parser receives this controller; setupLevel is called before setupCheckpoints, and
        // both come before the intro starts.
        level.setupLevel(this, currentLevelName);

        level.setupCheckpoints();
        // Do game intro sequence
        StartGameIntro();

        // Random.Range with int arguments excludes the upper bound, so the index is 0 to 5 across
        // the six musicTrack entries.
        string fileName = musicTrack[UnityEngine.Random.Range(0, musicTrack.Length)] ;
        PlayMusic(fileName);
        isInit = true;
    }

    // Use this for initialization
    void Start ()
    {
        //This'll speed up the shader warm-up. However,
        // using it at the beginning of a level can cause a hiccup.
        // Fix it by calling it at a less-busy time,
        // such as during a loading screen or behind a menu.
        Shader.WarmupAllShaders ();
        
        //HACK: To avoid bad initialization in the hudcontroller, It doesn't enter Awake before this Start is called
        //Need to manually call it .. even it will be called again!!!
        hudController = HUDController.GetInstance();

        // When the HUD is not ready yet, Update keeps polling hudController.isInit each frame and
        // returns early until it is.
        if (hudController.isInit)
            StartAfterHUDController();
    }
    #endregion
    #region Simple Online MultiPlayer

    /// <summary>
    /// Connection loss, user-variable updates and extension responses carry the entire online
    /// exchange with the opponent.
    /// </summary>
    private void RegisterSmartFoxEvent ()
    {

        smartFox.AddEventListener (SFSEvent.CONNECTION_LOST, OnConnectionLost);
        smartFox.AddEventListener (SFSEvent.USER_VARIABLES_UPDATE, OnUserVariableUpdate);
        smartFox.AddEventListener (SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }
    #endregion

    void OnEnable()
    {
        Prime31.EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
        // GAME_ENDED, GAME_TIME_UP and PRACTICE_END all go to OnGameEnd, which branches on
        // evt.Type; OnDisable must remove exactly the same pairs.
        EventDispatcherManager.GetInstance().addEventListener(DMEvent.GAME_STARTED, OnGameStart);
        EventDispatcherManager.GetInstance().addEventListener(DMEvent.GAME_ENDED, OnGameEnd);
        EventDispatcherManager.GetInstance().addEventListener(GameEvent.GAME_TIME_UP, OnGameEnd);
        EventDispatcherManager.GetInstance().addEventListener(GameEvent.PRACTICE_END, OnGameEnd);
        EventDispatcherManager.GetInstance().addEventListener(GameEvent.PAUSE_GAME, OnGamePause);
        EventDispatcherManager.GetInstance().addEventListener(GameEvent.RESUME_GAME, OnGameResume);
    }

    void OnDisable()
    {
        Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
        EventDispatcherManager.GetInstance().removeEventListener(DMEvent.GAME_STARTED, OnGameStart);
        EventDispatcherManager.GetInstance().removeEventListener(DMEvent.GAME_ENDED, OnGameEnd);
        EventDispatcherManager.GetInstance().removeEventListener(GameEvent.GAME_TIME_UP, OnGameEnd);
        EventDispatcherManager.GetInstance().removeEventListener(GameEvent.PRACTICE_END, OnGameEnd);
        EventDispatcherManager.GetInstance().removeEventListener(GameEvent.PAUSE_GAME, OnGamePause);
        EventDispatcherManager.GetInstance().removeEventListener(GameEvent.RESUME_GAME, OnGameResume);
        // SmartFox listeners are cleared only under the same multiplayer-online condition used
        // when Awake registered them.
        if(GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer &&  CONST.MM_TYPE == eMMType.online){
            smartFox.RemoveAllEventListeners();
        }
    }

    public void onPeerDisconnect(string peerId){
        UnityEngine.Debug.Log("GameController -> onPeerDisconnect-> " + peerId);
        // Ignored once the ending sequence has started or a disconnect was already handled;
        // otherwise the game is paused and the alert is shown, and alertButtonClicked handles the
        // button.
        if(gameCurrentState != GameState.GameEnding && ! m_alreadyDisconnected ){
            m_alreadyDisconnected = true;
            OnGamePause(new DMEvent(GameEvent.PAUSE_GAME));
            Prime31.EtceteraAndroid.showAlert( Language.Get("text_disconnected"), Language.Get("mm_peer_disconnected"), "OK" );
        }
    }

    /// <summary>
    /// Leaving through the disconnect alert goes back to the multiplayer scene. timeScale is
    /// restored here to normal speed (1) because a disconnect may have left it at 0.
    /// </summary>
    private void alertButtonClicked( string text )
    {
        Debug.Log( "alert button clicked: " + text );
        // The HUD is hidden before the multiplayer scene is loaded.
        CleanUpLevel();
        Time.timeScale = 1f;
        PopUpController.INSTANCE.HidePopup();
        // load next level --> its the same like we are trying with back button
        string cLevelName = GameManager.GetLevelName (eGameState.gamestate_multiplayer);
        // The game state is set before the loading coroutine starts so the next scene sees the
        // multiplayer state.
        GameManager.Instance.GameState = eGameState.gamestate_multiplayer;
        StartCoroutine( LevelLoading.INSTANCE.LoadLevelByName( cLevelName ) );
    }
    // Target of AudioPlayer:audioPlayerDidFinishPlayingEvent event
    void audioPlayerDidFinishPlayingEvent()
    {
        // During the race a finished track is followed by another random one; once stopBGMusic is
        // set, only the replay state restarts the replay track.
        if( !stopBGMusic)
        {
            String fileName = musicTrack[UnityEngine.Random.Range(0, musicTrack.Length)] ;
            PlayMusic(fileName);
        }
        else if (gameCurrentState == GameState.GameReplay) {
            PlayMusic("replay");
        }
    }

    void PlayMusic(string fileName)
    {
        // With the music cheat flag off, no clip is loaded at all, for race and replay music
        // alike.
        if(!CHEATS.s_hasMusic){
            return;
        }

        loadAudioFileAtPath("Audio/music/" + fileName);
    }

    void loadAudioFileAtPath( string file )
    {
        // Clips load from Resources by path, and the volume is 60% of the music setting, so a
        // MusicVolume of 0.5 plays at 0.3.
        gameMusicGO.audio.clip = Resources.Load( file, typeof( AudioClip ) ) as AudioClip;
        gameMusicGO.audio.volume = GAME_SETTINGS.MusicVolume * 0.6f;
        gameMusicGO.audio.loop = true;
        gameMusicGO.audio.Play();
    }

    #region Audio Events
    public void PlayReplayMusic(){
        // The flag is set before playing so the finished-track callback will not switch back to
        // race music.
        stopBGMusic = true;
        //Stop current track
        PlayMusic("replay");
    }
    #endregion

    #region Simple Online MultiPlayer
    public void  CleanUpLevel (){
        hudController.HideAll();
    }

    /// <summary>
    /// Entry point of the intro: state becomes GameIntro, the GameIntro component is added, and the
    /// static black screen from Awake is destroyed one second later.
    /// </summary>
    public    void      StartGameIntro ()
    {
        // Update game's master state
        gameCurrentState = GameState.GameIntro;

        // Create intro component
        // Invoke with delay then, Sequence 1 can be started afterward
        m_introInstance = (GameIntro)gameObject.AddComponent("GameIntro");

        //Clear black screen
        Invoke("CleanUpBlackScreen", 1.0f);
    }

    void CleanUpBlackScreen( ){
        Destroy(blackScreen);
    }

    public    void      StartSequence1 ()
    {

        // Any banner ad is closed when a mediation controller is implemented, before the race
        // visuals begin.
        if (RRPlugin.RRPlugins.GetInstance().MediationController.IsImplemented())
        {
            RRPlugin.RRPlugins.GetInstance().MediationController.CloseBannerAd();
        }
        // Update game's master state
        gameCurrentState = GameState.GameWaiting;

        //Setup Camera intro
        hudController.CinematicGO.SendMessage("DoWideOut");

        //Start fade in the cam
        fadeIn = (GameObject)Instantiate(Resources.Load("Prefabs/UI/Effects/FADE_IN_1280"));

        //Given the time to load the track
        //Delay all events happening on the beginning like countdown and creating the player
        if( CHEATS.s_skipCountDown ){
            // The skip-countdown cheat removes the 3 s delay before StartSequence2.
            Invoke("StartSequence2", 0.0f);
        }else{
            Invoke("StartSequence2", 3.0f);
        }
    }


    /// <summary>
    /// Creates the cars behind the fade: the player always, an AI car in tournament mode, a remote
    /// car in multiplayer, and no opponent in other modes.
    /// </summary>
    public    void      StartSequence2 ()
    {
        //Create player
        hudController.CinematicGO.SetActiveRecursively(false);

        CreatePlayer();

        if (GameManager.Instance.PlayMode == ePlayMode.playmode_tournament) {
            CreateAICar();
        } else if (GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer) {
            CreateRemoteCar ();

            if (CONST.MM_TYPE == eMMType.online) {
                // Online matches start the repeating silence check here, once the remote car
                // exists.
                InvokeRepeating ("SanityCheckforOnlineMM", m_onlineMMCheckDelay, m_onlineMMCheckInter);
            }
        }
        //Show UI controllers
        hudController.ShowHUD();

        // The fade-out replaces the fade-in created in StartSequence1; StartSequence4 destroys it
        // once the countdown may begin.
        fadeOut = (GameObject)Instantiate(Resources.Load("Prefabs/UI/Effects/FADE_OUT_1280"));
        Destroy (fadeIn);

        //This is waiting time for the fading event and start the count down right after.
        if( CHEATS.s_skipCountDown ){
            Invoke("StartSequence3", 0.0f);
        }else{
            Invoke("StartSequence3", 5.0f);
        }
        //Start counting the start time
        SESSION.START_TIME = Time.time;
    }

    public    void      StartSequence3 ()
    {
        //Inform Remote opponent
        if (m_managerInstance.PlayMode == ePlayMode.playmode_multiplayer) {
            // The opponent is told first, then StartSequence4 tries to begin the countdown and may
            // have to wait for the reply.
            SendStartCountDownRequest ();
        }

        StartSequence4();
    }


    //Make the start the 
    public    void StartSequence4 ()
    {
        // Update game's master state
        gameCurrentState = GameState.CountDownStart;

        //Add wait sit check for the opponent
        if (m_managerInstance.PlayMode == ePlayMode.playmode_multiplayer && opponentCountDown == false) {
            // Until the opponent's count_down arrives this returns with the state left at
            // CountDownStart; SyncMMData calls StartSequence4 again on arrival, and if the message
            // came earlier the flag is already set and the countdown starts at once.
            return;
        }

        //Destory fade out
        Destroy(fadeOut);
        // After this the game becomes GameRunning through the GAME_STARTED event handled by
        // OnGameStart.
        gameCurrentState = GameState.GameCountDown;

        //Start counting to start game
        hudController.StartCountDown();
    }
    #endregion

    #region Level generation methods

    /// <summary>
    /// Registration methods below only append to their lists; order of addition is order of use.
    /// </summary>
    public void AddSpawnPoint(GameObject p)
    {
        spawnPoints.Add(p);
    }

    public void AddCheckPoint(GameObject p)
    {
        checkPoints.Add(p);
    }

    public void AddIntroPoint(GameObject p)
    {
        introPoints.Add(p);
    }

    public void AddReplayPoint(GameObject p)
    {
        replayPoints.Add(p);
    }

    public void AddLapPoint(GameObject p)
    {
        lapPoints.Add(p);
    }

    public void AddDynamicObject(GameObject p)
    {
        dynamicObjects.Add(p);
    }

    /// <summary>
    /// Start markers are read by InitPlayerPosition, InitAIPosition and CreateRemoteCar, so both
    /// must be set before StartSequence2 runs.
    /// </summary>
    public GameObject StartPosition1
    {
        get{ return startposition_1; }
        set{ startposition_1 = value; }
    }

    public GameObject StartPosition2
    {
        get{ return startposition_2; }
        set{ startposition_2 = value; }
    }

    /// <summary>
    /// These properties return the live lists, so changes made by callers affect this controller
    /// directly.
    /// </summary>
    public ArrayList IntroPointList
    {
        get { return introPoints; }
    }

    public ArrayList Checkpoints
    {
        get { return checkPoints; }
    }

    public ArrayList ReplayPointList
    {
        get { return replayPoints; }
    }

    public ArrayList LapPointList
    {
        get { return lapPoints; }
    }
    #endregion
    #region Reset Level To Nearest Spawn Point
    /// <summary>
    /// Linear scan by squared distance, which avoids square roots; with spawn points at squared
    /// distances 25 and 9 the second wins, ties keep the earlier point, and with no spawn points
    /// the player is moved to this controller's own GameObject.
    /// </summary>
    public void ResetToNearestSpawnPoint()
    {
        GameObject shortest = gameObject;
        GameObject p;
        Vector3 dist;

        Vector3 playerPos = aPlayerRef.transform.position;
        float shortestSqMag = Mathf.Infinity;
        for (int i = 0; i < spawnPoints.Count; i++)
        {
            p = (GameObject)spawnPoints[i];
            dist = p.transform.position - playerPos;
            float distSqMag = dist.sqrMagnitude;
            if(distSqMag < shortestSqMag)
            {
                shortest = p;
                shortestSqMag = distSqMag;
            }
        }

        aPlayerRef.transform.position = shortest.transform.position;
        aPlayerRef.transform.rotation = shortest.transform.rotation;
    }

    public void ResetDynamicObjects()
    {
        foreach (GameObject x in dynamicObjects)
        {
            // Each registered dynamic object must carry a TransformResetter component.
            x.GetComponent<TransformResetter>().ResetTransform();
        }
    }
    #endregion

    #region private methods (Inits)

    /// <summary>
    /// Chooses the start marker by priority: AI-recording debug modes first, then multiplayer by
    /// session role, then tournament by m_replayType, otherwise start position 1; only x and z are
    /// copied and y is set to 0.001.
    /// </summary>
    private void InitPlayerPosition(){
        // Set level start position and orientation
        if( CHEATS.s_debugMode == eDebugMode.RecordingAI_Leader ){
            //init leader pos
            aPlayerRef.transform.position	= new Vector3(startposition_1.transform.position.x, 0.001f,startposition_1.transform.position.z);
            aPlayerRef.transform.rotation	= startposition_1.transform.rotation;
        }else if( CHEATS.s_debugMode == eDebugMode.RecordingAI_Follower ){
            //init follower pos
            aPlayerRef.transform.position	= new Vector3(startposition_2.transform.position.x, 0.001f,startposition_2.transform.position.z);
            aPlayerRef.transform.rotation	= startposition_2.transform.rotation;
        }else if(GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer){

            if(CONST.SESSION_MODE == eSessionMode.leader){
                aPlayerRef.transform.position	= new Vector3(startposition_1.transform.position.x, 0.001f,startposition_1.transform.position.z);
                aPlayerRef.transform.rotation	= startposition_1.transform.rotation;
            }else {
                aPlayerRef.transform.position	= new Vector3(startposition_2.transform.position.x, 0.001f,startposition_2.transform.position.z);
                aPlayerRef.transform.rotation	= startposition_2.transform.rotation;
            }
        }else if( GameManager.Instance.PlayMode == ePlayMode.playmode_tournament){
 
            // A tournament m_replayType other than Follower or AI leaves the position unchanged,
            // while the velocities below are still cleared.
            if(m_replayType == eReplayType.Follower){
                aPlayerRef.transform.position	= new Vector3(startposition_1.transform.position.x, 0.001f,startposition_1.transform.position.z);
                aPlayerRef.transform.rotation	= startposition_1.transform.rotation;
            }else if( m_replayType == eReplayType.AI){
                aPlayerRef.transform.position	= new Vector3(startposition_2.transform.position.x, 0.001f,startposition_2.transform.position.z);
                aPlayerRef.transform.rotation	= startposition_2.transform.rotation;
            }
        }else{
            aPlayerRef.transform.position	= new Vector3(startposition_1.transform.position.x, 0.001f,startposition_1.transform.position.z);
            aPlayerRef.transform.rotation	= startposition_1.transform.rotation;
        }

        // Stop velocity and angular velocity
        aPlayerRef.rigidbody.velocity = Vector3.zero;
        aPlayerRef.rigidbody.angularVelocity = Vector3.zero;
    }

    private void CreatePlayer(){
        //Create car player
        GameObject player = CAR_SPECS.CreatePlayerCarPrefab ();

        // Get the player car controller instance
        SetPlayer (player.GetComponent (typeof(carController)) as carController);


        //Random Start postion in the Tournament
        //--------------------------------------------
        if(GameManager.Instance.PlayMode == ePlayMode.playmode_tournament){
            // Randomized before positioning so that the player's start and the AI car's copied
            // replay type agree.
            m_replayType = (eReplayType)UnityEngine.Random.Range(0,2) ;
        }

        InitPlayerPosition();

    }

    private void InitAIPosition( ){

        // The AI uses the opposite mapping from InitPlayerPosition, so with the same m_replayType
        // it always takes the other marker.
        if( aAICarRef.m_replayType == eReplayType.Follower){
            aAICarRef.transform.position	= new Vector3(startposition_2.transform.position.x, 0.001f,startposition_2.transform.position.z);
            aAICarRef.transform.rotation	= startposition_2.transform.rotation;
        }else if( aAICarRef.m_replayType == eReplayType.AI){
            aAICarRef.transform.position	= new Vector3(startposition_1.transform.position.x, 0.001f,startposition_1.transform.position.z);
            aAICarRef.transform.rotation	= startposition_1.transform.rotation;
        }
        
        // Stop velocity and angular velocity
        aAICarRef.rigidbody.velocity = Vector3.zero;
        aAICarRef.rigidbody.angularVelocity = Vector3.zero;
    }

    private void CreateAICar(){
        //Skip if in Debug mode
        if( CHEATS.s_debugMode == eDebugMode.RecordingAI_Follower || CHEATS.s_debugMode == eDebugMode.RecordingAI_Leader){
            // In AI-recording debug modes no AI car is created and aAICarRef stays null; every
            // caller checks it before use.
            return;
        }

        //--------------------------------------------
        // Create AI component 
        GameObject aiObj = CAR_SPECS.CreateAICarPrefab ();

        aAICarRef = aiObj.GetComponent (typeof(AICar)) as AICar;
        aAICarRef.m_replayType = m_replayType;
        // The AI replays a recording chosen by the same replay type, skips its idle start frames
        // and stays paused until OnGameStart reaches it.
        aAICarRef.m_replayer.ReadReplay( m_replayType );
        aAICarRef.m_replayer.SkipIdleFrames();
        aAICarRef.m_replayer.pause();
        InitAIPosition();
    }
    
    private void CreateRemoteCar(){

        //Create Remote car
        GameObject aRemoteCar = null;

        // When the cheat forces multiplayer, the remote car is the second entry of the unlock
        // order with a random costume and color index 0; otherwise it follows the opponent's
        // choices stored in ConnectionManager.
        if (CHEATS.s_forcePlayMode == ePlayMode.playmode_multiplayer )
        {
            //Default Testing car
            eCarType cCar = CAR_SPECS.GetCarUnlockOrder(1);
            aRemoteCar = CAR_SPECS.CreateRemoteCarPrefab (cCar,CAR_CUSTOMIZATION.GetRandomCostume() , 0);
        }
        else
        {
            eCarType cCar = CAR_SPECS.GetCarUnlockOrder(ConnectionManager.INSTANCE.RemoteCarIndex);
            aRemoteCar = CAR_SPECS.CreateRemoteCarPrefab (
            cCar, ConnectionManager.INSTANCE.RemoteCarCostume, ConnectionManager.INSTANCE.RemoteCarColorIndex);
            ConnectionManager.INSTANCE.Log("Reomte Player Car : "+ cCar +  ConnectionManager.INSTANCE.RemoteCarCostume.ToString());
        }

        // Set level start position and orientation
        if(CONST.SESSION_MODE == eSessionMode.leader){
            aRemoteCar.transform.position	= new Vector3(startposition_2.transform.position.x, 0.001f,startposition_2.transform.position.z);
            aRemoteCar.transform.rotation	= startposition_2.transform.rotation;
        }else {
            aRemoteCar.transform.position	= new Vector3(startposition_1.transform.position.x, 0.001f,startposition_1.transform.position.z);
            aRemoteCar.transform.rotation	= startposition_1.transform.rotation;
        }

        // Get remote car controller instance
        aRemoteCarRef = aRemoteCar.GetComponent(typeof (carRemote)) as carRemote;
        Debug.Log("aRemoteCarRef instantiated!");

    }

    private Texture LoadTexture( string fileName )
    {
        print("IN GAME: Loading Texture from -> "+fileName);
        // Resources.Load returns null when no Texture exists at the path, and the cast then yields
        // null.
        Texture textureToLoad = (Texture)Resources.Load( fileName, typeof( Texture ) );
        return textureToLoad;
    }

    #endregion

    public GameState GameCurrentState
    {
        get{ return gameCurrentState; }
        set{ gameCurrentState = value; }
    }

    public void SetPlayer(carController playerRef)
    {
        aPlayerRef = playerRef;
    }

    public carController GetPlayer()
    {
        return aPlayerRef;
    }

    public AICar GetAI()
    {
        return aAICarRef;
    }

    public carRemote GetRemoteCar()
    {
        return aRemoteCarRef;
    }

    #region state machine event callbacks
    void OnGameStart(DMEvent evt)
    {
        // The HUD timer is reset only when the drift mode stored in preferences, or the default,
        // equals DRIFT_TYPE1.
        gameCurrentState = GameState.GameRunning;
        // Start game objects executatn of state machine
        string cDriftMode = PlayerPrefsExt.GetString (CONST.KEY_DRIFT_TYPE, CONST.DEFAULT_DRIFT_TYPE);
        if (cDriftMode == CONST.DRIFT_TYPE1)
        {
            hudController.Timer.resetTime();
        }

        aPlayerRef.SendMessage("OnGameStart", evt);
        if( aAICarRef) {
            aAICarRef.SendMessage("OnGameStart", evt);
            // In tournament mode the opponent score is the AI recording's final total; in
            // multiplayer it is later overwritten from the end_game message.
            SESSION.STAT.OPPONENT_SCORE = aAICarRef.GetFinalReplayerTotalScore ();

        }
        if(aRemoteCarRef)
        {
            aRemoteCarRef.SendMessage("OnGameStart", evt);
        }
    }

    void OnGamePause(DMEvent evt)
    {
        // Pausing stops the HUD timer and music and informs the player and AI cars.
        hudController.Timer.stopTime();
        gameCurrentState = GameState.GamePaused;

        //Pass the message to Game Objects
        AudioSourceExtensions.PauseAudio(this.gameMusicGO.audio);
        aPlayerRef.SendMessage("OnGamePause",evt);
        if( aAICarRef) {
            aAICarRef.SendMessage("OnGamePause",evt);
        }

    }

    void OnGameResume(DMEvent evt)
    {
        // Resuming clears the remote-pause flag and also informs the HUD, which pause does not
        // message.
        pausedByRemote = false;
        hudController.Timer.startTime();
        gameCurrentState = GameState.GameRunning;
        //Pass the message to the other game objects
        aPlayerRef.SendMessage("OnGameResume", evt);
        hudController.SendMessage("OnGameResume", evt);
        if( aAICarRef) {
            aAICarRef.SendMessage("OnGameResume", evt);
        }

        AudioSourceExtensions.ResumeAudio(this.gameMusicGO.audio);
    }

    /// <summary>
    /// Fills the session stats at race end and compiles records; in multiplayer it then sends the
    /// score and time left to the opponent.
    /// </summary>
    public  void  UpdateScore (string evtType ){

        //End Of Session, record the data and update the user's record
        SESSION.END_TIME = Time.time;

        //read vehicle damage from carcontroller
        SESSION.STAT.VEHICLE_DMG =  (int)(Mathf.Clamp01(aPlayerRef.Damage)*100.0f) ;
        SESSION.STAT.BEST_COMBO = hudController.ComboController.BestCombo;
        SESSION.STAT.TOP_SPEED  = aPlayerRef.topSpeed;
        SESSION.STAT.LONGEST_DRIFT = hudController.ComboController.LongestDrift;
        SESSION.STAT.OFF_TRACK = aPlayerRef.offtrackCount;
        SESSION.STAT.TOTAL_DRIFT_LEN = hudController.ComboController.TotalDrift;
        
        // On time-up no time is left, the race time is the full RACE_TIME and records are compiled
        // with 0 points.
        if( evtType == GameEvent.GAME_TIME_UP ){
            SESSION.STAT.TIME_LEFT = 0;
            SESSION.STAT.RACE_TIME = (int)CONST.RACE_TIME;
            SESSION.CompileRecordsFromStats( 0 );
        }else if( evtType == GameEvent.PRACTICE_END ){
            SESSION.STAT.TIME_LEFT = 0;
            // For practice the race time is half of the elapsed seconds since START_TIME, rounded,
            // so 94 s elapsed gives 47.
            SESSION.STAT.RACE_TIME = Mathf.RoundToInt( ( SESSION.END_TIME - SESSION.START_TIME ) * 0.5f);
            SESSION.CompileRecordsFromStats( hudController.ComboController.TotalPoints );
        }else{
            SESSION.STAT.TIME_LEFT = (int)(hudController.Timer.getTime());
            SESSION.STAT.RACE_TIME = (int)(hudController.Timer.raceTime());
            SESSION.CompileRecordsFromStats( hudController.ComboController.TotalPoints );
        }

        // Play time is what was used of the race time, so a RACE_TIME of 180 with 42 s left gives
        // 138.
        SESSION.STAT.PLAY_TIME = Mathf.RoundToInt( CONST.RACE_TIME - SESSION.STAT.TIME_LEFT );

        // Send the end of the game to the opponent if multiplayer
        if (GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer) {
            SendEndGameRequest();
        }
    }

    void OnGameEnd(DMEvent evt)
    {
        //Clean up
        aPlayerRef.SendMessage("Cleanup");
        if( aAICarRef) {
            aAICarRef.SendMessage("Cleanup");
        }

        // Kept for the delayed ending steps, which run without an event argument.
        lastEvt = evt;

        gameCurrentState = GameState.GameFinished;

        // The tutorial ends here, with the state left at GameFinished and no scoring or replay.
        if (GameManager.Instance.PlayMode == ePlayMode.playmode_tutorial) {
            //Do nothing ... race is over
            return;
        }else if (evt.Type == GameEvent.GAME_TIME_UP)
        {
            hudController.OnTimeUp();
            //Get data from the game
            UpdateScore(evt.Type);

            if (GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer) {
                // The first multiplayer finisher waits here; when the opponent's end_game arrives,
                // SyncMMData sees GameFinished and calls PrepareForEnding, while the second
                // finisher already has the flag set and proceeds at once.
                if( opponentHasFinished == false){
                    //wait for opponent
                    return;
                }
                PrepareForEnding(lastEvt);
            }else{
                PrepareForEnding(lastEvt);
            }

        }else{

            hudController.OnGameFinished();
            //MM will also affected by endgame, cause, one has finished before and the second just finished
            //Get data from the game
            UpdateScore(evt.Type);

            if( GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer){
                if( opponentHasFinished == false){
                    //wait for opponent
                    return;
                }
                PrepareForEnding(lastEvt);
            }else{
                PrepareForEnding(lastEvt);
            }
        }
    }
    #endregion

    #region Start Replay Sequences
    /// <summary>
    /// Starts the timed ending chain: EndFade after 4 s, EndReset 3 s later and EndStartReplay 3 s
    /// after that, so the replay begins about 10 s after this call.
    /// </summary>
    void PrepareForEnding( DMEvent evt ) {

        //Update win state
        if(GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer){
            // Higher score wins; on equal scores more time left wins, and equal time left counts
            // as a loss, so 1200 against 1200 with 30 s against 25 s left is a win.
            if(SESSION.RECORD.TOTAL_SCORE > SESSION.STAT.OPPONENT_SCORE ){
                SESSION.STAT.PLAYER_WON = true;
            }else if( SESSION.RECORD.TOTAL_SCORE == SESSION.STAT.OPPONENT_SCORE ){
                //Calculate Time , if same succes
                if( SESSION.STAT.TIME_LEFT > opponentTimeLeft ){
                    SESSION.STAT.PLAYER_WON = true;
                }else{
                    SESSION.STAT.PLAYER_WON = false;
                }
            }else{
                SESSION.STAT.PLAYER_WON = false;
            }
        }

        //Clean Up Timer if any
        hudController.Timer.stopTime();
        // The timer is stopped and cleaned up before the cars' sounds fade out.
        hudController.Timer.cleanupTimer();


        Invoke("EndFade", 4.0f);
        aPlayerRef.carSounds.SetFadeState (eFadeState.Out);
        if( aAICarRef) {
            aAICarRef.carSounds.SetFadeState (eFadeState.Out);
        }

        if (aRemoteCarRef) {
            aRemoteCarRef.carSounds.SetFadeState (eFadeState.Out);
        }
    }

    //End Fade In - Black Screen
    void EndFade ()
    {
        //Create black screen to hide the reset operations
        fadeIn = (GameObject)Instantiate(Resources.Load("Prefabs/UI/Effects/FADE_IN_1280"));
        // The black fade-in hides the repositioning that EndReset performs 3 s later.
        Invoke("EndReset", 3.0f);
    }

    void EndReset( )
    {
        //End Game
        aPlayerRef.SendMessage("OnGameEnd", lastEvt);
        hudController.SendMessage("OnGameEnd", lastEvt);
        if(aAICarRef) {
            aAICarRef.SendMessage("OnGameEnd", lastEvt);
        }

        if (aRemoteCarRef) {
            aRemoteCarRef.SendMessage("OnGameEnd", lastEvt);
        }

        // Set position to start line
        InitPlayerPosition ();

        //Reset Effects and Lock them for replay .. replay script will enabled them!
        aPlayerRef.ResetEffects ();
        aPlayerRef.carSounds.SetMinDistance (8.0f);
        // Particles stay locked and sounds get a minimum distance of 8 until EndStartReplay
        // unlocks the particles for playback.
        aPlayerRef.isParticleLock = true;

        if( aAICarRef) {
            InitAIPosition ();
            aAICarRef.ResetEffects ();
            aAICarRef.carSounds.SetMinDistance (8.0f);
            aAICarRef.isParticleLock = true;
        }
        // The remote car is not moved here; its effects and sound settings are reset like the
        // other cars.
        if (aRemoteCarRef) {
            aRemoteCarRef.ResetEffects ();

            aRemoteCarRef.carSounds.SetMinDistance (8.0f);
            aRemoteCarRef.isParticleLock = true;
        }

        //Wait a bit ... Call again to allow Fade effect and then start replay
        Invoke("EndStartReplay", 3.0f);
    }
    /// <summary>
    /// Switches to replay: the state becomes GameReplay, music changes, fades swap, a replay camera
    /// is added and each car plays back its recording.
    /// </summary>
    void EndStartReplay()
    {
        //Update the state
        gameCurrentState = GameState.GameReplay;
        PlayReplayMusic();
        //Destroy fade in
        Destroy(fadeIn);

        //Add fade out
        fadeOut = (GameObject)Instantiate(Resources.Load("Prefabs/UI/Effects/FADE_OUT_1280"));

        //Initiate Replay Camera
        m_replayCameraController = (ReplayCameraController)gameObject.AddComponent(typeof(ReplayCameraController));

        //Start Replay
        GameObject obj = null;
        // Every replay point gets a SmoothLookAt component for the replay camera.
        for (int i = 0; i < replayPoints.Count; i++)
        {
            obj = replayPoints[i] as GameObject;
            obj.AddComponent("SmoothLookAt");
        }

        //The player record has already started for look ahead unstead of waiting to the end
        //So now, when the user now complete one lap, the record is already there and the user
        //can see the ghost himself. This will make him curious to drive good line, hopefully the
        //can make him pump his skills.

        //Start records
        aPlayerRef.recRef.startPlayback();
        aPlayerRef.carSounds.SetFadeState (eFadeState.In);
        aPlayerRef.isParticleLock = false;

        // A car whose first recorded snapshot has motorSpeed above 0.5 starts with a burnout so
        // the replay begins in motion.
        if (aPlayerRef.recRef.GetFirstPlaybackSnapshot ().motorSpeed > 0.5f) {
            aPlayerRef.DoBurnout ();
        }
        //Start AI
        if( aAICarRef) {
            aAICarRef.recRef.startPlayback();
            aAICarRef.carSounds.SetFadeState (eFadeState.In);
            aAICarRef.isParticleLock = false;

            if (aAICarRef.recRef.GetFirstPlaybackSnapshot ().motorSpeed > 0.5f) {
                aAICarRef.DoBurnout ();
            }
        }
        //Start Replay Remote
        if (aRemoteCarRef) {
            aRemoteCarRef.recRef.startPlayback ();

            if (aRemoteCarRef.recRef.GetFirstPlaybackSnapshot ().motorSpeed > 0.5f) {
                aRemoteCarRef.DoBurnout ();
            }
            aRemoteCarRef.carSounds.SetFadeState (eFadeState.In);
            aRemoteCarRef.isParticleLock = false;
        }

        //re-enable dynamic objects on replay
        // but NOT for Multiplayer. This makes the framerate choppy for Multiplayer
        if (QUALITY_SPECS.HasDynamicObjects() && GameManager.Instance.PlayMode != ePlayMode.playmode_multiplayer) {
            ResetDynamicObjects();
        }

        //Register replay callbacks
        //Replay: End Of Replay
        //The replay end Event will be fired from the record component
        //We register the component to a callback when the replay has reached the end
        EndOfReplay rec = (EndOfReplay)gameObject.AddComponent("EndOfReplay");
        rec.targetListener = this.gameObject;
        rec.targetMessage = "EndSequence3";
        //Update UI
        hudController.HideAll();

        hudController.ReplayUI.SetActiveRecursively(true);
        
        // With mediation implemented, the replay label is hidden and a banner ad is shown during
        // the replay.
        if (RRPlugin.RRPlugins.GetInstance().MediationController.IsImplemented())
        {
            hudController.ReplayUI.transform.FindChild("TEXT_REPLAY").gameObject.SetActive(false);
        }

        //Note: This is to complete the wait for the replay end event,
        //we have this delay for the fade effect
        Invoke("EndSequence2", 3.0f);

        if (RRPlugin.RRPlugins.GetInstance().MediationController.IsImplemented())
        {
            RRPlugin.RRPlugins.GetInstance().MediationController.ShowBannerAd(false, false);
        }
    }

    void EndSequence2 ()
    {
        //Remove the fade effect
        Destroy(fadeOut);
    }

    //For end of replay only
    void EndSequence3 ()
    {
        //Start the session for the end sequence
        gameCurrentState = GameState.GameEnding;

        //Add another fade the CAM
        fadeIn = (GameObject)Instantiate(Resources.Load("Prefabs/UI/Effects/FADE_IN_1280"));

        // EndSequence3 can be reached twice, from EndOfReplay and from the opponent's replay_done;
        // the scene switch follows 3 s later.
        Invoke("EndSequence4", 3.0f);
    }

    public void CloseTutorial(){

        // The HUD is hidden before the scene stored in TUTORIAL_LOADED_BY is loaded.
        CleanUpLevel();
        StartCoroutine( LevelLoading.INSTANCE.LoadLevelByName( CONST.TUTORIAL_LOADED_BY ) );

    }

    //Switch Scene
    void EndSequence4 ()
    {
        //Start the session for the end sequence
        gameCurrentState = GameState.GameEnding;

        //To Clean up !
        GC.Collect();

        // Cancels a second pending EndSequence4 queued when EndSequence3 ran twice, so the scene
        // switch happens only once.
        CancelInvoke("EndSequence4");

        CleanUpLevel();
        //Next is always the results ... for switch the results with the upgrade
        if(CONST.APP_TYPE == eAppType.lite){
            CONST.NEXT_LOADING = GameManager.GetLevelName( eGameState.gamestate_race_results );
            Application.LoadLevel(GameManager.GetLevelName( eGameState.gamestate_upgrade ));
        }else {
            Application.LoadLevel ("race_results");
        }
    }


    #endregion

    #region Comm Methods
    /// <summary>
    /// Expects a JSON object whose header and payload keys are named by eMessageKeys; a payload
    /// that is not a string arrives as null.
    /// </summary>
    private void SendReceiveMessage (String str)
    {
        //str -> has to be handlerID+json Payload
        System.Collections.Hashtable resultHT = MiniJsonExtensions.hashtableFromJson (str);

        String incomingKey = resultHT [eMessageKeys.header.ToString ()] as string;
        SyncMMData (incomingKey, resultHT [eMessageKeys.payload.ToString ()] as string);
    }

    /// <summary>
    /// Dispatches one remote message by header; each branch is guarded by the current state or a
    /// one-shot flag, so duplicate count_down, end_game and replay_done messages are ignored and
    /// pause or resume apply only in the matching state.
    /// </summary>
    private void SyncMMData (string header, string payLoadData)
    {

        if (header == eMessageTag.skip_intro .ToString ()) {
            Debug.Log ("opponentSkipIntro");
            if (gameCurrentState == GameState.GameIntro) {
                // Skip requests are passed to the intro only while the intro is running, and no
                // receiver is required.
                m_introInstance.SendMessage("SkipIntro", SendMessageOptions.DontRequireReceiver);
            }
        } else
        if (header == eMessageTag.count_down .ToString () && opponentCountDown == false) {
            
            opponentCountDown = true;
            Debug.Log ("opponentCountDown");

            // Resumes a StartSequence4 that returned early waiting for this message.
            if (gameCurrentState == GameState.CountDownStart) {
                StartSequence4 ();   
            }
        } else
        if (header == eMessageTag.pause_game .ToString ()) {
            if (gameCurrentState == GameState.GameRunning) {
                // A remote pause marks itself as remote and shows the pause menu, and only during
                // a running race.
                pausedByRemote = true;
                OnGamePause (new DMEvent (GameEvent.PAUSE_GAME));
                PauseMenuController.INSTANCE.SetVisible (true);
            }
        } else
        if (header == eMessageTag.resume_game .ToString ()) {
            if (gameCurrentState == GameState.GamePaused) {
                OnGameResume (new DMEvent (GameEvent.RESUME_GAME));
                PauseMenuController.INSTANCE.SetVisible (false);
            }
        } else
        if (header == eMessageTag.end_game .ToString () && opponentHasFinished == false) {
            // The opponent no longer reports after finishing, so the silence check is stopped.
            CancelInvoke("SanityCheckforOnlineMM");
            opponentHasFinished = true;
            Debug.Log ("opponentEndGame");


            try {
                Hashtable scoreInfo = MiniJsonExtensions.hashtableFromJson( payLoadData );
                if(scoreInfo!=null){
                    string  sScore = (string) scoreInfo["final_score"];
                    string  sTimeLeft = (string) scoreInfo["time_left"];
                    // TryParse writes 0 when a value does not parse; a missing key or a non-string
                    // value makes the cast throw, which is logged while the finished flag stays
                    // set.
                    long.TryParse( sScore , out SESSION.STAT.OPPONENT_SCORE);
                    int.TryParse( sTimeLeft , out opponentTimeLeft);
                    if(GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer){
                        ConnectionManager.INSTANCE.Log(payLoadData);
                    }
                }else{
                    Debug.Log("scoreInfo is null!");
                }


            } catch (Exception exep) {
                Debug.Log(exep.StackTrace + " Message: " + exep.Message);
            }

            // If the local player is already waiting in GameFinished, the ending starts now.
            if( gameCurrentState == GameState.GameFinished ){
                PrepareForEnding(lastEvt);
            }
            
        } else if (header == eMessageTag.replay_done .ToString () && opponentReplayDone == false) {
            
            Debug.Log ("opponentReplayDone");
            CancelInvoke("SanityCheckforOnlineMM");
            opponentReplayDone = true;
            // The opponent's finished replay ends the local replay stage too by going straight to
            // EndSequence3.
            EndSequence3();
        } else if (header == eMessageTag.timer_update .ToString ()) {
            if (gameCurrentState == GameState.GameRunning) {
                float rTime = 0f;
                // A failed parse leaves 0, which is passed to the timer; updates are used only
                // while running.
                Single.TryParse (payLoadData, out rTime);
                hudController.Timer.doUpdate (rTime);
            }
        } else if (header == eMessageTag.game_data .ToString ()) {
            // Game data goes to the remote car only once CreateRemoteCar has run.
            if (aRemoteCarRef != null) {
                aRemoteCarRef.ReceiveMessage (payLoadData);
            } else {
                Debug.Log ("aRemoteCarRef is null");
            }
        }
    }
    #endregion

    void Update ()
    {
        //HUD controller is initialized with delay because of the outside online callbacks
        if (isInit == false) {
            if(hudController.isInit){
                StartAfterHUDController();
            }else{
                return;
            }
        }


        // Average frame time over 30 frames: 30 frames in 0.5 s give about 0.0167 s per frame.
        m_frameCount ++;
        float timeDelta = Time.deltaTime;
        m_totalTime += timeDelta;

        // The frame time is averaged over 30 frames. For example, 30 frames in 0.5 s gives
        // m_avgFrameTime = 0.0167 seconds per frame.
        if (m_frameCount == 30) {
            m_avgFrameTime = m_totalTime / m_frameCount;
            m_frameCount = 0;
            m_totalTime = 0.0f;
        }

        if (m_managerInstance.PlayMode == ePlayMode.playmode_multiplayer  ) {

            // Returns while time is stopped, which also prevents the division by timeScale below
            // and stops snapshots during a disconnect freeze.
            if(Mathf.Approximately (Time.timeScale , 0.0f)){
                return;
            }

            // Dividing by timeScale turns scaled delta time back into real time, so the send rate
            // stays fixed; at timeScale 0.5 a scaled 0.008 s counts as 0.016 s.
            m_syncTimeLeft -= timeDelta / Time.timeScale;
            if (m_syncTimeLeft <= 0) {
                bool IsCollectValidData = true;
                // No snapshots during the intro, a pause or the ending, though the interval timer
                // still restarts.
                if (gameCurrentState == GameState.GameIntro ||
                    gameCurrentState == GameState.GamePaused ||
                    gameCurrentState == GameState.GameEnding) {
                    IsCollectValidData = false;
                }


                if (aPlayerRef != null && IsCollectValidData == true && aPlayerRef.recRef != null) {
                    //Only wait for the frmae update 
                    snapShot shot = aPlayerRef.recRef.GetSnapshot();
  
                    if (shot != null) {
                        Hashtable uptData = shot.SerializedJSON ();
                        // The impact velocity is added as three strings and then zeroed, so each
                        // impact is sent only once.
                        uptData.Add ("vx", aPlayerRef.v3ImpactVelocity.x.ToString ());
                        uptData.Add ("vy", aPlayerRef.v3ImpactVelocity.y.ToString ());
                        uptData.Add ("vz", aPlayerRef.v3ImpactVelocity.z.ToString ());
                        aPlayerRef.v3ImpactVelocity = Vector3.zero;
                    
                        String sJSONResults = MiniJsonExtensions.toJson (uptData);
                        SendSnapShot (sJSONResults);
                    }
                }

                // The timer is reset to the full interval rather than having the overshoot carried
                // over, so the real period is slightly longer than mm_updateInterval.
                m_syncTimeLeft = mm_updateInterval;

            }

        }


    }

    /// <summary>
    /// Chooses the snapshot interval from average ping: below 50 ms sends every 0.05 s, below 100
    /// ms every 1/15 s and otherwise every 0.1 s, so a ping of 75 gives about 15 sends per second.
    /// </summary>
    void AdjustMMSyncInterval(){
        // Without a TimeManager the current interval is kept.
        if( TimeManager.Instance == null){
            return;
        }

        double nAvgPing = TimeManager.Instance.AveragePing;
        if (nAvgPing < 50) 
        {
            mm_updateInterval = 0.05f;
        }else if( nAvgPing < 100){
            mm_updateInterval = 1.0f/ 15.0f; 
        }else{
            mm_updateInterval = 0.1f; 
        }
    }

    #region Smartfox Event Callbacks

    void OnConnectionLost (BaseEvent evt)
    {
        Debug.Log("OnConnectionLost");

        // make sure to clear smartfox reference after disconnect
        DisconnectFromOnline();
        OnlineConnectionManager.INSTANCE.ResetSmartFox();
    }

    void SanityCheckforOnlineMM(){
        
        // Silence is not judged during the intro.
        if (gameCurrentState != GameState.GameIntro) {
            float timePassed = Time.time - m_lastRemoteResponse;
            Debug.Log ("SanityCheckforOnlineMM ->" + timePassed);
            if (timePassed > m_maxWaitedTime) {

                DisconnectFromOnline ();
                Debug.Log ("smartFox.Disconnect()...");
            }
        }
    }

    void DisconnectFromOnline(){
        // Does nothing once the ending has started or a disconnect was already handled.
        if(gameCurrentState != GameState.GameEnding && ! m_alreadyDisconnected ){

            CancelInvoke("SanityCheckforOnlineMM");
            ConnectionManager.INSTANCE.Log( "Disconnected!" );
            m_alreadyDisconnected = true;

            if(aPlayerRef!=null){
                // Before StartSequence2 there is no player to pause, so time is stopped instead;
                // alertButtonClicked sets timeScale back to 1.
                OnGamePause(new DMEvent(GameEvent.PAUSE_GAME));
            }else {
                Time.timeScale = 0;
            }


            Prime31.EtceteraAndroid.showAlert( Language.Get("text_disconnected"), Language.Get("mm_peer_disconnected"), "OK" );
        }
    }
    void OnDisconnectDone(){
        // Follows the same path as pressing OK on the disconnect alert.
        alertButtonClicked ("OK");
    }

    public void OnUserVariableUpdate (BaseEvent evt)
    {
        ArrayList changedVars = (ArrayList)evt.Params ["changedVars"];
        SFSUser user = (SFSUser)evt.Params ["user"];

        // The local user's own updates are ignored unless ConnectionManager.USE_LOOP_BACK is set.
        if(user == smartFox.MySelf && ! ConnectionManager.USE_LOOP_BACK ){
            return;
        }
        m_lastRemoteResponse = Time.time;

        // The sender's header and payload user variables carry the message, which goes through the
        // same dispatch as extension messages.
        String key = user.GetVariable (eMessageKeys.header.ToString ()).GetStringValue ();
        String payload = user.GetVariable(eMessageKeys.payload.ToString ()).GetStringValue();

        SyncMMData (key, payload);

    }

    private void OnExtensionResponse (BaseEvent evt)
    {
        try {
            string cmd = (string)evt.Params ["cmd"];
            SFSObject dataObj = (SFSObject)evt.Params ["params"];

            // Every extension response is expected to carry the sender's "id"; own echoes are
            // dropped unless loop-back is on, and nothing is handled while disconnected.
            int senderID  = dataObj.GetInt("id");
            if (smartFox != null && smartFox.IsConnected) {
                if (senderID == smartFox.MySelf.Id && ! ConnectionManager.USE_LOOP_BACK  ) {
                    return;
                }

                if (cmd == "transform") {
                    if (aRemoteCarRef != null) {
                        // Among extension commands only transform messages refresh the silence
                        // timestamp, and only when a remote car exists.
                        m_lastRemoteResponse = Time.time;

                        double timeStamp = dataObj.GetLong ("timestamp");
                        ISFSObject syncData = dataObj.GetSFSObject ("snapshot");
                        string sTransform =	syncData.GetUtfString(eMessageKeys.payload.ToString());
                        aRemoteCarRef.ReceiveNetworkTransform (sTransform, timeStamp);
                    }
                } else if (cmd == "time") {
                    // Server time replies go to TimeManager rather than through SyncMMData.
                    HandleServerTime (dataObj);
                }
                else if (cmd == "skipintro") {

                    HandleSkipIntro (dataObj);
                }
                else if (cmd == "startcountdown") {
                    
                    HandleCountDown (dataObj);
                }
                else if (cmd == "endgame") {
                    //receive end game
                    HandleEndGame(dataObj );
                }
                else if (cmd == "replaydone") {
                    //receive replaydone 
                    HandleReplayDone(dataObj );
                }
            }
        } catch (Exception e) {
            // A missing key or a wrong type in any response is logged here instead of stopping the
            // game.
            Debug.Log ("Exception handling response: " + e.Message + " >>> " + e.StackTrace);
        }
    }
    #endregion

    #region SEND - RECEIVE
    public void SendSkipIntroRequest ()
    {
        if (CONST.MM_TYPE == eMMType.offline) {

            Hashtable skipIntroData = new Hashtable ();
            skipIntroData.Add (eMessageKeys.header, eMessageTag.skip_intro.ToString ());
            skipIntroData.Add (eMessageKeys.payload, "skip");


        } else {
            // With UDP the request goes to the last joined room as an extension command; otherwise
            // it is sent as header and payload user variables, which the opponent reads in
            // OnUserVariableUpdate.
            smartFox = OnlineConnectionManager.INSTANCE.Connection;
            if (OnlineConnectionManager.USE_UDP ) {
                Room lastRoom = smartFox.LastJoinedRoom;
                ISFSObject outData = new SFSObject ();
                outData.PutUtfString (eMessageKeys.payload.ToString(), string.Empty );


                //use UDP 
                ExtensionRequest request 	= new ExtensionRequest ("skipIntro", outData, lastRoom);
                smartFox.Send (request);
            } else {
                List<UserVariable> listUserVars	= new List<UserVariable>();
                listUserVars.Add(new SFSUserVariable(eMessageKeys.header.ToString(), eMessageTag.skip_intro.ToString()));
                listUserVars.Add(new SFSUserVariable(eMessageKeys.payload.ToString(), string.Empty ));
                smartFox.Send (new SetUserVariablesRequest (listUserVars));
            }
        }

    }

    public void SendStartCountDownRequest ()
    {


        if (CONST.MM_TYPE == eMMType.offline) {
            Hashtable timerData = new Hashtable ();
            timerData.Add (eMessageKeys.header, eMessageTag.count_down.ToString ());
            timerData.Add (eMessageKeys.payload, "countdown");

        } else {
            Debug.Log ("Sending Signal ");
            smartFox = OnlineConnectionManager.INSTANCE.Connection;
            if (OnlineConnectionManager.USE_UDP ) {
                Room lastRoom = smartFox.LastJoinedRoom;
                ISFSObject outData = new SFSObject ();
                // The countdown reaches the opponent's SyncMMData either way, through
                // HandleCountDown or OnUserVariableUpdate.
                outData.PutUtfString (eMessageKeys.payload.ToString (), "countdown" );


                //use UDP 
                ExtensionRequest request 	= new ExtensionRequest ("startCountDown", outData, lastRoom);
                smartFox.Send (request);
            } else {
                List<UserVariable> listUserVars	= new List<UserVariable>();
                listUserVars.Add(new SFSUserVariable(eMessageKeys.header.ToString(), eMessageTag.count_down.ToString()));
                listUserVars.Add(new SFSUserVariable(eMessageKeys.payload.ToString(), "countdown"));
                smartFox.Send (new SetUserVariablesRequest (listUserVars));
            }
        }
    }

    public void SendEndGameRequest ()
    {

        if (CONST.MM_TYPE == eMMType.offline) {
            Hashtable timerData = new Hashtable ();
            Hashtable subData = new Hashtable ();
            subData.Add ("final_score", SESSION.RECORD.TOTAL_SCORE.ToString());
            subData.Add ("time_left", SESSION.STAT.TIME_LEFT.ToString());
            timerData.Add (eMessageKeys.header, eMessageTag.end_game.ToString ());
            timerData.Add (eMessageKeys.payload, MiniJsonExtensions.toJson (subData));

        } else {
            Hashtable timerData = new Hashtable ();
            Hashtable subData = new Hashtable ();
            // Score and time left are sent as strings under final_score and time_left, the keys
            // SyncMMData parses on the other side.
            subData.Add ("final_score", SESSION.RECORD.TOTAL_SCORE.ToString());
            subData.Add ("time_left", SESSION.STAT.TIME_LEFT.ToString());

            if (OnlineConnectionManager.USE_UDP ) {
                Room lastRoom = smartFox.LastJoinedRoom;

                ISFSObject outData = new SFSObject ();
                outData.PutUtfString (eMessageKeys.payload.ToString (), MiniJsonExtensions.toJson (subData) );

                //use UDP 
                ExtensionRequest request 	= new ExtensionRequest ("sendEndGame", outData, lastRoom);
                smartFox.Send (request);
            } else {
                List<UserVariable> listUserVars	= new List<UserVariable>();
                listUserVars.Add(new SFSUserVariable(eMessageKeys.header.ToString(), eMessageTag.end_game.ToString()));
                listUserVars.Add(new SFSUserVariable(eMessageKeys.payload.ToString(), MiniJsonExtensions.toJson (subData) ));
                smartFox.Send (new SetUserVariablesRequest (listUserVars));
            }
        }
    }

    public void SendReplayDoneRequest ()
    {
        if (CONST.MM_TYPE == eMMType.offline) {
            Hashtable timerData = new Hashtable ();
            timerData.Add (eMessageKeys.header, eMessageTag.replay_done.ToString ());
            timerData.Add (eMessageKeys.payload, "endofreplay");

        } else {
            if (OnlineConnectionManager.USE_UDP ) {
                Room lastRoom = smartFox.LastJoinedRoom;

                ISFSObject outData = new SFSObject ();
                // The opponent's handler for this message sends it straight to EndSequence3.
                outData.PutUtfString (eMessageKeys.payload.ToString (), "endofreplay" );


                //use UDP 
                ExtensionRequest request 	= new ExtensionRequest ("sendReplayDone", outData, lastRoom);
                smartFox.Send (request);
            } else {
                List<UserVariable> listUserVars	= new List<UserVariable>();
                listUserVars.Add(new SFSUserVariable(eMessageKeys.header.ToString(), eMessageTag.replay_done.ToString()));
                listUserVars.Add(new SFSUserVariable(eMessageKeys.payload.ToString(), "endofreplay"));
                smartFox.Send (new SetUserVariablesRequest (listUserVars));
            }
        }
    }

    public void SendSnapShot (string serializedString)
    {
        if (CONST.MM_TYPE == eMMType.offline) {
            // Nothing is sent in offline mode
        } else {

            if (OnlineConnectionManager.USE_UDP) {
                Room lastRoom = smartFox.LastJoinedRoom;
                // The payload key is removed before the new value is put into the reused object.
                if( syncData.ContainsKey(eMessageKeys.payload.ToString()) ){
                    syncData.RemoveElement(eMessageKeys.payload.ToString());
                }
                syncData.PutUtfString (eMessageKeys.payload.ToString (), serializedString );
                //use UDP
                ExtensionRequest request = new ExtensionRequest ("sendTransform", syncData, lastRoom, true);
                smartFox.Send (request);
            } else {
                 // Setting user variables through Extension on MMO is very expensive. Use Extension and UDP instead and see if there is any difference in performance.
                List<UserVariable> listUserVars	= new List<UserVariable>();
                listUserVars.Add(new SFSUserVariable(eMessageKeys.header.ToString(), eMessageTag.game_data.ToString()));
                listUserVars.Add(new SFSUserVariable(eMessageKeys.payload.ToString(), serializedString));
                smartFox.Send (new SetUserVariablesRequest (listUserVars));
            }
        }

    }

    public void SendPauseRequest ()
    {
        if (CONST.MM_TYPE == eMMType.offline) {
            Hashtable pauseData = new Hashtable ();
            pauseData.Add (eMessageKeys.header, eMessageTag.pause_game.ToString ());
            pauseData.Add (eMessageKeys.payload, "pause");


        } else {
            // Online pause and resume always use user variables, with no extension path.
            List<UserVariable> listUserVars	= new List<UserVariable>();
            listUserVars.Add(new SFSUserVariable(eMessageKeys.header.ToString(), eMessageTag.pause_game.ToString()));
            listUserVars.Add(new SFSUserVariable(eMessageKeys.payload.ToString(), "pause"));
            smartFox.Send (new SetUserVariablesRequest (listUserVars));
        }

    }

    public void SendResumeRequest ()
    {
        if (CONST.MM_TYPE == eMMType.offline) {
            Hashtable resumeData = new Hashtable ();
            resumeData.Add (eMessageKeys.header, eMessageTag.resume_game.ToString ());
            resumeData.Add (eMessageKeys.payload, "resume");

        } else {
            List<UserVariable> listUserVars	= new List<UserVariable>();
            listUserVars.Add(new SFSUserVariable(eMessageKeys.header.ToString(), eMessageTag.resume_game.ToString()));
            listUserVars.Add(new SFSUserVariable(eMessageKeys.payload.ToString(), "resume"));
            smartFox.Send (new SetUserVariablesRequest (listUserVars));
        }

    }

    public void TimeSyncRequest ()
    {

        if(smartFox != null){
            Room lastRoom 				= smartFox.LastJoinedRoom;
            // Sends the getTime extension; the reply arrives as the time command and goes to
            // HandleServerTime.
            ExtensionRequest request 	= new ExtensionRequest ("getTime", new SFSObject(), lastRoom);
            smartFox.Send (request);
        }
    }

    void HandleServerTime (ISFSObject dt)
    {
        // The server time is read from "t" and passed to TimeManager for synchronization.
        long t 					= dt.GetLong ("t");
        
        TimeManager.Instance.Synchronize (t);

    }

    void HandleSkipIntro(ISFSObject dt)
    {
        // Extension messages carry their payload inside a nested "data" object and are passed to
        // SyncMMData, so they get the same guards as user-variable messages.
        ISFSObject data = dt.GetSFSObject ("data");
        SyncMMData (eMessageTag.skip_intro.ToString (), data.GetUtfString (eMessageKeys.payload.ToString ()));
    }

    void HandleCountDown(ISFSObject dt)
    {
        ISFSObject data = dt.GetSFSObject ("data");
        SyncMMData (eMessageTag.count_down.ToString (), data.GetUtfString (eMessageKeys.payload.ToString ()));
    }

    void HandleEndGame(ISFSObject dt)
    {
        ISFSObject data = dt.GetSFSObject ("data");
        SyncMMData (eMessageTag.end_game.ToString (), data.GetUtfString (eMessageKeys.payload.ToString ()));
    }

    void HandleReplayDone(ISFSObject dt)
    {
        ISFSObject data = dt.GetSFSObject ("data");
        SyncMMData (eMessageTag.replay_done.ToString (), data.GetUtfString (eMessageKeys.payload.ToString ()));
    }
    #endregion

}
