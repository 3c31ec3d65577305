using UnityEngine;

public class Set3dTextColor : MonoBehaviour 
{
	public Color _TextColor;
	
	// Use this for initialization
	void Start ()
	{
		// Needs a TextMesh on this object.
		TextMesh txt = GetComponent<TextMesh>();
		// renderer.material is a per-object copy, so only this text changes.
		txt.renderer.material.color = _TextColor;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
