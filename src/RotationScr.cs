using UnityEngine;

public class RotationScr : MonoBehaviour
{
	public Vector3 _RotationVector = Vector3.zero;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Degrees per frame, not per second, so spin speed follows frame rate.
		gameObject.transform.Rotate(_RotationVector);
	}
}
