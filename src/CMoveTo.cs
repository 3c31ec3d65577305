using UnityEngine;

/// <summary>
/// Moves an object's position from where it is when the action runs to a destination.
/// </summary>
public class CMoveTo : CAction
{
	GameObject mTarget;
	Vector3 mvecFrom;
	Vector3 mvecTo;

	public void actionWith(GameObject pTarget, Vector3 pvecDestination, float pfDuration)
	{
		mTarget = pTarget;
		mvecTo = pvecDestination;
		mfDuration = pfDuration;
	}

	public override void runAction()
	{
		mvecFrom = mTarget.transform.position;
		base.runAction();
	}

	protected override void updateAction(float pfProgress)
	{
		mTarget.transform.position = Vector3.Lerp(mvecFrom, mvecTo, pfProgress);
	}
}
