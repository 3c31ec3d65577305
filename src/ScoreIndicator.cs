/*
 * Sets up a one-shot text effect on start. A color action toward transparent white with 1.0 and a
 * move two units up with 0.5 are grouped in a CSpawnAction. A CSequence follows that group with a
 * CCallFunc whose callback destroys the object.
 */
using UnityEngine;

public class ScoreIndicator : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		CChangeColorMat _cChangeTextAlpha;
		CMoveTo _cMoveTo;
		CSpawnAction _cSpawnSequence;
		CCallFunc _cCallFunc;
		CSequence _cSequence;
		
		_cChangeTextAlpha = gameObject.AddComponent<CChangeColorMat>();
		_cChangeTextAlpha.actionWith(gameObject.GetComponent<TextMesh>().renderer.material,
					new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f);
		
		_cMoveTo = gameObject.AddComponent<CMoveTo>();
		_cMoveTo.actionWith(gameObject,
					(gameObject.transform.position +
					new Vector3(0f, 2f, 0f)), 0.5f);
		
		_cSpawnSequence = gameObject.AddComponent<CSpawnAction>();
		_cSpawnSequence.actionWithActions(new CAction[]{_cChangeTextAlpha, _cMoveTo});
		
		_cCallFunc = gameObject.AddComponent<CCallFunc>();
		_cCallFunc.actionWithCallBack(onActionComplete);
		
		_cSequence = gameObject.AddComponent<CSequence>();
		_cSequence.actionWithActions(new CAction[]{_cSpawnSequence, _cCallFunc});
		// Nothing runs until the outer sequence is started.
		_cSequence.runAction();
	}
	
	void onActionComplete() {
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
