/*
 * Lets the player drag this object's rigidbody with the mouse and fling it on release. Start makes
 * a joint object from _JointObjectPrefab and gives it a FixedJoint. A press that raycasts onto
 * this object and lies between restricedRange and _MaxRange from restricterPosition connects that
 * joint to this body, and each frame the joint object follows the pointer on the z = 0 plane.
 * Pointer steps feed a running throw force. Releasing, leaving the screen or range, or the
 * PlayerRelease timeout detaches the joint, calls DoThrowEffect and fires the complete callback.
 * HandleTouch runs the same steps for touches, following one fingerId.
 */
using UnityEngine;
using System.Collections;

//mouse or touch event to be handle
public class ObjectTouchInteractionScr : MonoBehaviour 
{	
	/// <summary>
	/// Fired once when a drag starts; each call site checks for null, so both callbacks may be left
	/// unset.
	/// </summary>
	public _InteractionCallBack _InteractionBeganCallBack;
	public _InteractionCallBack _InteractionCompleteCallBack;
	public delegate void _InteractionCallBack();
    public GameObject _JointObjectPrefab;
	GameObject mJointObject = null;
	FixedJoint mJoint;
	RaycastHit mRaycastHit;
	bool mbMouseActive = false;
	/// <summary>
	/// Set while the pointer is inside restricedRange. On leaving, the previous position and both
	/// objects snap to the pointer, so the jump does not count as throw movement.
	/// </summary>
	bool mbWasInRestrictedRange = false;
 	Vector3 mvecMousePosition;
	Vector3 mvecMouseCurPositionConverted;
	Vector3 mvecMousePrevPositionConverted;
    /// <summary>
    /// Minimum world-space step that counts toward the throw. Smaller steps leave the previous
    /// position unchanged, so they add up over frames until they pass this value.
    /// </summary>
    public float _MovementSensitivity = 1f;
    Vector3 mMovementDirection = Vector3.zero;
    /// <summary>
    /// Running average: each counted step gives force = (force + step) / 2. Starting at 0, a step
    /// of 0.6 gives 0.3, and a following step of 0.4 gives 0.35.
    /// </summary>
    float mThrowForce = 100;
    public float ThrowSensitivity = 1f;

	public float MaxThrowForce = 0.8f;

	/// <summary>
	/// Presses at or beyond this distance from restricterPosition are refused, and a drag that goes
	/// past it ends as if released.
	/// </summary>
	public float _MaxRange = 5;

    public bool hasRestrictedRange = true;
 
    public Vector3 restricterPosition = Vector3.zero;

    /// <summary>
    /// Presses at or inside this distance are refused. While dragging, the joint stays still when
    /// the pointer is inside it, unless hasRestrictedRange is false.
    /// </summary>
    public float restricedRange = 1;
    
	//Touch
	bool mbTouchActive = true;
	Touch currentTouch;

	/// <summary>
	/// When true, a grab starts PlayerRelease, which ends the drag after mfLimitedTouchDuration
	/// seconds.
	/// </summary>
	public bool mbIsLimitedTouchDuration = false;
    public float mfLimitedTouchDuration = 5;
	
    void Start()
	{
		// The joint object must exist before the first Update, because every grab writes to its
		// rigidbody and transform.
		mJointObject = Instantiate(_JointObjectPrefab) as GameObject;
		mJointObject.name = "Mouse Joint Connector";

		mJoint = mJointObject.AddComponent<FixedJoint>();
        mThrowForce = 0;
        mMovementDirection = Vector3.zero;
	}
	
	void Update () 
	{
		// Cleared by deactivateTouch and set again by activateTouch.
		if (mbTouchActive)
			HandleMouseClick();
    }
	void HandleMouseClick()
	{
		//Mouse Input//
		if (Input.GetMouseButtonDown(0))
		{
			if(mbMouseActive == false)
			{
				mvecMousePosition = Input.mousePosition;
				
				mvecMouseCurPositionConverted = Camera.main.ScreenToWorldPoint(mvecMousePosition);

				//must released on a player before dragging//
				if(IsPlayerSelected(mvecMouseCurPositionConverted) == false)
					return;

				//remove the z as we want the touch position locked to 0 z axis//
				mvecMouseCurPositionConverted.z = 0.0f;
                // With restricterPosition at the origin, restricedRange 1 and _MaxRange 5, a press
                // at distance 3 is accepted, while presses at 0.8 or 5 are refused.
                if ((mvecMouseCurPositionConverted - restricterPosition).magnitude >= _MaxRange)
					return;

               if ((mvecMouseCurPositionConverted - restricterPosition).magnitude <= restricedRange)
					return;

				if(mbIsLimitedTouchDuration)
					StartCoroutine("PlayerRelease");

				mbMouseActive = true;
				
				
				// Velocities are cleared and the body is moved onto the pointer before the joint
				// connects, so the drag starts from rest at the press point.
				mJointObject.rigidbody.velocity = Vector3.zero;
				rigidbody.velocity = Vector3.zero;
				mJointObject.transform.position = mvecMouseCurPositionConverted;
				mvecMousePrevPositionConverted = mvecMouseCurPositionConverted;
				
				transform.position = mJointObject.transform.position;
				mJoint.connectedBody = rigidbody;

				if(_InteractionBeganCallBack != null)
					_InteractionBeganCallBack();
				
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			if(mbMouseActive == true)
			{
				if(mbIsLimitedTouchDuration)
					StopCoroutine("PlayerRelease");

				mbMouseActive = false;
				mvecMouseCurPositionConverted = Input.mousePosition;
				mvecMouseCurPositionConverted.z = 0.0f;
				mvecMousePrevPositionConverted = mvecMouseCurPositionConverted;

                // The joint is detached before DoThrowEffect, so the force acts on a body that is
                // no longer held.
                mJoint.connectedBody = null;
				
				DoThrowEffect();

				if(_InteractionCompleteCallBack != null)
					_InteractionCompleteCallBack();

			}
		}

		// This also runs on the frame of the press, so the joint follows the pointer from the
		// first frame.
		if(mbMouseActive == true)
		{
			
		
			mvecMousePosition = Input.mousePosition;
			mvecMouseCurPositionConverted = Camera.main.ScreenToWorldPoint(mvecMousePosition);
			
			mvecMouseCurPositionConverted.z = 0.0f;

            if ((mvecMouseCurPositionConverted - restricterPosition).magnitude > restricedRange || (hasRestrictedRange == false))
			{
				if (mbWasInRestrictedRange == true)
				{
					mbWasInRestrictedRange = false;
					mvecMousePrevPositionConverted = mvecMouseCurPositionConverted;
					transform.position = mvecMousePrevPositionConverted;
					mJointObject.transform.position = mvecMouseCurPositionConverted;
				}

				// Measured from the last counted position, not from the last frame.
				mMovementDirection = mvecMouseCurPositionConverted - mvecMousePrevPositionConverted;
				if (mMovementDirection.magnitude >= _MovementSensitivity)
				{
					mThrowForce += Vector3.Magnitude(mMovementDirection);
					mThrowForce /= 2; 
					mvecMousePrevPositionConverted = mvecMouseCurPositionConverted;
				}
				mJointObject.transform.position = mvecMouseCurPositionConverted;
			}
			else
			{
				if (mbWasInRestrictedRange == false)
				{
					mbWasInRestrictedRange = true;
				}
			}

			//finger move out of screen//
			bool offscreen = false;
			// Uses raw screen coordinates, so the pointer leaving the window ends the drag.
			if(mvecMousePosition.x > Screen.width || mvecMousePosition.x < 0)
			{
				offscreen = true;
			}
			if(mvecMousePosition.y > Screen.height || mvecMousePosition.y < 0)
			{
				offscreen = true;
			}
            if ((mvecMouseCurPositionConverted - restricterPosition).magnitude > _MaxRange)
			{
				offscreen = true;
			}

			if(offscreen == true)
			{
				if(mbIsLimitedTouchDuration)
					StopCoroutine("PlayerRelease");

				mbMouseActive = false;
				mvecMousePosition = Input.mousePosition;

				mJoint.connectedBody = null;
				
				DoThrowEffect();
				
				if(_InteractionCompleteCallBack != null)
					_InteractionCompleteCallBack();
				
			}
		}
	}

	/// <summary>
	/// Same steps as HandleMouseClick, applied to each touch. A refused touch continues to the next
	/// touch rather than returning, and only the finger stored in currentTouch can move or end the
	/// drag.
	/// </summary>
	void HandleTouch()
	{
		//Touch//
		int touches = Input.touchCount;
		if (touches > 0)
		{
			for(int i = 0; i < touches; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Began)
				{
					if(mbMouseActive == false)
					{
						mvecMousePosition = touch.position;
						
						mvecMouseCurPositionConverted = Camera.main.ScreenToWorldPoint(mvecMousePosition);
						
						//must released on a player before dragging//
						if(IsPlayerSelected(mvecMouseCurPositionConverted) == false)
							continue;
						
						//remove the z as we want the touch position locked to 0 z axis//
						mvecMouseCurPositionConverted.z = 0.0f;
						
						//if touching out of boundaries, skip//
                        if ((mvecMouseCurPositionConverted - restricterPosition).magnitude >= _MaxRange)
							continue;

                        if ((mvecMouseCurPositionConverted - restricterPosition).magnitude <= restricedRange)
							continue;
						
						if(mbIsLimitedTouchDuration)
							StartCoroutine("PlayerRelease");
						
						
						mbMouseActive = true;
						currentTouch = touch;
						mJointObject.rigidbody.velocity = Vector3.zero;
						rigidbody.velocity = Vector3.zero;
						mJointObject.transform.position = mvecMouseCurPositionConverted;
						mvecMousePrevPositionConverted = mvecMouseCurPositionConverted;
						
						transform.position = mJointObject.transform.position;
						mJoint.connectedBody = rigidbody;
						
						if(_InteractionBeganCallBack != null)
							_InteractionBeganCallBack();
						
					}
				}
				else if (touch.phase == TouchPhase.Ended)
				{
					//make sure its the same as the first fingered registered, else ignore
					if(currentTouch.fingerId == touch.fingerId)
					{
						if(mbMouseActive == true)
						{
							if(mbIsLimitedTouchDuration)
								StopCoroutine("PlayerRelease");

							mbMouseActive = false;
							mvecMouseCurPositionConverted = touch.position;
							mvecMouseCurPositionConverted.z = 0.0f;
							mvecMousePrevPositionConverted = mvecMouseCurPositionConverted;
							
							mJoint.connectedBody = null;
							
							DoThrowEffect();
							
							if(_InteractionCompleteCallBack != null)
								_InteractionCompleteCallBack();
							
						}
					}
				}
				
				
				if(mbMouseActive == true)
				{
					if(touch.fingerId == currentTouch.fingerId)
					{
						mvecMousePosition = touch.position;
						mvecMouseCurPositionConverted = Camera.main.ScreenToWorldPoint(mvecMousePosition);
						
						mvecMouseCurPositionConverted.z = 0.0f;
                        if ((mvecMouseCurPositionConverted - restricterPosition).magnitude > restricedRange || (hasRestrictedRange == false))
						{
							if (mbWasInRestrictedRange == true)
							{
								mbWasInRestrictedRange = false;
								mvecMousePrevPositionConverted = mvecMouseCurPositionConverted;
								transform.position = mvecMousePrevPositionConverted;
								mJointObject.transform.position = mvecMouseCurPositionConverted;
							}
							
							mMovementDirection = mvecMouseCurPositionConverted - mvecMousePrevPositionConverted;
							if (mMovementDirection.magnitude >= _MovementSensitivity)
							{
								mThrowForce += Vector3.Magnitude(mMovementDirection);
								mThrowForce /= 2; 
								mvecMousePrevPositionConverted = mvecMouseCurPositionConverted;
							}
							mJointObject.transform.position = mvecMouseCurPositionConverted;
						}
						else
						{
							if (mbWasInRestrictedRange == false)
							{
								mbWasInRestrictedRange = true;
							}
						}
						
						//finger move out of screen//
						bool offscreen = false;
						if(mvecMousePosition.x > Screen.width || mvecMousePosition.x < 0)
						{
							offscreen = true;
						}
						if(mvecMousePosition.y > Screen.height || mvecMousePosition.y < 0)
						{
							offscreen = true;
						}
                        if ((mvecMouseCurPositionConverted - restricterPosition).magnitude > _MaxRange)
						{
							offscreen = true;
						}
						
						if(offscreen == true)
						{
							if(mbIsLimitedTouchDuration)
								StopCoroutine("PlayerRelease");

							mbMouseActive = false;
							mvecMousePosition = Input.mousePosition;
							
							mJoint.connectedBody = null;
							
							DoThrowEffect();
							
							if(_InteractionCompleteCallBack != null)
								_InteractionCompleteCallBack();
							
						}
					}
				}
				
			}
		}
	}

	/// <summary>
	/// Each earlier way of ending the drag stops this coroutine by name. If it still runs after the
	/// wait and a drag is active, the drag ends with a throw like a normal release.
	/// </summary>
	IEnumerator PlayerRelease()
	{
		yield return new WaitForSeconds(mfLimitedTouchDuration);
		//touch has passed time
		if(mbMouseActive == true)
		{
			mbMouseActive = false;
			mvecMousePosition = Input.mousePosition;
			
			mJoint.connectedBody = null;
			
			DoThrowEffect();
			
			if(_InteractionCompleteCallBack != null)
				_InteractionCompleteCallBack();
		}
	}

	/// <summary>
	/// The force is clamped to MaxThrowForce and the direction is normalised. For example, force
	/// 0.8 and ThrowSensitivity 1 give a push of 1200 along the last movement. Both values are then
	/// reset, so the next drag starts from zero. A zero direction adds no force.
	/// </summary>
	void DoThrowEffect()
	{
		if (mThrowForce > MaxThrowForce)
			mThrowForce = MaxThrowForce;

		if (mMovementDirection.magnitude > 0)
			mMovementDirection = mMovementDirection.normalized;
		rigidbody.AddForce(mMovementDirection * mThrowForce * 1500 * ThrowSensitivity);
        mMovementDirection = Vector3.zero;
        mThrowForce = 0;
	}

	bool IsPlayerSelected(Vector3 pos)
	{

		// Casts 40 units along +z from the unflattened world point. Only a first hit on this
		// object's own collider counts as selecting it.
		if(Physics.Raycast(pos, new Vector3(0,0,1), out mRaycastHit, 40))
		{
			if(mRaycastHit.collider.gameObject == gameObject)
				return true;
		}
	
		return false;
	}

	/// <summary>
	/// Ends any active drag without a throw but still fires the complete callback. Input is then
	/// ignored until activateTouch.
	/// </summary>
	public void deactivateTouch()
	{
		if(mbMouseActive == true)
		{
			if(mbIsLimitedTouchDuration)
				StopCoroutine("PlayerRelease");
			
			mbMouseActive = false;
			mvecMouseCurPositionConverted = Input.mousePosition;
			mvecMouseCurPositionConverted.z = 0.0f;
			mvecMousePrevPositionConverted = mvecMouseCurPositionConverted;
			
            mJoint.connectedBody = null;
			
			if(_InteractionCompleteCallBack != null)
				_InteractionCompleteCallBack();
		}

		mbTouchActive = false;
	}

	public void activateTouch()
	{
		mbTouchActive = true;
	}
}
