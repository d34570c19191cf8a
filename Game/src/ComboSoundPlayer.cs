using UnityEngine;

public class ComboSoundPlayer : MonoBehaviour
{
  private const int nbSounds = 2;
  private const string ASSET_PATH = "Audio/InGame/ingame_crowd0";

  private AudioSource m_audioSource;
  private AudioClip[] m_arSounds;
  
  void Start()
  {
    // Load all sounds
    m_arSounds = new AudioClip[nbSounds];
    for (int iLoop = 0; iLoop < nbSounds; ++iLoop)
    {
      // Clip names are numbered from 1, so with nbSounds = 2 this loads "ingame_crowd01" and
      // "ingame_crowd02".
      m_arSounds[iLoop] = Resources.Load(ASSET_PATH + (iLoop+1).ToString(), typeof(AudioClip)) as AudioClip;
    }
    
    // Add the audioSource to the gameobject
    m_audioSource = gameObject.AddComponent<AudioSource>();
  }
	
  public void PlayComboSound()
  {
    // Exit if the random don't succeed, the probability can be edited in CONST.cs
    float percentage = Random.Range(0f, 100f);
    // A uniform roll in [0, 100) below probability*100 plays; with a probability of 0.25 about one
    // combo in four gets a cheer.
    if(percentage >= CONST.COMBO_SOUND_PLAY_PROBABILITY*100 || GAME_SETTINGS.CrowdSound == eSound.no_sound)
      return;
    
    // Random set of the clip
    m_audioSource.clip = m_arSounds[Random.Range(0, nbSounds)];

    // Set the same volume as the other FX
	  m_audioSource.volume = GAME_SETTINGS.SoundFxVolume*0.4f;
    
    // Play the sound
    m_audioSource.Play();
  }
}
