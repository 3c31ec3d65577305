using UnityEngine;

public class MaterialBatching : MonoBehaviour
{
	public Material _SharedMaterial;
	public GameObject[] _SharedMatObjects;
	// Use this for initialization
	void Start ()
	{
		for(int i=0; i<_SharedMatObjects.Length; ++i)
		{
			// All listed objects share one material; later edits to it affect every one.
			_SharedMatObjects[i].renderer.sharedMaterial = _SharedMaterial;
		}		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
