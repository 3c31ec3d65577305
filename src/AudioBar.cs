/*
 * Shows progress by clamping _Completion to 0..1 each frame, then sliding the object left of its
 * start and scrolling its texture by the unfinished fraction.
 */
using UnityEngine;

public class AudioBar : MonoBehaviour
{
	public float _Completion; 
	public float _offset = 20;
	Vector3 _StartPos = Vector3.zero;
	Vector3 _CurrentPos = Vector3.zero;
	Vector2 _textureOffset = Vector2.zero;
	
	// Use this for initialization
	void Start ()
	{
		_StartPos = gameObject.transform.position;
		_CurrentPos = _StartPos;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(_Completion > 1)
			_Completion = 1;
		if(_Completion<0)
			_Completion = 0;
		// For example, 0.25 with _offset 20 sits 15 units left of start.
		_CurrentPos.x = _StartPos.x - (1-_Completion) * _offset;
		gameObject.transform.position = _CurrentPos;
		
		_textureOffset.x = -1*(1-_Completion);
		gameObject.renderer.material.mainTextureOffset = _textureOffset;
	}
}
