using UnityEngine;

/// <summary>
/// Base of the actions. A timed action (one given a duration) advances with Time.deltaTime while
/// it runs, in a straight line; the others (sequence, spawn, call) complete through their parts.
/// </summary>
public class CAction : MonoBehaviour
{
	public delegate void InternalCallBack(CAction pAction);
	public InternalCallBack internalAnimationCallBack;		//Tells the owner (e.g. a sequence) that this action is done

	public ActionState meActionState = ActionState.ActionNotRunning;

	protected float mfDuration = -1;		//Below 0: not timed
	float mfElapsed = 0;

	public virtual void runAction()
	{
		mfElapsed = 0;
		meActionState = ActionState.ActionRun;
	}

	//Applies the progress, 0 to 1, of a timed action
	protected virtual void updateAction(float pfProgress)
	{
	}

	protected void completeAction()
	{
		meActionState = ActionState.ActionComplete;
		if (internalAnimationCallBack != null)
			internalAnimationCallBack(this);
	}

	void Update()
	{
		if (meActionState != ActionState.ActionRun || mfDuration < 0)
			return;
		mfElapsed += Time.deltaTime;
		float progress = 1;
		if (mfDuration > 0)
			progress = Mathf.Clamp01(mfElapsed / mfDuration);
		updateAction(progress);
		if (progress >= 1)
			completeAction();
	}
}
