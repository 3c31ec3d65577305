using UnityEngine;

/// <summary>
/// Runs its actions one after another and completes after the last.
/// </summary>
public class CSequence : CAction
{
	CAction[] mActions;
	int miIndex;

	public void actionWithActions(CAction[] pActions)
	{
		mActions = pActions;
	}

	public override void runAction()
	{
		base.runAction();
		miIndex = 0;
		runCurrentAction();
	}

	void runCurrentAction()
	{
		if (mActions == null || miIndex >= mActions.Length)
		{
			completeAction();
			return;
		}
		mActions[miIndex].internalAnimationCallBack = onPartComplete;
		mActions[miIndex].runAction();
	}

	void onPartComplete(CAction pAction)
	{
		miIndex++;
		runCurrentAction();
	}
}
