/*
 * Wobbles the object by turning its local Euler angles toward random targets within plus or minus
 * 5 degrees on X and Y, with _RotationOffset added on top. Each leg lasts _Duration seconds, and a
 * finished leg's target becomes the next start, so the motion is continuous.
 */
using UnityEngine;

public class WobbleEffect : MonoBehaviour {
	
	private Transform mGameObjTransform;
	
	private float mfDistanceMagnitude = 0f;
	private float mfMagnitudeDisplacement = 0f;
	private bool actionRun = false;
	
	private Vector3 mvStartRot = new Vector3(0f, 0f, 0f);
	private Vector3 mvDestinationRot = new Vector3(0f, 0f, 0f);
	private Vector3 mvRot3d = new Vector3(0f, 0f, 0f);
	private Vector3 mvNormalized = new Vector3(0f, 0f, 0f);
	
	float mfRate = 1;
	
	public float _Duration = 1f;
	public float _WobbleScale = 1f;
	
	public Vector3 _RotationOffset = new Vector3(0f, 0f, 0f);
	
	private Vector3 tTempVec = new Vector3(0f, 0f, 0f);
	
	// Use this for initialization
	void Start () {
		mGameObjTransform = gameObject.transform;
		
		mvStartRot = mGameObjTransform.localEulerAngles + _RotationOffset;
		
		mfRate = 1f/_Duration;
		
		// The first leg starts from the zero destination and heads toward a random target.
		onActionComplete();
	}
	
	void performAction() {
		if(mfMagnitudeDisplacement >= 1f) {
			// Snaps to the exact target before picking the next one, so a frame of overshoot
			// leaves no residue.
			mvRot3d.Set(mvDestinationRot.x + _RotationOffset.x, mvDestinationRot.y + _RotationOffset.y, mvDestinationRot.z + _RotationOffset.z);
			mGameObjTransform.localEulerAngles = mvRot3d;
			onActionComplete();
		}
		else if(mfDistanceMagnitude > 0) {
			// Start plus direction times the share of distance travelled is a linear blend; at
			// displacement 0.5 the angles sit midway.
			float lDistance = mfDistanceMagnitude * mfMagnitudeDisplacement;
			
			tTempVec.Set(mvNormalized.x, mvNormalized.y, mvNormalized.z);
			
			tTempVec.Set(tTempVec.x * lDistance, tTempVec.y * lDistance, tTempVec.z * lDistance);
			
			tTempVec.Set(tTempVec.x + mvStartRot.x + _RotationOffset.x, tTempVec.y + mvStartRot.y + _RotationOffset.y, tTempVec.z + mvStartRot.z + _RotationOffset.z);
			
			mvRot3d = tTempVec;
			
			mGameObjTransform.localEulerAngles = mvRot3d;
		}
	}
	
	void onActionComplete() {
		actionRun = false;
		mfMagnitudeDisplacement = 0;
		
		// Random.value lies in 0 to 1, so each term lies in -5 to 5; the Z factor of 0 keeps Z at
		// 0.
		float x = (Random.value - 0.5f) * 10f;
		float y = (Random.value - 0.5f) * 10f;
		float z = (Random.value - 0.5f) * 0f;
 		
		mvStartRot = mvDestinationRot;
		
		mvDestinationRot = new Vector3(x, y, z);
		
		mvNormalized = mvDestinationRot - mvStartRot;
					
		mfDistanceMagnitude = Vector3.Magnitude(mvNormalized);
		
		if(mfDistanceMagnitude > 0) {
			
			mvNormalized = Vector3.Normalize(mvNormalized);
			
			mfMagnitudeDisplacement = 0f;
			
			mfRate = 1f/_Duration;
			
			actionRun = true;
			
		}
		else {
			onActionComplete();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(actionRun) {
			
			// Advances by real time, so a _Duration of 2 gives 0.5 per second.
			mfMagnitudeDisplacement += Time.deltaTime * mfRate;
			
			performAction();
		}
	}
}
