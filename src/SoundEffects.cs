using UnityEngine;

/// <summary>
/// Sound effects.
/// 
/// Play a sound in the scene.
/// </summary>
public class SoundEffects : MonoBehaviour {
	
	//Array of audio clips
	public AudioClip[] _AudioClipArray;

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// clipNumber must be a valid index into _AudioClipArray. PlayOneShot lets clips overlap
	/// without stopping the current one.
	/// </summary>
	public void playAudioClip(int clipNumber)
	{
		AudioClip clip = _AudioClipArray[clipNumber];
		audio.PlayOneShot(clip);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
