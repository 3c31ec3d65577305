using UnityEngine;

/// <summary>
/// Tray menu.
/// 
/// Used in the mainmenu to represent the high scores. This game object looks like a half cylinder, where there are a number of elements which are UI texts.
/// We can rotate this tray and simulate realistic rotation using movement sensitivity, friction and realistic speed.
/// 
/// </summary>
public class TrayMenu : MonoBehaviour
{
	/// <summary>
	/// Receives the name of the tray item that was both pressed and released.
	/// </summary>
	public delegate void objectSelectedCallBack(string pString);		//CallBack
	public objectSelectedCallBack CallBack;								//CallBack function definition

	bool mouseActive = false;
	GameObject mAnimationObject;
	GameObject mCurSelectedItem = null;
	RaycastHit mRaycastHit;

	public float _Sensitivity = 1;									//Rotation sensitivity
	public Vector3 motionAxis = new Vector3(1, 0, 0);				//Axis of rotation
	public GameObject[] _TrayItemArray;								//Array of UI highscore text
	public Camera _ReleativeCam;									//The UI camera
	public bool mbRotateEnabled = true;								//If our input is enabled


	//Initial parameters for simulating rotation
	
	Vector3 mvecMousePreviousPosition = Vector3.zero;
	Vector3 mvecMouseCurrentPosition = Vector3.zero;
	Vector3 mrotCurrentInitialRotation = Vector3.zero;
	Vector3 mrotAddedRotation = Vector3.zero;
	Vector3 mThrowDirection = Vector3.zero;
	
	Vector3 restRotation = new Vector3(0, 0, 0);
	public float rotationSpeed = 0.1f;								//Friction

	bool mbCanRotate = true;										//Check if the tray shouldn't rotate
	bool mbWaitingForCompleteStop = true;

	/// <summary>
	/// The angle of each slot; settling snaps the y rotation to a multiple of this.
	/// </summary>
	public float _RotationAngle = 72;								//Track angle of each track in the tray

	public bool _ButtonActionEnabled = true;						//Does tray has button action?

	public float _RayCastDepth = 6;									//Depth of collider registering
	//-----------------------------//
	
	void Awake()
	{
		//Initialising the throw direction
		mThrowDirection = Vector3.zero;
		
		// On first launch only, this sets the starting angle and fills high-score slots 1 to 9
		// (the loop stops before 10) with "No Score" and 0.
		if (!PlayerPrefs.HasKey("FinishedFirstLaunch"))
		{
			//Setting the highscore tray to loop smoothly
			transform.localEulerAngles = new Vector3(0, _RotationAngle, 0);	
			PlayerPrefs.SetInt("FinishedFirstLaunch", 1);

			
			for (int i = 1; i < 10; i++)
			{
				PlayerPrefs.SetString("HighScoreTrack_" + i, "No Score");	//Initial tracks with no scores
				PlayerPrefs.SetInt("HighScoreValue_" + i, 0);
			}	
		}
	}
	
	void OnEnable()
	{
		// Clears a drag left active when the object was disabled, so a stale press does not keep
		// turning the tray.
		if (mouseActive == true)
		{
			mouseActive = false;
			mvecMouseCurrentPosition = Input.mousePosition;
		}
	}
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			mbWaitingForCompleteStop = true;
			// A new press cancels any settle animation that is running, so the user takes control
			// right away.
			stopAllActions();		//Stop the current circular rotation from settleToNearestAngle() and normal rotation
			GameObject selectedObject = IsObjectSelected(_ReleativeCam.ScreenToWorldPoint(Input.mousePosition));
			if (selectedObject != null)
			{
				mCurSelectedItem = selectedObject;
				ChangeTexture ChangeButton = mCurSelectedItem.GetComponent<ChangeTexture>();
				if (ChangeButton != null && _ButtonActionEnabled)
				{
					ChangeButton.setSelected(true);
				}
			}
			
			//Initialising the position vectors to calculate the angle changed during one complete click and release action
			if (mbRotateEnabled && !mouseActive)
			{
				mvecMouseCurrentPosition = Input.mousePosition;		//Actual position of the mouse
				mvecMousePreviousPosition = mvecMouseCurrentPosition;//Previous position of the mouse to calculate direction
				mrotCurrentInitialRotation = gameObject.transform.localEulerAngles;	//Initial angle
				mrotAddedRotation = Vector3.zero;					//Angular addition
			    mThrowDirection = Vector3.zero;						//Direction of added rotation
				mouseActive = true;				
			}

		}
		else if (Input.GetMouseButtonUp(0))
		{
			GameObject selectedObject = IsObjectSelected(_ReleativeCam.ScreenToWorldPoint(Input.mousePosition));
			//Select only if clicked and not used as dragging the tray
			if (selectedObject == mCurSelectedItem && selectedObject != null)
			{
				ChangeTexture ChangeButton = mCurSelectedItem.GetComponent<ChangeTexture>();
				if (ChangeButton != null && _ButtonActionEnabled)
				{
					ChangeButton.setSelected(false);
				}
				if (CallBack != null)
					CallBack(mCurSelectedItem.name);
				mCurSelectedItem = null;
			}
			else
				if(mCurSelectedItem != null)
				{
					ChangeTexture ChangeButton = mCurSelectedItem.GetComponent<ChangeTexture>();
					if (ChangeButton != null && _ButtonActionEnabled)
					{
						ChangeButton.setSelected(false);
					}
					mCurSelectedItem = null;
				}
			
			if (mouseActive)	//Stop the rotation
			{
				mouseActive = false;
				mvecMouseCurrentPosition = Input.mousePosition;
			}
		}

		if (mouseActive)			//Perform rotation
		{
			mvecMouseCurrentPosition = Input.mousePosition;				//Finding new position
			mThrowDirection = mvecMouseCurrentPosition - mvecMousePreviousPosition; 	//Finding direction between the two positions to simulate realistic rotation	
			mThrowDirection *= _Sensitivity;							//Basic sensitivity to adjust rotation
			if (Vector3.Magnitude(mThrowDirection) > 0)			//Choose rotation magnitude when the tray is idle
			{
				// The y spin keeps the last non-zero scaled mouse step times 0.2 times rotationSpeed
				// and is negated; with a step of 10 px and a speed of 0.1, the spin is -0.2 degrees
				// per frame.
				restRotation = mThrowDirection*0.2f;		//setting the rest rotation
				restRotation *= rotationSpeed;				//Friction
				float temp = restRotation.x;
				restRotation.x = 0; 
				restRotation.y = -1 * temp;
			}
        
			// While dragging, the angle is rebuilt from the start angle plus the total drag, so no
			// drift builds up.
			float leftRightRotate =  mThrowDirection.x * motionAxis.x * 0.3f;//Incremental rotation speed in y axis
			//Update the addition of rotation
			mrotAddedRotation.y -= leftRightRotate;
			//Apply the rotation
			gameObject.transform.localEulerAngles = mrotCurrentInitialRotation + mrotAddedRotation;
			mvecMousePreviousPosition = mvecMouseCurrentPosition;		//Update new rotation
		}
		//Simulate realistic rotation
		else if (restRotation.magnitude >= 0.3f)
		{
			restRotation -= restRotation * Time.deltaTime;			//Initial rotation with friction
			gameObject.transform.Rotate(restRotation);				//Act as a initial boost of rotation to tray and simulate the rotation with friction
		}
		else  if (mbWaitingForCompleteStop)         //Wait till tray stops
		{
			restRotation = Vector3.zero;
			mbWaitingForCompleteStop = false;
			mbCanRotate = true;
			settleToNearestAngle();					//Smoothe Circular rotation to settle at a given track
		}
	}

	void settleToNearestAngle()
	{
		//FInd the number of tracks rotated
		int angle = (int) gameObject.transform.localEulerAngles.y;
		// The angle is truncated to an int. For example, 100 with a slot of 72 gives mod 28 and
		// factor 1.
		int mod = angle % (int) _RotationAngle;
		int factor = (int) (angle / _RotationAngle);
		float animationTime = 1.0f;
		int finalRotation = 0;
		// Below half a slot it rolls back to factor * angle; otherwise it goes forward to the next
		// slot. The duration grows with the distance to cover, divided by 20.
		if (mod < (int)(_RotationAngle/2))
		{
			animationTime = mod / 20.0f; 
			finalRotation = (int) (factor * _RotationAngle);
		}
		else
		{
			animationTime = (_RotationAngle - mod) / 20.0f;
			finalRotation = (int)((factor + 1) * _RotationAngle);
		}
		
		// A minimum time is set so the animation never runs with a zero duration.
		if (animationTime == 0)
			animationTime = 0.1f;
		
		
		// mbCanRotate stops a second settle from starting while one is running;
		// afterRotateAnimation sets it back.
		if (mbCanRotate)
		{
			mbCanRotate = false;
			stopAllActions();

			mAnimationObject = new GameObject();
			mAnimationObject.name = "TrayAnimation";
			CRotateFromTo rotateTo = mAnimationObject.AddComponent<CRotateFromTo>();
			rotateTo.actionWith(gameObject, gameObject.transform.localEulerAngles, new Vector3(0, finalRotation, 0), animationTime);
			
			CCallFunc callFunc = mAnimationObject.AddComponent<CCallFunc>();
			callFunc.actionWithCallBack(afterRotateAnimation);
			
			CSequence sequence = mAnimationObject.AddComponent<CSequence>();
			sequence.actionWithActions(new CAction[2]{rotateTo, callFunc});
			
			sequence.runAction();

		}
	}
	

	public void rotateLeft()
	{
		// Starts a spin of 1.5 degrees per frame that then decays and settles like a flick.
		restRotation = new Vector3(0, -1.5f, 0);
		mbWaitingForCompleteStop = true;
	}

	public void rotateRight()
	{
		restRotation = new Vector3(0, 1.5f, 0);
		mbWaitingForCompleteStop = true;
	}
	
	void stopAllActions()
	{
		if (mAnimationObject != null)
		{
			Destroy(mAnimationObject);
			mAnimationObject = null;
		}
	}

	void afterRotateAnimation()
	{
		stopAllActions();
		mbCanRotate = true;
	}
	
	//Finding if the collider at an current position is within the tray.
	GameObject IsObjectSelected(Vector3 pos)
	{
		// Casts along +z from the UI camera's point and accepts only colliders of listed tray
		// items.
		if (Physics.Raycast(pos, new Vector3(0, 0, 1), out mRaycastHit, _RayCastDepth))
		{
			for(int i = 0; i < _TrayItemArray.Length; i++)
			{
				if (mRaycastHit.collider.gameObject == _TrayItemArray[i])
				{
					return _TrayItemArray[i];
				}
			}
		}
		return null;
	}
}
