/*
 * On Awake, plays the main camera's audio when SoundStatus is 0 or unset, and mutes it when 1.
 */
using UnityEngine;

public class AudioHandler : MonoBehaviour {

	public AudioHandler () {
	
	}
	
	// Use this for initialization
	void Awake () {
	
		if (PlayerPrefs.GetInt("SoundStatus") == 0) {
		
			Camera.main.audio.mute = false;
			Camera.main.audio.Play();
			
		}else if (PlayerPrefs.GetInt("SoundStatus") == 1) {
			
			Camera.main.audio.mute = true;
			
		}
		
	}
}
