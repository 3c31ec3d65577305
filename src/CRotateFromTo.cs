using UnityEngine;

/// <summary>
/// Turns an object's local euler angles from one value to another.
/// </summary>
public class CRotateFromTo : CAction
{
	GameObject mTarget;
	Vector3 mvecFrom;
	Vector3 mvecTo;

	public void actionWith(GameObject pTarget, Vector3 pvecFrom, Vector3 pvecTo, float pfDuration)
	{
		mTarget = pTarget;
		mvecFrom = pvecFrom;
		mvecTo = pvecTo;
		mfDuration = pfDuration;
	}

	protected override void updateAction(float pfProgress)
	{
		mTarget.transform.localEulerAngles = Vector3.Lerp(mvecFrom, mvecTo, pfProgress);
	}
}
