using UnityEngine;

/// <summary>
/// Shared text material.
/// 
/// Share the text material among common text elements in the game
/// </summary>
public class SharedTextMaterial : MonoBehaviour {
	public Material _FontMaterial;		//Aplly texture globally
	public TextMesh[] _textArray;		//Apply material to the textMesh component of this array
	// Use this for initialization
	void Start () 
	{
		for (int i = 0; i < _textArray.Length; i++)
		{
			// sharedMaterial is set so every listed text mesh uses one material and no copy is
			// made per renderer.
			_textArray[i].renderer.sharedMaterial = _FontMaterial;	//Set shared material
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
