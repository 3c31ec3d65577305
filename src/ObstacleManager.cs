/*
 * Difficulty-aware spawner. After the start signal it waits mfRequiredCount seconds, then places
 * one of 11 lane patterns ahead of the target. Each obstacle carries a difficulty threshold: if
 * the current difficulty (2 with at least two lives, else 1) is lower, a bonus is placed there
 * instead. Spawns share a 30-slot ring buffer; after its first wrap, each spawn also deactivates
 * buffered objects behind the target. ValuesFromBeats retunes the wait from changes in volume.
 */
using System;
using UnityEngine;
public class ObstacleManager : MonoBehaviour
{

	public GameObject _TargetGameObject;

	public GameObject _ObstaclePrefab;

	public GameObject _BousPrefab;

	public GameObject _ShieldPrefab;

	public CameraScr _CameraScr;

	/// <summary>
	/// False until the buffer first wraps; before that some slots are null, so the cleanup loop
	/// skips them all.
	/// </summary>
	private bool arrayFilled;

	private int miIndex;

	private GameObject[] _ObstacleArray = new GameObject[30];

	private bool mbWaitComplete = true;

	private float mfCount;

	private float mfMeanVolumeLevel;

	private float mfMeanVolumeDiff;

	private int miDifficulty;

	/// <summary>
	/// Start clears mbWaitComplete, so the first pattern comes 9 s after the start signal unless
	/// ValuesFromBeats changes this first.
	/// </summary>
	private float mfRequiredCount = 9f;

	public bool mbWaitingForStartSignal = true;

	/// <summary>
	/// When true, CreateObstacle returns at once; timing continues but nothing spawns.
	/// </summary>
	public bool _Debug;

	// Use this for initialization
	private void Start()
	{
		mbWaitComplete = false;
	}
	
	// Update is called once per frame
	private void Update()
	{
		if (mbWaitingForStartSignal) {
			return;
		}
		if (mbWaitComplete) {
			// Lives are read at each spawn. Threshold 0 or 1 pieces are always obstacles, 2 needs
			// two lives, and 3 always becomes a bonus.
			if (_CameraScr._carScr._iLife >= 2) {
				miDifficulty = 2;
			} else {
				miDifficulty = 1;
			}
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
		if (_Debug) {
			return;
		}
		// 0 to 10, so every case below can be chosen.
		int pattern = UnityEngine.Random.Range(0, 11);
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
		// The fifth argument is the piece's difficulty threshold.
		switch (pattern) {
		case 0:
			createObstacleInLane(0, 20f, reversedHorizontal, reversedVertical, 2);
			createObstacleInLane(2, -20f, reversedHorizontal, reversedVertical, 0);
			break;
		case 1:
			createObstacleInLane(1, 0f, reversedHorizontal, reversedVertical, 0);
			createObstacleInLane(2, -20f, reversedHorizontal, reversedVertical, 3);
			break;
		case 2:
			createObstacleInLane(2, 0f, reversedHorizontal, reversedVertical, 2);
			createObstacleInLane(2, -20f, reversedHorizontal, reversedVertical, 3);
			break;
		case 3:
			createObstacleInLane(0, 20f, reversedHorizontal, reversedVertical, 2);
			createObstacleInLane(2, -20f, reversedHorizontal, reversedVertical, 0);
			break;
		case 4:
			createObstacleInLane(1, 0f, reversedHorizontal, reversedVertical, 1);
			break;
		case 5:
			createObstacleInLane(0, 20f, reversedHorizontal, reversedVertical, 1);
			break;
		case 6:
			createObstacleInLane(0, 0f, reversedHorizontal, reversedVertical, 0);
			createObstacleInLane(2, 0f, reversedHorizontal, reversedVertical, 2);
			break;
		case 7:
			createObstacleInLane(1, 20f, reversedHorizontal, reversedVertical, 2);
			createObstacleInLane(1, 0f, reversedHorizontal, reversedVertical, 1);
			break;
		case 8:
			createObstacleInLane(0, 0f, reversedHorizontal, reversedVertical, 0);
			createObstacleInLane(1, 0f, reversedHorizontal, reversedVertical, 2);
			break;
		case 9:
			createObstacleInLane(2, 0f, reversedHorizontal, reversedVertical, 1);
			createBonusInLane(2, -20f, reversedHorizontal, reversedVertical);
			break;
		case 10:
			createObstacleInLane(2, -20f, reversedHorizontal, reversedVertical, 0);
			createObstacleInLane(1, 0f, reversedHorizontal, reversedVertical, 2);
			break;
		default:
			break;
		}
		// Out-of-sight objects are only deactivated here; they are destroyed when their slot is
		// reused.
		for (int i = 0; i < _ObstacleArray.Length; i++) {
			if (arrayFilled) {
				float z = _ObstacleArray[i].transform.position.z;
				if (z < _TargetGameObject.transform.position.z && _ObstacleArray[i].activeSelf) {
					_ObstacleArray[i].SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// The lane is mirrored only on the obstacle path; the bonus path passes the original lane and
	/// createBonusInLane mirrors it itself, so both land in the same lane.
	/// </summary>
	private void createObstacleInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical, int pDifficulty)
	{
		if (miDifficulty >= pDifficulty) {
			if (reversedHorizontal) {
				lane = 2 - lane;
			}
			int direction = 1;
			if (reversedVertical) {
				direction = -1;
			}
			GameObject obstacle = UnityEngine.Object.Instantiate(_ObstaclePrefab, new Vector3(3.5f * (lane - 1), 0f, _TargetGameObject.transform.position.z) + new Vector3(0f, 1f, 300f + offset * direction), Quaternion.identity) as GameObject;
			if (_ObstacleArray[miIndex] != null) {
				UnityEngine.Object.Destroy(_ObstacleArray[miIndex]);
			}
			_ObstacleArray[miIndex] = obstacle;
			miIndex++;
			// Set the first time the index reaches 30, just before it wraps to 0.
			if (miIndex >= _ObstacleArray.Length && !arrayFilled) {
				arrayFilled = true;
			}
			miIndex %= _ObstacleArray.Length;
		} else {
			createBonusInLane(lane, offset, reversedHorizontal, reversedVertical);
		}
	}
	
	/// <summary>
	/// Same placement as obstacles (y 1, z = target z + 300 + offset * direction) and the same slot
	/// rules.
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
		GameObject bonus = UnityEngine.Object.Instantiate(_BousPrefab, new Vector3(3.5f * (lane - 1), 0f, _TargetGameObject.transform.position.z) + new Vector3(0f, 1f, 300f + offset * direction), Quaternion.identity) as GameObject;
		if (_ObstacleArray[miIndex] != null) {
			UnityEngine.Object.Destroy(_ObstacleArray[miIndex]);
		}
		_ObstacleArray[miIndex] = bonus;
		miIndex++;
		if (miIndex >= _ObstacleArray.Length && !arrayFilled) {
			arrayFilled = true;
		}
		miIndex %= _ObstacleArray.Length;
	}
	
	/// <summary>
	/// Same lane, offset and slot handling as createBonusInLane, using _ShieldPrefab.
	/// </summary>
	private void createShieldInLane(int lane, float offset, bool reversedHorizontal, bool reversedVertical)
	{
		if (reversedHorizontal) {
			lane = 2 - lane;
		}
		int direction = 1;
		if (reversedVertical) {
			direction = -1;
		}
		GameObject shield = UnityEngine.Object.Instantiate(_ShieldPrefab, new Vector3(3.5f * (lane - 1), 0f, _TargetGameObject.transform.position.z) + new Vector3(0f, 1f, 300f + offset * direction), Quaternion.identity) as GameObject;
		if (_ObstacleArray[miIndex] != null) {
			UnityEngine.Object.Destroy(_ObstacleArray[miIndex]);
		}
		_ObstacleArray[miIndex] = shield;
		miIndex++;
		miIndex %= _ObstacleArray.Length;
	}
	
	/// <summary>
	/// Matches the volume logic of BannerManager.ValuesFromBeats, with a fallback branch below.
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
			} else {
				// Averaged change above 0.6, e.g. 0.8 where 0.8 * 2 = 1.6 exceeds 1.2, gives a 1 s
				// wait.
				this.mfRequiredCount = 1f;
			}
		}
		mfMeanVolumeLevel = (volumeSum + mfMeanVolumeLevel) / 2f;
	}
}
