using System;
using UnityEngine;
/// <summary>
/// Keeps a fixed number of road sections ahead of the target, replacing the one left behind
/// whenever the target enters a new section.
/// </summary>
public class PathManager : MonoBehaviour
{

	public GameObject[] _PathPrefabArray;

	public float _PathObjectSize = 434f;

	public int _AllowedTrackSections = 3;

	private GameObject[] _PathArray;

	public Transform _TargetGameObject;

	private int miTargetPositionIndex;

	public bool _Debug;

	public int debugRoadType = 1;

	public Material _SharedMaterial;

	private void Start()
	{
		_PathArray = new GameObject[_AllowedTrackSections];
		Vector3 pos = new Vector3(0f, 0f, 0f);
		// Always builds three sections, so _AllowedTrackSections must be at least 3.
		for (int i = 0; i < 3; i++) {
			int num = UnityEngine.Random.Range(0, _PathPrefabArray.Length);
			if (_Debug) {
				num = debugRoadType;
			}
			_PathArray[i] = (UnityEngine.Object.Instantiate(_PathPrefabArray[num], pos, _PathPrefabArray[num].transform.rotation) as GameObject);

			MaterialBatching matbatch = _PathArray[i].GetComponent<MaterialBatching>();

			if (matbatch != null)
			{
				matbatch._SharedMaterial = _SharedMaterial;
			}

			pos += new Vector3(0f, 0f, _PathObjectSize);
		}
	}
	
	private void Update()
	{
		// Section index from depth: with size 434, z = 900 gives index 2.
		int num = (int)(_TargetGameObject.transform.position.z / _PathObjectSize);
		if (num != miTargetPositionIndex) {
			int num2 = UnityEngine.Random.Range(0, _PathPrefabArray.Length);
			if (_Debug) {
				num2 = debugRoadType;
			}
			miTargetPositionIndex = num;
			// Slot (index + 2) % count is the section behind the target, which is reused for the
			// new one two sections ahead.
			int num3 = miTargetPositionIndex % _AllowedTrackSections;
			UnityEngine.Object.Destroy(_PathArray[(num3 + 2) % _AllowedTrackSections]);
			GameObject gameObject = UnityEngine.Object.Instantiate(_PathPrefabArray[num2], new Vector3(0f, 0f, _PathObjectSize) * (float)(miTargetPositionIndex + 2), _PathPrefabArray[num2].transform.rotation) as GameObject;

			MaterialBatching matbatch = gameObject.GetComponent<MaterialBatching>();
			
			if (matbatch != null)
			{
				matbatch._SharedMaterial = _SharedMaterial;
			}
			_PathArray[(num3 + 2) % _AllowedTrackSections] = gameObject;
		}
	}
}
