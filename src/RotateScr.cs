using UnityEngine;

/// <summary>
/// Continous Rotation.
/// 
/// Rotates and translate the gameobject in the axis with the specified magnitude and speed
/// </summary>
public class RotateScr : MonoBehaviour {
    
	public Vector3 rotateVector = new Vector3(1, 1, 1);		//Rotation speed
	public Vector3 moveVector = new Vector3(1, 1, 1);		//Translation speed

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The amount is applied every frame, not scaled by deltaTime, so speed depends on the
		// frame rate.
		transform.Rotate(rotateVector);
		transform.Translate(moveVector);
	}
}
