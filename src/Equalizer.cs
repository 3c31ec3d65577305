/*
 * Runs a round: chooses and loads the track, starts playback, and turns spectrum data into bars,
 * score, road curvature and spawn pacing. Start makes spectrumReturned the analyzer callback, then
 * either uses the default clip or loads a saved path through a coroutine. When a clip is ready,
 * mbFinishedLoadingTrack makes the next Update call checkIfMusicStarted, which plays the track and
 * enters play mode. From then on Update counts down run time, releases ObstacleManager and the
 * camera, raises camera speed by elapsed minutes, eases curve offsets toward targets from
 * spectrumReturned, and ends the game once.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Equalizer : MonoBehaviour
{

	public EqualizerBar[] _EqualizerBars;

	/// <summary>
	/// Current y curve offset; reqCurveValue is its target, always -10 or 10 after the first
	/// update. curveValue2 and reqCurveValue2 do the same for x.
	/// </summary>
	private float curveValue;

	private float reqCurveValue;

	private float curveValue2;

	private float reqCurveValue2;

	/// <summary>
	/// Grows by deltaTime in Update once obstacles begin, so countChangeCount is effectively
	/// seconds, not spectrum callbacks.
	/// </summary>
	private float count;

	public CurvedControls _CurveControl;

	public ObstacleManager _ObstacleManager;

	public CameraScr _CameraScr;

	public AudioBar _AudioBar;

	public GameObject _TextObject;

	public GameObject _TextObject2;

	public ScoreManager _ScoreManager;

	public ScreenManager _ScreenManager;

	public bool _PlayFromLibrary;

	public AudioClip _DefaultAudioClip;

	public Material _SharedMaterial;

	/// <summary>
	/// Kept in a field so OnDestroy can dispose of a load that is still running.
	/// </summary>
	private WWW mWWW;

	private bool mbObstaclesBegin;

	private bool mbGameOver;

	private bool mbFinishedLoadingTrack;

	private bool mbTrackPlayMode;

	/// <summary>
	/// Play time excluding pauses; it drives the clock text and camera speed.
	/// </summary>
	private float mfCount;

	private float countChangeCount = 2f;

	private float mfAntiPauseValue;

	private bool mbPause;

	private string mediaFilePath = string.Empty;

	/// <summary>
	/// Seconds of run left; trackLengthStart keeps the full length for the progress ratio.
	/// </summary>
	private float trackLength;

	private float trackLengthStart = 1f;

	private void Start()
	{
		
		base.gameObject.GetComponent<SpectrumAnalyzer>().delegateFunction = spectrumReturned;
		// PlayerPrefs.GetInt returns 0 for a missing key, so the default clip is used unless the
		// flag is 1.
		_PlayFromLibrary = UnityEngine.PlayerPrefs.GetInt("PlayFromLibrary") == 1;

		if (_PlayFromLibrary)
		{
			UnityEngine.MonoBehaviour.print("no use");
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "PlaySelectedTrack", null);
			// The load is asynchronous, so mbFinishedLoadingTrack stays false until the callback
			// succeeds.
			mediaFilePath = UnityEngine.PlayerPrefs.GetString("MusicURL");
			playSelectedMusic();
		}
		else
		{
			UnityEngine.MonoBehaviour.print("no use");
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "PlayDefaultTrack", null);
			base.audio.clip = _DefaultAudioClip;
			// The default clip is ready at once, so playback starts on the next Update.
			mbFinishedLoadingTrack = true;
		}
		CheckSoundStatus();
	}	
	
	/// <summary>
	/// 0 or a missing key unmutes, 1 mutes, and any other value leaves mute unchanged.
	/// </summary>
	private void CheckSoundStatus()
	{
		if (UnityEngine.PlayerPrefs.GetInt("SoundStatus") == 0)
		{
			base.audio.mute = false;
		}
		else if (UnityEngine.PlayerPrefs.GetInt("SoundStatus") == 1)
		{
			base.audio.mute = true;
		}
	}
	
	/// <summary>
	/// An empty path or a failed load shows "INVALID TRACK" and keeps mbFinishedLoadingTrack false,
	/// so playback never starts. It also opens the invalid-track screen.
	/// </summary>
	private void playSelectedMusic()
	{


		bool validMusicFile = true;
		if (mediaFilePath.Length == 0 || mediaFilePath == string.Empty) {	validMusicFile = false;	}

		if (validMusicFile) {
			// The callback captures validMusicFile, so a failed load falls through to the
			// invalid-track branch below.
			StartCoroutine(loadAudioFileAtPath(mediaFilePath,	(bool didSucceed, string error, AudioClip clip) => {
				Debug.Log("Loaded Song Call Back");
				if (!didSucceed) 
				{
					validMusicFile = false;
				} else 
				{
					if (_TextObject != null)
					{
						_TextObject.GetComponent<TextMesh>().text = "LOADED TRACK";
					}
					base.audio.clip = clip;
					mbFinishedLoadingTrack = true;
				}
				if (!validMusicFile) {
					if (_TextObject != null)
					{
						_TextObject.GetComponent<TextMesh>().text = "INVALID TRACK";
					}
					mbFinishedLoadingTrack = false;
					_ScreenManager.LoadScreen("InvalidPopUpItemManager");
					_ScreenManager.userdata = "InGame";
				}
			}));
		}
		else
		{
			if (_TextObject != null)
			{
				_TextObject.GetComponent<TextMesh>().text = "INVALID TRACK";
			}
			mbFinishedLoadingTrack = false;
			_ScreenManager.LoadScreen("InvalidPopUpItemManager");
			_ScreenManager.userdata = "InGame";
		}
	}

	IEnumerator loadAudioFileAtPath (string finalFilePath, System.Action<bool, string, AudioClip> onComplete ) {
		if (!finalFilePath.StartsWith("file:")) {
			finalFilePath = "file://" + finalFilePath;
		}

		mWWW = new WWW(finalFilePath);
		yield return mWWW;

		if (mWWW.error != null) {
			onComplete(false, mWWW.error, null);
		} else {
			AudioClip audioTrack = mWWW.GetAudioClip(false, true);
			onComplete(true, null, audioTrack);
		}

		mWWW.Dispose ();
		mWWW = null;
	}
	
	/// <summary>
	/// Bars are indexed by band, so _EqualizerBars needs at least as many entries as volumeArray
	/// has, and there must be at least two bands. A band at 0.5 or above keeps its target at 10,
	/// because 10 &gt; 10 is false. Quieter bands alternate: from 10, 8 &lt; 10 gives -10, then 8
	/// &gt; -10 gives 10.
	/// </summary>
	private void spectrumReturned(float[] volumeArray)
	{
		for (int i = 0; i < volumeArray.Length; i++) {
			_EqualizerBars[i].setVolumeLevel(volumeArray[i]);
		}
		if (count >= countChangeCount) //COUNTS AFTER X SPECTRUM IS DATA RECEIVED
		{
			count = 0f;
			if (!mbGameOver && _ScoreManager != null && trackLength > 0f)
			{
				_ScoreManager.addScore(10);
			}
			if (reqCurveValue > volumeArray[0] * 20f)
			{
				reqCurveValue = -10f;
			}
			else
			{
				reqCurveValue = 10f;
			}
			if (reqCurveValue2 > volumeArray[1] * 20f)
			{
				reqCurveValue2 = -10f;
			}
			else
			{
				reqCurveValue2 = 10f;
			}
		}
		if (_ObstacleManager != null)
		{
			// Each spectrum also updates ObstacleManager's spawn wait.
			_ObstacleManager.ValuesFromBeats(volumeArray);
		}
	}
	
	private void Update()
	{
		if (mbFinishedLoadingTrack)
		{
			// checkIfMusicStarted clears the flag, so it runs once per ready clip.
			checkIfMusicStarted();
		}
		if (!mbTrackPlayMode)
		{
			return;
		}
		CustomTimer();
		if (!mbObstaclesBegin)
		{
			mbObstaclesBegin = true;
			_ObstacleManager.mbWaitingForStartSignal = false;
			if (_CameraScr != null)
			{
				_CameraScr.BeginCameraMove();
			}
		}
		// Counts down with raw deltaTime, not CustomTimer, so pauses do not stop it.
		trackLength -= Time.deltaTime;
		// Example: start 90 and 45 left gives completion 0.5.
		if (_AudioBar != null && trackLength != 0f && trackLength / trackLengthStart < 1f && _TextObject2 != null)
		{
			_AudioBar._Completion = 1f - trackLength / trackLengthStart;
			// Clock format: 65.3 s shows "1:05".
			string secondsPad = string.Empty;
			if (mfCount % 60f < 10f)
			{
				secondsPad = "0";
			}
			_TextObject2.GetComponent<TextMesh>().text = (int)(mfCount / 60f) + ":" + secondsPad + (int)(mfCount % 60f);
			// Whole elapsed minutes set speed: 0 gives 2, 1 gives 4, 2 gives 5, 3 gives 6, and 4
			// or more gives 7.
			if ((int)mfCount / 60 == 0)
			{
				Camera.mainCamera.GetComponent<CameraScr>().mfCurrentSpeed = 2f;
			}
			else if ((int)mfCount / 60 == 1)
			{
				Camera.mainCamera.GetComponent<CameraScr>().mfCurrentSpeed = 4f;
			}
			else if ((int)mfCount / 60 == 2)
			{
				Camera.mainCamera.GetComponent<CameraScr>().mfCurrentSpeed = 5f;
			}
			else if ((int)mfCount / 60 == 3)
			{
				Camera.mainCamera.GetComponent<CameraScr>().mfCurrentSpeed = 6f;
			}
			else
			{
				Camera.mainCamera.GetComponent<CameraScr>().mfCurrentSpeed = 7f;
			}
		}
		// Game over fires once, when lives reach zero, life progress runs out or the run's time is
		// up; it stops spawning and opens the results screen.
		if ((_CameraScr._carScr._iLife == 0 || _CameraScr._carScr._LifeProgress._dummyCompletion <= 0f || trackLength <= 0f) && !mbGameOver)
		{
			mbGameOver = true;
			mbPause = true;
			_ScreenManager.LoadScreen("CompletePopUpItemManager");
			_ObstacleManager.mbWaitingForStartSignal = true;
		}
		// Volume drops by one third per second, so a fade from full volume takes 3 s and is
		// clamped at 0.
		if (mbGameOver && base.audio.isPlaying && base.audio.volume > 0f)
		{
			float volume = base.audio.volume;
			volume -= Time.deltaTime / 3f;
			if (volume < 0f)
			{
				volume = 0f;
			}
			base.audio.volume = volume;
		}
		if (mbObstaclesBegin)
		{
			count += Time.deltaTime;
			// Each frame closes a deltaTime share of the gap; e.g. gap 20 at 60 fps moves about
			// 0.33 units.
			curveValue += (reqCurveValue - curveValue) * Time.deltaTime;
			_CurveControl.Offset.y = curveValue;
			curveValue2 += (reqCurveValue2 - curveValue2) * Time.deltaTime;
			_CurveControl.Offset.x = curveValue2;
		}
	}
	
	public void CustomTimer()
	{
		if (mbPause) {
			mfAntiPauseValue = 0f;
		} else {
			mfAntiPauseValue = Time.deltaTime;
		}
		mfCount += mfAntiPauseValue;
	}
	
	/// <summary>
	/// Sets the flag that freezes CustomTimer, pauses or plays the AudioSource, and forwards the
	/// state to the object named "Car" if one exists.
	/// </summary>
	public void PauseGame(bool pPause)
	{
		mbPause = pPause;
		if (pPause) {
			base.GetComponent<AudioSource>().Pause();
		} else {
			base.GetComponent<AudioSource>().Play();
		}

        GameObject car = GameObject.Find("Car");
        if (car)
        {
            car.GetComponent<CarScript>().onPause(pPause);
        }
	}
	
	/// <summary>
	/// After checkIfMusicStarted this is the clip name or the stored title, cut to 50 characters
	/// plus "...".
	/// </summary>
	public string GetSongName()
	{
		return _TextObject.GetComponent<TextMesh>().text;
	}
	
	/// <summary>
	/// Run length is the clip length only when "FullSong" is 1, otherwise 90 s, shown as "1:30".
	/// Looping keeps a short clip playing until the run time ends.
	/// </summary>
	private void checkIfMusicStarted()
	{
		trackLength = base.audio.clip.length;
		if (UnityEngine.PlayerPrefs.GetInt("FullSong") != 1)
		{
			trackLength = 90f;
		}
		if (_TextObject2 != null)
		{
			string secondsPad = string.Empty;
			if (trackLength % 60f < 10f)
			{
				secondsPad = "0";
			}
			_TextObject2.GetComponent<TextMesh>().text = (int)(trackLength / 60f) + ":" + secondsPad + (int)(trackLength % 60f);
		}
		if (_TextObject != null)
		{
			if (!_PlayFromLibrary)
			{
				_TextObject.GetComponent<TextMesh>().text = base.audio.clip.name;
			}
			else
			{
				_TextObject.GetComponent<TextMesh>().text = UnityEngine.PlayerPrefs.GetString("MusicTitle");
			}
		}
		if (_TextObject.GetComponent<TextMesh>().text.Length > 50)
		{
			_TextObject.GetComponent<TextMesh>().text = _TextObject.GetComponent<TextMesh>().text.Substring(0, 50) + "...";
		}
		trackLengthStart = trackLength;
		mbFinishedLoadingTrack = false;
		base.audio.volume = 1f;
		base.audio.loop = true;
		base.audio.Play();
		mbTrackPlayMode = true;
	}
	
	/// <summary>
	/// Stops a load still in progress and releases its request when the object goes away.
	/// </summary>
	private void OnDestroy()
	{
		if (mWWW != null) 
		{
			Debug.Log("I'm Stuck");
			StopAllCoroutines ();
			mWWW.Dispose ();
			mWWW = null;
		}
	}
}
