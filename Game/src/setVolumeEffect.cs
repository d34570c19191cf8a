/*
 * On Awake sets the AudioSource volume to 0.6 of the effects volume; 1.0 gives 0.6.
 */
using UnityEngine;

public class setVolumeEffect : MonoBehaviour {
	void Awake ()
	{
        audio.volume=GAME_SETTINGS.SoundFxVolume*0.6f;
	}

}
