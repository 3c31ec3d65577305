/*
 * Space starts one jump at a time, moving the target up while sine is positive and down after pi.
 */
using UnityEngine;
public class PlayerJump : MonoBehaviour
{

	public Transform _TargetObjectTransform;

	private bool doJump;

	public float _Duration = 1f;

	public float _Amplitude = 0.003f;

	private float mfRate = 1f;

	public float mfAngle;

	private void Start()
	{
		mfRate = 1f / _Duration;
	}
	
	private void Update()
	{
		if (Input.GetKeyDown("space")) {
			onDoJump();
		}
		if (doJump) {
			// The angle grows by 1 / _Duration per second, so a jump lasts about 6 * _Duration
			// seconds.
			if (mfAngle >= 6f) {
				mfAngle = 0f;
				doJump = false;
			} else {
				int direction = 1;
				float sine = Mathf.Sin(mfAngle);
				_TargetObjectTransform.Translate(0f, _Amplitude * sine * direction, 0f);
				mfAngle += 1f * mfRate * Time.deltaTime;
			}
		}
	}
	
	private void onDoJump()
	{
		if (!doJump) {
			doJump = true;
		}
	}
}
