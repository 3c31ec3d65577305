using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class CarAnimationScr : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
