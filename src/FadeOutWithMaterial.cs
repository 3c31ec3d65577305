/*
 * On start, runs a CSequence of a CChangeColorMat toward colour (1,1,1,0) over _Duration and then
 * a CCallFunc with the empty callBack, all added as components to this object.
 */
using UnityEngine;

public class FadeOutWithMaterial : MonoBehaviour
{
	public float _Duration = 5;
	// Use this for initialization
	void Start ()
	{
		CChangeColorMat action1 = gameObject.AddComponent<CChangeColorMat>();
		action1.actionWith(gameObject.renderer.material, new Color(1,1,1,0), _Duration);
		
		CCallFunc action2 = gameObject.AddComponent<CCallFunc>();
		action2.actionWithCallBack(callBack);
		
		
		CSequence action3 = gameObject.AddComponent<CSequence>(); 
		
		
		action3.actionWithActions(new CAction[]{action1, action2});
		action3.runAction();
	}
	
	void callBack() 
	{
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
