/*
 * Publishes the bend parameters to all shaders as the globals _CurveOffset and _CurveDist at
 * start, first with the built-in defaults and then with the inspector values where they differ.
 */
using UnityEngine;

public class CurveControl : MonoBehaviour {
	
	public Vector4 _CurveFactor = new Vector4(-14f, -5f, 0f, 0f);
	public float _CurveDist = 100f;
	
	private Vector4 mCurCurveFactor = new Vector4(-14f, -5f, 0f, 0f);
	private float mCurCurveDist = 100f;
	
	// Use this for initialization
	void Start () {
		Shader.SetGlobalVector("_CurveOffset", mCurCurveFactor);
		Shader.SetGlobalFloat("_CurveDist", _CurveDist);
		
			if(_CurveFactor != mCurCurveFactor) {
				Shader.SetGlobalVector("_CurveOffset", _CurveFactor);
				mCurCurveFactor = _CurveFactor;
			}
			
			if(_CurveDist != mCurCurveDist) {
				Shader.SetGlobalFloat("_CurveDist", _CurveDist);
				mCurCurveDist = _CurveDist;
			}
		}
}
