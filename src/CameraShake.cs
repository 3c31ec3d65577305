/*
 * Shakes the object's rotation after DoShake. Each frame it adds a random angle, equal on x, y and
 * z, to the rotation saved at the call, and sets every object in _OtherObjects to 3.5 times that
 * angle, while intensity falls by 0.01 from 0.2. At zero it runs the callback once, resets the
 * other objects to zero rotation and clears the callback.
 */
using System;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public GameObject[] _OtherObjects;
	
    public delegate void CallBack();
    public CallBack ShakeCallBack;
	
	
	public bool Shaking;
    private float ShakeDecay;
    private float ShakeIntensity;
    private Vector3 OriginalRot;
    private Vector3 shakeTemp = Vector3.zero;

    // Use this for initialization
    void Start ()
    {
        Shaking = false;
    }
	
    // Update is called once per frame
    void Update ()
    {
        if (ShakeIntensity > 0 && Shaking)
        {
         	shakeTemp.x = UnityEngine.Random.Range (-ShakeIntensity, ShakeIntensity)*10;
		 	shakeTemp.y = shakeTemp.x;
		 	shakeTemp.z = shakeTemp.x;
			transform.eulerAngles = OriginalRot + shakeTemp;
			
			for(int i=0; i<_OtherObjects.Length; ++i)
			{
				_OtherObjects[i].transform.eulerAngles = shakeTemp*3.5f;
			}
		 	
            // Falling 0.01 from 0.2 lasts about 20 frames.
            ShakeIntensity -= ShakeDecay;
        }
        else if(Shaking)
        {
            Shaking = false;
            if(ShakeCallBack != null)
                ShakeCallBack();
			
			for(int i=0; i<_OtherObjects.Length; ++i)
			{
				_OtherObjects[i].transform.eulerAngles = Vector3.zero;
			}
			
            ShakeCallBack = null;
        }
    }
	
    public void DoShake(CallBack pCallBack)
    {
        OriginalRot =  transform.eulerAngles;
        ShakeIntensity = 0.2f;
        ShakeDecay = 0.01f;
        Shaking = true;
        ShakeCallBack = pCallBack;
    }
}
