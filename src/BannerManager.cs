/*
 * Spawns obstacle and bonus prefabs in three lanes about 300 units ahead of a target object, at a
 * pace set by audio volume data. Update does nothing while mbWaitingForStartSignal is true. Once
 * it is cleared, Update spawns one random pattern, waits mfRequiredCount seconds, and repeats.
 * ValuesFromBeats takes per-band volumes and resets that wait according to how much the summed
 * volume changes between calls. Both create methods write into one 30-slot ring buffer, so reusing
 * a slot destroys the object spawned 30 creations earlier.
 */
using System;
using UnityEngine;

public class BannerManager : MonoBehaviour
{

	public GameObject _TargetGameObject;

	public GameObject _ObstaclePrefab;

	public GameObject _BousPrefab;

	public Material _SharedMaterial;

	public CameraScr _CameraScr;

	/// <summary>
	/// Ring buffer of recent spawns: miIndex is the next slot to fill, so at most 30 objects
	/// created here exist at once.
	/// </summary>
	private GameObject[] _ObstacleArray = new GameObject[30];

	private int miIndex;

	private float mfCount;

	/// <summary>
	/// Starts true so the first Update after the start signal spawns at once instead of waiting.
	/// </summary>
	private bool mbWaitComplete = true;

	/// <summary>
	/// Wait in seconds between patterns; once ValuesFromBeats rewrites it, it stays between 0.8 and
	/// 2.
	/// </summary>
	private float mfRequiredCount = 1f;

	/// <summary>
	/// Running average of the summed band volume; it is zero until the first ValuesFromBeats call.
	/// </summary>
	private float mfMeanVolumeLevel;

	/// <summary>
	/// Running average of the change in summed volume from one ValuesFromBeats call to the next.
	/// </summary>
	private float mfMeanVolumeDiff;

	public bool mbWaitingForStartSignal = true;

	// Use this for initialization
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
		if (mbWaitingForStartSignal) {
			return;
		}
		// On a completed wait the counter restarts from zero, and the check below compares it
		// again in the same frame.
		if (mbWaitComplete) {
			CreateObstacle();
			mbWaitComplete = false;
			mfCount = 0f;
		} else {
			mfCount += Time.deltaTime;
		}
		if (mfCount >= mfRequiredCount) {
			mbWaitComplete = true;
		}
	}
	
	private void CreateObstacle()
	{
		// Integer Random.Range excludes its maximum, so pattern is 0 to 9 and each roll is 0 or 1.
		int pattern = UnityEngine.Random.Range(0, 10);
		int horizontalRoll = UnityEngine.Random.Range(0, 2);
		int verticalRoll = UnityEngine.Random.Range(0, 2);
		bool reversedHorizontal = false;
		bool reversedVertical = false;
		if (horizontalRoll > 0) {
			reversedHorizontal = true;
		}
		if (verticalRoll > 0) {
			reversedVertical = true;
		}
		// Each case lists lane (0 to 2) and a z offset from the spawn distance; e.g. case 0 puts
		// lane 0 20 units further and lanes 2 and 1 20 units nearer, before any flip.
		switch (pattern) {
		case 0:
			createObstacleInLane(0, 20f, reversedHorizontal, reversedVertical);
			createObstacleInLane(2, -20f, reversedHorizontal, reversedVertical);
			createObstacleInLane(1, -20f, reversedHorizontal, reversedVertical);
			break;
		case 1:
			createObstacleInLane(1, 0f, reversedHorizontal, reversedVertical);
			createObstacleInLane(2, -20f, reversedHorizontal, reversedVertical);
			createObstacleInLane(2, -40f, reversedHorizontal, reversedVertical);
			break;
		case 2:
			createObstacleInLane(2, 0f, reversedHorizontal, reversedVertical);
			createObstacleInLane(2, -20f, reversedHorizontal, reversedVertical);
			createBonusInLane(1, 20f, reversedHorizontal, reversedVertical);
			break;
		case 3:
			createObstacleInLane(0, 20f, reversedHorizontal, reversedVertical);
			createObstacleInLane(2, -20f, reversedHorizontal, reversedVertical);
			createObstacleInLane(0, 0f, reversedHorizontal, reversedVertical);
			break;
		case 4:
			createObstacleInLane(1, 0f, reversedHorizontal, reversedVertical);
			createObstacleInLane(2, 20f, reversedHorizontal, reversedVertical);
			break;
		case 5:
			createObstacleInLane(0, 20f, reversedHorizontal, reversedVertical);
			createObstacleInLane(1, -20f, reversedHorizontal, reversedVertical);
			break;
		case 6:
			createObstacleInLane(0, 0f, reversedHorizontal, reversedVertical);
			createObstacleInLane(2, 0f, reversedHorizontal, reversedVertical);
			createBonusInLane(2, 20f, reversedHorizontal, reversedVertical);
			break;
		case 7:
			createObstacleInLane(1, 20f, reversedHorizontal, reversedVertical);
			createObstacleInLane(1, 0f, reversedHorizontal, reversedVertical);
			createBonusInLane(1, -20f, reversedHorizontal, reversedVertical);
			break;
		case 8:
			createObstacleInLane(0, 0f, reversedHorizontal, reversedVertical);
			createObstacleInLane(1, 0f, reversedHorizontal, reversedVertical);
			createBonusInLane(1, -20f, reversedHorizontal, reversedVertical);
			break;
		case 9:
			createObstacleInLane(2, 0f, reversedHorizontal, reversedVertical);
			createBonusInLane(2, -20f, reversedHorizontal, reversedVertical);
			createObstacleInLane(2, -40f, reversedHorizontal, reversedVertical);
			break;
		case 10:
			createObstacleInLane(2, -20f, reversedHorizontal, reversedVertical);
			createObstacleInLane(1, 0f, reversedHorizontal, reversedVertical);
			createBonusInLane(2, 0f, reversedHorizontal, reversedVertical);
			createBonusInLane(2, 20f, reversedHorizontal, reversedVertical);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Lane 2 - lane mirrors 0 and 2 and keeps 1; x = 3.5 * (lane - 1) gives -3.5, 0 or 3.5.
	/// Example: lane 0, offset 20, both flips gives x 3.5 and z = target z + 280.
	/// </summary>
	private void createObstacleInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical)
	{
		if (reversedHorizontal) {
			lane = 2 - lane;
		}
		int direction = 1;
		if (reversedVertical) {
			direction = -1;
		}
		GameObject obstacle = UnityEngine.Object.Instantiate(_ObstaclePrefab, new Vector3(3.5f * (lane - 1), 0f, _TargetGameObject.transform.position.z) + new Vector3(0f, 0.6f, 300f + offset * direction), Quaternion.identity) as GameObject;
		// One shared material for all pieces, so changing its properties changes every spawned
		// piece together.
		obstacle.renderer.sharedMaterial = _SharedMaterial;
		// This slot holds the object created 30 spawns ago; it is destroyed before being
		// overwritten.
		if (_ObstacleArray[miIndex] != null) {
			UnityEngine.Object.Destroy(_ObstacleArray[miIndex]);
		}
		_ObstacleArray[miIndex] = obstacle;
		miIndex++;
		miIndex %= _ObstacleArray.Length;
	}
	
	/// <summary>
	/// Same placement and slot rules as createObstacleInLane; because bonuses share the buffer, a
	/// bonus can evict an obstacle and the reverse.
	/// </summary>
	private void createBonusInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical)
	{
		if (reversedHorizontal) {
			lane = 2 - lane;
		}
		int direction = 1;
		if (reversedVertical) {
			direction = -1;
		}
		GameObject bonus = UnityEngine.Object.Instantiate(_BousPrefab, new Vector3(3.5f * (lane - 1), 0f, _TargetGameObject.transform.position.z) + new Vector3(0f, 0.6f, 300f + offset * direction), Quaternion.identity) as GameObject;
		bonus.renderer.sharedMaterial = _SharedMaterial;
		if (_ObstacleArray[miIndex] != null) {
			UnityEngine.Object.Destroy(_ObstacleArray[miIndex]);
		}
		_ObstacleArray[miIndex] = bonus;
		miIndex++;
		miIndex %= _ObstacleArray.Length;
	}
	
	/// <summary>
	/// The first call only seeds the mean level. Later calls set the wait from the averaged change:
	/// 0.05 gives 2 - 0.5 = 1.5 s, 0.12 gives 0.8 s, 0.13 gives 2 - 0.26 = 1.74 s. Above 0.6 the
	/// wait keeps its last value.
	/// </summary>
	public void ValuesFromBeats(float[] volumeArray)
	{
		float volumeSum = 0f;
		for (int i = 0; i < volumeArray.Length; i++) {
			volumeSum += volumeArray[i];
		}
		if (mfMeanVolumeLevel > 0f) {
			float volumeChange = Mathf.Abs(mfMeanVolumeLevel - volumeSum);
			mfMeanVolumeDiff = (mfMeanVolumeDiff + volumeChange) / 2f;
			if (mfMeanVolumeDiff > 0f && mfMeanVolumeDiff * 10f <= 1.2f) {
				mfRequiredCount = 2f - mfMeanVolumeDiff * 10f;
			} else if (mfMeanVolumeDiff > 0f && mfMeanVolumeDiff * 2f <= 1.2f) {
				mfRequiredCount = 2f - mfMeanVolumeDiff * 2f;
			}
		}
		// Halves the weight of older data each call: mean 0 then sums 1 and 1 give 0.5, then 0.75.
		mfMeanVolumeLevel = (volumeSum + mfMeanVolumeLevel) / 2f;
	}
}
