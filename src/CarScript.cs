/*
 * Controls the player car: it spawns the car model stored in PlayerPrefs as a child, sets the
 * body's Z angle, and keeps a life count of 0 to 4 that follows the LifeProgress meter in
 * quarters. Obstacles cost a quarter or end the run, while bonuses add score, restore a quarter
 * and fly a quad toward the meter. Frame logic stops once lives reach 0.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {
	public float _TargetRotationZ = 0f;
	private float _CurrentRotationZ = 0f;
	public Camera _ShakeCamera;
	public ScoreManager _ScoreManager;
	public Animation _Animation;
	public GameObject[] _CarPrefabs;
	public GameObject _MovingQuad;
	public GameObject _ProgressBar;
	public bool Invisible = false;
	public LifeProgress _LifeProgress;
	/// <summary>
	/// Update runs only while this is above 0, and ProgressCheck rewrites it from the meter each
	/// frame.
	/// </summary>
	public int _iLife = 0;
	
	[SerializeField]
	private AnimationCurve _EffectCurveY; // Y-coordinate - as per curve
	
	private Vector3 mvRotation = new Vector3(0f, 0f, 0f);
	private Vector3 mvOffset = new Vector3(0f, 0f, 0f);
	int miDifficulty;
	bool isMoving;
	private float mfSpeed = 0.02f;
	private GameObject _carObject;
	 
	//effect Var
	 Vector3 mvBallStart;
	 float mfBallTime;
	// Use this for initialization
	void Start () {
		mvRotation = gameObject.transform.eulerAngles;
		miDifficulty = PlayerPrefs.GetInt("Difficulty");
		int lType = 0;
		// A missing key is stored as 0, the default car.
		if(PlayerPrefs.HasKey("CarSelected")) {
 			lType = PlayerPrefs.GetInt("CarSelected");
		}
		else {
			PlayerPrefs.SetInt("CarSelected", 0);
		}
		createCarOfType(lType);
		_iLife = 1;
		_MovingQuad.SetActive(false);
	}
	
	void createCarOfType(int pType) {
		// A stored type with no prefab builds the default car, type 0.
		if(pType < 0 || pType >= _CarPrefabs.Length) {
			pType = 0;
		}
		_carObject = Instantiate(_CarPrefabs[pType], new Vector3(0,1,0), _CarPrefabs[pType].transform.rotation) as GameObject;
		_carObject.transform.parent = transform;
	}
	
	void Update () {
		if(_iLife > 0) {
			if( _TargetRotationZ != _CurrentRotationZ ) {
				// The stored angle closes 10% of the remaining gap per frame, while the transform
				// gets the target angle directly.
				_CurrentRotationZ += ( _TargetRotationZ - _CurrentRotationZ ) * 0.1f;
				mvRotation.z = _TargetRotationZ;
			
				gameObject.transform.eulerAngles = mvRotation;
			}
			ProgressCheck();
			
			if(isMoving)
			{
				MoveQuad();
				
			}
		}
	}
	
	private Vector3 ConstantMove(Vector3 pStart, Vector3 pEnd, float pTime)
		{
			return(pStart + (pEnd - pStart) * pTime);
		}
	
	void MoveQuad()
	{
		// At 0.02 per frame a flight takes 50 frames, after which the quad is parked and hidden.
		mfBallTime += mfSpeed;
		if(mfBallTime >= 1)
		{
			isMoving = false;
			mfBallTime = 1;
			_MovingQuad.transform.position = new Vector3(.4f,.4f,.4f);
			_MovingQuad.SetActive(false);
		}
		
		//assign current position to quad/energyball
		
		Vector3 lBallPos = ConstantMove(mvBallStart, _LifeProgress.vecEnd, mfBallTime);
		lBallPos.y *=  _EffectCurveY.Evaluate(mfBallTime);
		_MovingQuad.transform.position = lBallPos;
		
		
	}
	
	void OnTriggerEnter(Collider pCollider) {
		if(_ShakeCamera != null && 
			pCollider.gameObject.tag == "obstacle" && !Invisible) {
			_ShakeCamera.GetComponent<CameraScr>().DoShake();
			if(_ScoreManager != null) {
				pCollider.enabled = false;
				// One life left or a meter at or below a quarter ends the run; otherwise a quarter
				// is removed, e.g. 0.7 becomes 0.45, which ProgressCheck then reads as 2 lives.
				if(_iLife == 1 || _LifeProgress._dummyCompletion <= 0.25f)
				{
					_iLife = 0;
					_LifeProgress._dummyCompletion = 0;
					_ProgressBar.SetActive(false);
				}
				else
				{
					_iLife--;
					_LifeProgress._dummyCompletion -= 0.25f;
				}
				
				Camera.main.GetComponent<SoundEffects>().playAudioClip(0);
				
			}
		}
		else if(_ShakeCamera != null && 
			pCollider.gameObject.tag == "bonus") {
			pCollider.gameObject.renderer.enabled = false;
			if(_ScoreManager != null && _iLife > 0) {
						mfBallTime = 0;
					_MovingQuad.transform.position = pCollider.gameObject.transform.position;
						pCollider.enabled = false;
					_MovingQuad.SetActive(true);
					// Difficulty 2 gives 50 * 3 = 150 points.
					int lScore = 50*(miDifficulty+1);
					_ScoreManager.addScore(lScore);
					mvBallStart = Camera.main.WorldToViewportPoint(transform.position);
					isMoving = true;
					// Below 4 lives a pickup adds a quarter; at 4 it only fills the meter to 1.
					if (_iLife < 4)
					{
						_iLife++;
						_LifeProgress._dummyCompletion +=0.25f;
					}
					else if (_iLife ==4)
					{
						_LifeProgress._dummyCompletion = 1;
					}
				}
		}

	}
	
	public void onPause(bool pPause) {
		if(_Animation == null) {
			return;
		}
		if(pPause) {
			foreach( AnimationState state in _Animation ) {
				state.speed = 0.0f;
			}
		}
		else {
			foreach( AnimationState state in _Animation ) {
				state.speed = 1.0f;
			}
		}
	}
	
	void ProgressCheck()
	{		
		
		// Upper bounds are inclusive: 0.25 gives 1 life, 0.6 gives 3, values above 1 are clamped
		// back to 1 with 4 lives, and 0 or below ends the run.
		if(_LifeProgress._dummyCompletion <= 0)
		{
			_iLife = 0;
			_LifeProgress._dummyCompletion = 0;
		}
		else if(_LifeProgress._dummyCompletion <= 0.25f)
		{
			_iLife = 1;
		}
		else if(_LifeProgress._dummyCompletion <= 0.5f)
		{
			_iLife = 2;
		}
		else if(_LifeProgress._dummyCompletion <= 0.75f)
		{
			_iLife = 3;
		}
		else if(_LifeProgress._dummyCompletion <= 1.0f)
		{
			_iLife = 4;
		}
		else if(_LifeProgress._dummyCompletion >= 1)
		{
			_LifeProgress._dummyCompletion = 1;
			_iLife = 4;
		}
	}
	
	void LateUpdate() {
		// Pins the spawned car to its parent's X and Z origin each frame, keeping only its
		// vertical offset.
		mvOffset.Set(0f, _carObject.transform.localPosition.y, 0f);
		
		_carObject.transform.localPosition = mvOffset;
	}
}
