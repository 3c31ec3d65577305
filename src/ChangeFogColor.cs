/*
 * Cycles the fog, the road material and the optional light through random colors. Each leg moves
 * linearly from the previous target to a new random one over a fixed number of frames, and the
 * next leg starts where the last one ended. The first leg starts from the initial
 * _DestinationColor.
 */
using UnityEngine;

public class ChangeFogColor : MonoBehaviour {

	public float mfDistanceMagnitude = 0f;
	public float mfMagnitudeDisplacement = 0f;
	public float mfRate = 0f;
	
	public Vector4 _StartColor = new Vector4(0f, 0f, 0f, 0f);
	public Vector4 _DestinationColor = new Vector4(0f, 0f, 0f, 0f);
	
	private Vector4 mvNormalized = new Vector4(0f, 0f, 0f, 0f);
	
	public Vector4 mvColor4d = new Vector4(0f, 0f, 0f, 0f);
	
	private Color mColor = new Color(0f, 0f, 0f, 0f);
	
	public float _duration = 1f;
	
	public Light _Light;
	public Material _RoadMaterial;
	
	private bool mbIsRunning = false;
	
	private Vector4 tVec = new Vector4(0f, 0f, 0f, 0f);
	
	// Use this for initialization
	void Start () {
		RenderSettings.fogColor = mColor;
		startWithRandomColor();
		
	}
	
	void startWithRandomColor() {
		
		mbIsRunning = false;
		
		// The previous target becomes the new start, so successive legs join without a jump.
		_StartColor = _DestinationColor;
		
		_DestinationColor.Set(Random.value, Random.value, Random.value, 1.0f);
		
		// Range with int bounds excludes the upper bound, so only values 0 to 3 occur: red, green
		// or blue alone, or all three together, is forced to 1.
		int lSelectionWeight = Random.Range(0, 4);
		
		switch(lSelectionWeight) {
		case 0:
			_DestinationColor.x = 1.0f;
			break;
		case 1:
			_DestinationColor.y = 1.0f;
			break;
		case 2:
			_DestinationColor.z = 1.0f;
			break;
		case 3:
 			_DestinationColor.x = 1.0f;
			_DestinationColor.y = 1.0f;
			_DestinationColor.z = 1.0f;
			break;
		case 4:
			_DestinationColor.y = 1.0f;
			_DestinationColor.z = 1.0f;
			break;
		case 5:
			_DestinationColor.z = 1.0f;
			_DestinationColor.x = 1.0f;
			break;
		case 6:
 			_DestinationColor.x = 1.0f;
			_DestinationColor.y = 1.0f;
			_DestinationColor.z = 1.0f;
			break;
		default:
			break;
		}
		
		_duration = 1.0f;
		
		// With _duration fixed at 1, Update advances 0.02 per frame, so a leg takes 50 frames
		// whatever the frame time.
		mfRate = 1.0f/_duration;
		
		mvNormalized.Set(_DestinationColor.x - _StartColor.x, _DestinationColor.y - _StartColor.y, _DestinationColor.z - _StartColor.z,
			_DestinationColor.w - _StartColor.w);
		
		mfDistanceMagnitude = Mathf.Sqrt(Vector4.SqrMagnitude(mvNormalized));
		
		// Identical colors give a zero difference that cannot be normalized, so a new color is
		// drawn instead.
		if(mfDistanceMagnitude > 0) {
			
			mvNormalized = Vector4.Normalize(mvNormalized);
			
			mfMagnitudeDisplacement = 0f;
			
			mvColor4d = _StartColor;
			
			mbIsRunning = true;
			
		}
		else {
			
			startWithRandomColor();
			
		}
		
		
	}
	
	void setCompletion(float completion) {
		
		mfMagnitudeDisplacement = completion;
		
		// Start plus the unit direction times a share of the full distance is a linear blend; at
		// completion 0.5 the color lies halfway between start and target.
		float lDistance = mfDistanceMagnitude * mfMagnitudeDisplacement;
		
		tVec.Set(mvNormalized.x * lDistance, mvNormalized.y * lDistance, mvNormalized.z * lDistance,
			mvNormalized.w * lDistance);
		
		tVec.Set(_StartColor.x + tVec.x, _StartColor.y + tVec.y, _StartColor.z + tVec.z, _StartColor.w + tVec.w);
		
		mvColor4d = tVec;
		
		mColor.r = mvColor4d.x;
		
		mColor.g = mvColor4d.y;
		
		mColor.b = mvColor4d.z;
		
		mColor.a = mvColor4d.w;
		
		RenderSettings.fogColor = mColor;
		
		_RoadMaterial.color = mColor;
		
		if(_Light != null) {
			_Light.color = mColor;
		}
		
		
	}
	
	void performAction() {
		// Values at or below 0 apply nothing; reaching 1 snaps to the exact target before the next
		// color is chosen.
		if(mfMagnitudeDisplacement > 0f && mfMagnitudeDisplacement < 1.0f) {
			
			setCompletion(mfMagnitudeDisplacement);
			
		}
		else if(mfMagnitudeDisplacement >= 1f) {
			
			setCompletion(1.0f);
			
			onActionComplete();
			
		}
		
	}
	
	void onActionComplete() {
		
		startWithRandomColor();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(mbIsRunning) {
			
			mfMagnitudeDisplacement += 0.02f * mfRate;
			
			performAction();
			
		}
	
	}
}
