/*
 * Keeps road sections ahead of the target. Start lays three random prefabs end to end from z 0,
 * each _PathObjectSize apart. Update, whenever the target enters a new section index, destroys one
 * section and builds a new one two sections ahead in the freed slot. New sections get the shared
 * material through MaterialBatching when present.
 */
using System;
using UnityEngine;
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
		for (int i = 0; i < 3; i++) {
			int roadType = UnityEngine.Random.Range(0, _PathPrefabArray.Length);
			if (_Debug) {
				roadType = debugRoadType;
			}
			_PathArray[i] = (UnityEngine.Object.Instantiate(_PathPrefabArray[roadType], pos, _PathPrefabArray[roadType].transform.rotation) as GameObject);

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
		// Example with size 434: z 900 gives section 2.
		int sectionIndex = (int)(_TargetGameObject.transform.position.z / _PathObjectSize);
		if (sectionIndex != miTargetPositionIndex) {
			int roadType = UnityEngine.Random.Range(0, _PathPrefabArray.Length);
			if (_Debug) {
				roadType = debugRoadType;
			}
			miTargetPositionIndex = sectionIndex;
			// With 3 slots, entering section 1 frees slot 0, destroying the section at z 0, and
			// builds one at 434 * 3 = 1302.
			int slot = miTargetPositionIndex % _AllowedTrackSections;
			UnityEngine.Object.Destroy(_PathArray[(slot + 2) % _AllowedTrackSections]);
			GameObject section = UnityEngine.Object.Instantiate(_PathPrefabArray[roadType], new Vector3(0f, 0f, _PathObjectSize) * (miTargetPositionIndex + 2), _PathPrefabArray[roadType].transform.rotation) as GameObject;

			MaterialBatching matbatch = section.GetComponent<MaterialBatching>();
			
			if (matbatch != null)
			{
				matbatch._SharedMaterial = _SharedMaterial;
			}
			_PathArray[(slot + 2) % _AllowedTrackSections] = section;
		}
	}
}
