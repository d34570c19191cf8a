/*
 * A UI audio singleton that survives scene loads. The first instance adds an effect AudioSource to
 * itself and a child UIMusic object with a separate source for looping music, so effects don't
 * interrupt the music; later copies destroy themselves. PlaySoundById loads each clip on first use
 * and caches it. musicStopped records whether music was stopped or paused on purpose, so
 * OnMusicPlayComplete restarts only music that ended on its own.
 */
using UnityEngine;

public class UISoundController : MonoBehaviour {
	/// <summary>
	/// Set only by the first Awake; GetInstance returns null before that.
	/// </summary>
	private static UISoundController instance = null;
	
    private AudioClip _navigationSound;
    private AudioClip _selectionSound;
    private AudioClip _extraSound;
	private AudioClip _changeSelectionSound;
	private	AudioClip _backSound;
	private AudioClip _purchaseConfirm;	
	private AudioClip _overlayClose;	
	private AudioClip _cameraShot;
	private AudioClip _sliderChange;
	private AudioClip _installUpgrade;
	private AudioClip _lockedUpgrade;
	private AudioClip _popupAppear;
	private AudioClip _acceptSound;
	private AudioClip _cashGain;
	private AudioClip _toggleFx;
	private AudioClip _uniSelectionFx;
	private AudioClip _thumbFx;
	
	private GameObject uiMusicGO;
	private bool musicStopped;
	
	private void Awake()
	{
        if (instance == null)
        {
            //add Audio Source 
            gameObject.AddComponent("AudioSource" );	
			
			// Parenting under this object keeps UIMusic alive with it through DontDestroyOnLoad.
			uiMusicGO = new GameObject("UIMusic");
			uiMusicGO.transform.parent = this.transform;
			uiMusicGO.AddComponent("AudioSource");
			
            //Assign the controller
            instance = this;
			
			//our instance need to live across different scenes
            DontDestroyOnLoad(gameObject);
        }
        else
        {
			//Destory our controller if there is already one
            Destroy(gameObject);
        }
	}
	
	public static UISoundController GetInstance()
	{
		return instance;
	}

	public void PlayUIMusic()
	{
		// A paused track also reports not playing, so this reloads and plays it from the start.
		if(!uiMusicGO.audio.isPlaying)
		{
	        loadAudioFileAtPath("Audio/music/ui_music");
		}
	}
	
    public void loadAudioFileAtPath( string file )
    {               	
		uiMusicGO.audio.clip = Resources.Load(file, typeof(AudioClip)) as AudioClip;
		uiMusicGO.audio.loop = true;
		// Music plays at 0.6 of the setting; a MusicVolume of 0.5 gives 0.3.
		uiMusicGO.audio.volume = GAME_SETTINGS.MusicVolume * 0.6f;
		uiMusicGO.audio.Play();				
    }
	
	/// <summary>
	/// Volume changes apply to music that is playing or paused; the next load reads the setting
	/// again anyway.
	/// </summary>
	public void AdjustUIMusicVolume()
	{		
		// A cleared clip, as left by StopUIMusic, makes this a no-op.
		if(uiMusicGO.audio.clip != null)
		{
			uiMusicGO.audio.volume = GAME_SETTINGS.MusicVolume * 0.6f;
		}
	}
	
	public void StopUIMusic()
    {      	
		// Only playing music is stopped; clearing the clip also makes AdjustUIMusicVolume skip it.
		if(uiMusicGO.audio.isPlaying)
		{
			musicStopped = true;
			uiMusicGO.audio.Stop();
			uiMusicGO.audio.clip = null;
		}
    }

    public void PauseMusic()
    {       	
		if(uiMusicGO.audio.isPlaying)
		{
			musicStopped = true;
			uiMusicGO.audio.Pause();
		}
    }

    public void ResumeMusic()
    {       	
		if(uiMusicGO != null)
		{
			// musicStopped is cleared even when nothing was paused, which re-enables the restart
			// in OnMusicPlayComplete.
			musicStopped = false; 
			uiMusicGO.audio.ResumeAudio();
			Debug.Log("ResumeMusic -->>>> ");
		}
    }
	
	// Last Music Play Check 
	void OnMusicPlayComplete() 
	{
		Debug.Log("Received Audio call back!");
		
		// Restarts only when neither StopUIMusic nor PauseMusic set musicStopped and nothing is
		// playing.
		if(!musicStopped)
		{
			if(!uiMusicGO.audio.isPlaying)
			{
				PlayUIMusic();
			}
		}
	}
	
    public GameObject PlayRollingSound()
    {    	
		// A new looping object per call; nothing here keeps it, so only the caller can stop or
		// destroy it.
		GameObject RollingSound = new GameObject("RollingSound");
    	// Add Audio Source    	
    	RollingSound.AddComponent("AudioSource");
		//load sound clip 		
		RollingSound.audio.clip = Resources.Load("Audio/UI/raceresults_points_rolling", typeof(AudioClip)) as AudioClip;
    	RollingSound.audio.volume = GAME_SETTINGS.SoundFxVolume;
		RollingSound.audio.loop = true;
		RollingSound.audio.mute = false;
    	RollingSound.audio.Play();   
		
		return RollingSound;
	}
	
	// Plays sound by Sound ID
	public void PlaySoundById(UISound id)
	{
		// Each id loads its clip from Resources on first use and reuses the cached clip
		// afterwards.
		if(id == UISound.NAVIGATION_SOUND)
		{
			if(_navigationSound == null)
			{
				_navigationSound = Resources.Load("Audio/UI/ui_click_02", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _navigationSound;
		}
		else if(id == UISound.SELECTION_SOUND)
		{
			if(_selectionSound == null)
			{
				_selectionSound = Resources.Load("Audio/UI/ui_click_10", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _selectionSound;
		}
		else if(id == UISound.EXTRA_SOUND)
		{
			if(_extraSound == null)
			{
				_extraSound = Resources.Load("Audio/UI/ui_click_08", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _extraSound;
		}
		else if(id == UISound.CHANGE_SELECTION)
		{
			if(_changeSelectionSound == null)
			{
				_changeSelectionSound = Resources.Load("Audio/UI/ui_click_changeselection", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _changeSelectionSound;
		}
		else if(id == UISound.BACK_SOUND)
		{
			if(_backSound == null)
			{
				_backSound = Resources.Load("Audio/UI/ui_popup_close", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _backSound;
		}
		else if(id == UISound.PURCHASE_CONFIRM)
		{
			if(_purchaseConfirm == null)
			{
				_purchaseConfirm = Resources.Load("Audio/UI/ui_confirm_purchase", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _purchaseConfirm;
		}
		else if(id == UISound.OVERLAY_CLOSE)
		{
			if(_overlayClose == null)
			{
				_overlayClose = Resources.Load("Audio/UI/ui_click_04", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _overlayClose;
		}
		else if(id == UISound.CAMERA_SHOT)
		{
			if(_cameraShot == null)
			{
				_cameraShot = Resources.Load("Audio/UI/camera_shot", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _cameraShot;
		}
		else if(id == UISound.SLIDER_CHANGE)
		{
			if(_sliderChange == null)
			{
				_sliderChange = Resources.Load("Audio/UI/ui_click03", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _sliderChange;
		}
		else if(id == UISound.INSTALL_UPGRADE)
		{
			if(_installUpgrade == null)
			{
				_installUpgrade = Resources.Load("Audio/UI/ui_swipe_01", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _installUpgrade;
		}
		else if(id == UISound.LOCKED_UPGRADE)
		{
			if(_lockedUpgrade == null)
			{
				_lockedUpgrade = Resources.Load("Audio/UI/ui_click_06", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _lockedUpgrade;			
		}
		else if(id == UISound.POPUP_APPEAR)
		{
			if(_popupAppear == null)
			{
				_popupAppear = Resources.Load("Audio/UI/ui_popup_appear", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _popupAppear;
		}
		else if(id == UISound.ACCEPT_SOUND)
		{
			if(_acceptSound == null)
			{
				_acceptSound = Resources.Load("Audio/UI/ui_click_accept", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _acceptSound;
		}		
		else if(id == UISound.CASH_GAIN)
		{
			if(_cashGain == null)
			{
				_cashGain = Resources.Load("Audio/UI/cash_gain", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _cashGain;
		}
		else if(id == UISound.TOGGLE_SOUND)
		{
			if(_toggleFx == null)
			{
				_toggleFx = Resources.Load("Audio/UI/ui_click_01", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _toggleFx;
		}
		else if(id == UISound.UNI_SELECTION_FX)
		{
			if(_uniSelectionFx == null)
			{
				_uniSelectionFx = Resources.Load("Audio/UI/ui_click_05", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _uniSelectionFx;
		}
		else if(id == UISound.THUMBNAIL_FX)
		{
			if(_thumbFx == null)
			{
				_thumbFx = Resources.Load("Audio/UI/ui_click_03", typeof(AudioClip)) as AudioClip;
			}
	        base.audio.clip = _thumbFx;
		}
			
        // An id matching no branch replays the effect source's previous clip, and Play restarts
        // the source, cutting off any effect still sounding.
        base.audio.volume = GAME_SETTINGS.SoundFxVolume;
        base.audio.loop = false;
        base.audio.mute = false;
        base.audio.Play();
	}
	
	private void OnApplicationPause(bool pause) 
	{
	    Debug.Log(GetType().Name + " --->> OnApplicationPause " + pause);

	    // Resuming the app resumes music, and pausing it pauses music and sets musicStopped.
	    if(!pause)
	        ResumeMusic();
	   else
	   {
	        PauseMusic();	   
	   }

	}

}
