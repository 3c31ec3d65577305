/*
 * Steers a forward-moving camera once BeginCameraMove is called. Arrow keys and device tilt push
 * it sideways within x -4.5..4.5. It then either follows _TargetTransform plus _Offset or
 * translates by cameraSpeed, and cameraCorrection pins its height, pulls it back inside the side
 * limits, and rolls both camera and car with its x position. DoShake hands rotation to a
 * CameraShake component until its callback clears mbShake.
 */
using UnityEngine;

public class CameraScr : MonoBehaviour
{
	public Transform _TargetTransform;
	public CarScript _carScr;
	
	public Transform leftButtonTransform;
	public Transform rigthtButtonTransform;
	
	/// <summary>
	/// Set while a shake runs so cameraCorrection does not overwrite the shaken rotation.
	/// </summary>
	bool mbShake = false;
	bool mbBeginMove = false;
	
	/// <summary>
	/// Copied into cameraSpeed.z before being clamped to 2..6, so a value set outside that range
	/// takes effect for one frame.
	/// </summary>
	public float mfCurrentSpeed = 0;
	private Vector3 cameraSpeed = new Vector3(0,0,0);
	private Vector3 cameraSideSpeed = new Vector3(0,0,0);
	
	private Vector3 camRotation = Vector3.zero;
	
	public Vector3 _vec3CamSpeed
	{
		set
		{
			cameraSpeed = value;
		}
		get
		{
			return cameraSpeed;
		}
	}
	
	public GameObject _CarObject;
	public float _AngleOffsetFromcenter;
	public float touchRadius = 1;
	
	
	
	public Vector3 _Offset = new Vector3(0,0,0); //offset for the camera
	
	private float mSensitivity = 2;
	
	/// <summary>
	/// Moves are scaled by Time.deltaTime times this, so a speed reads as units per frame at 50
	/// fps.
	/// </summary>
	private float mfTargetFrameRate =50;
	
	// Use this for initialization
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		leftButtonTransform.gameObject.SetActive(false);
		rigthtButtonTransform.gameObject.SetActive(false);
		
		CheckSoundStatus();
	}
	
	public void BeginCameraMove()
	{
		mbBeginMove = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Nothing moves until BeginCameraMove sets the flag.
		if(!mbBeginMove)
			return;
		Vector3 currentPos = gameObject.transform.position;
		if(Input.GetKey("right") && currentPos.x <= 4.5f)
			onRightBy(0.3f, currentPos);
		else if(Input.GetKey("left") && currentPos.x >= -4.5f)
			onLeftBy(-0.3f, currentPos);
		
		Vector3 accelValue = Input.acceleration;
		
		currentPos = new Vector3(Mathf.Clamp(currentPos.x, -4.5f, 4.5f), currentPos.y, currentPos.z);
		
		// With sensitivity 2, a tilt of 0.5 asks for a side step of 1 before the deltaTime
		// scaling.
		if (accelValue.x >= 0f && currentPos.x <= 4.5f)
			onRightBy (accelValue.x * mSensitivity, currentPos);
		else if (accelValue.x < 0f && currentPos.x >= -4.5f)
			onLeftBy (accelValue.x * mSensitivity, currentPos);
		currentPos = gameObject.transform.position;
		{
			// With a target, the camera copies its position and cameraSpeed is ignored.
			if(_TargetTransform != null)
			{
				Vector3 targetPos = _TargetTransform.position;
				gameObject.transform.position = new Vector3(targetPos.x + _Offset.x,targetPos.y + _Offset.y,targetPos.z + _Offset.z);
			}
			else
			{
				//basic camera movements
				gameObject.transform.Translate( cameraSpeed * Time.deltaTime * mfTargetFrameRate*1.2f); 
			}
		}
		
		cameraCorrection();
	}
	
	void cameraCorrection(){
		Vector3 currentPos = gameObject.transform.position;
		if(gameObject.transform.position.y != 1.53f)
		{
			currentPos.y = 1.53f;
			gameObject.transform.position = currentPos;
		}
		// Past a side limit, the camera moves back by the overshoot; at 50 fps the scale factor is
		// 1, so it is removed in one frame.
		if(currentPos.x > 4.5f)
		{
			cameraSideSpeed.x = 4.5f - currentPos.x;
			gameObject.transform.Translate( cameraSideSpeed * Time.deltaTime*mfTargetFrameRate);
		}
		else if(currentPos.x < -4.5f)
		{
			cameraSideSpeed.x = -4.5f - currentPos.x;
			gameObject.transform.Translate( cameraSideSpeed * Time.deltaTime*mfTargetFrameRate);
		}
		
		// Roll is -2 degrees per unit of x, so x 4.5 gives -9; the car gets that roll times
		// _AngleOffsetFromcenter.
		camRotation.z = gameObject.transform.position.x * -2;
		if(!mbShake)
			gameObject.transform.eulerAngles = camRotation;
		if(_CarObject != null)
			_CarObject.transform.localEulerAngles = camRotation * _AngleOffsetFromcenter;
		cameraSpeed.z = mfCurrentSpeed;
		if(mfCurrentSpeed < 2)
			mfCurrentSpeed = 2;
		else if(mfCurrentSpeed > 6)
			mfCurrentSpeed = 6;
		
	}
	
	
	void onLeftBy(float moveValue, Vector3 pos)
	{
		cameraSideSpeed.x = moveValue;
		// Trims the step to end at -4.5, e.g. from x -4.3 a step of -0.3 becomes -0.2.
		if(pos.x +moveValue < -4.5f)
			cameraSideSpeed.x = -4.5f - pos.x;
		
		
		gameObject.transform.Translate( cameraSideSpeed * Time.deltaTime*mfTargetFrameRate);
		
	}
	
	void onRightBy(float moveValue, Vector3 pos)
	{
		cameraSideSpeed.x = moveValue;
		if(pos.x +moveValue > 4.5f)
			cameraSideSpeed.x = 4.5f - pos.x;
		gameObject.transform.Translate( cameraSideSpeed * Time.deltaTime*mfTargetFrameRate);
		
	}
	
	void CheckSoundStatus()
	{
		// A missing key reads as 0; any value other than 0 or 1 leaves mute unchanged.
		if(PlayerPrefs.GetInt("SoundStatus") == 0)//sound on
		{
			Camera.main.audio.mute = false;
			audio.mute = false;
		}
		else if (PlayerPrefs.GetInt("SoundStatus") == 1)//sound off
		{
			Camera.main.audio.mute = true;
			audio.mute = true;
		}
	}
	
	public void DoShake()
	{
		mbShake = true;
		// Needs a CameraShake component on the same object.
		gameObject.GetComponent<CameraShake>().DoShake(ShakeCallBack);
	}
	
	public void ShakeCallBack()
	{
		mbShake = false;
	}
	
}
