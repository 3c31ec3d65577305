using UnityEngine;

/// <summary>
/// Runs all its actions at once and completes when every one has.
/// </summary>
public class CSpawnAction : CAction
{
	CAction[] mActions;
	int miRunning;

	public void actionWithActions(CAction[] pActions)
	{
		mActions = pActions;
	}

	public override void runAction()
	{
		base.runAction();
		if (mActions == null || mActions.Length == 0)
		{
			completeAction();
			return;
		}
		// Counted before any part runs, since a part may complete at once.
		miRunning = mActions.Length;
		for (int i = 0; i < mActions.Length; i++)
		{
			mActions[i].internalAnimationCallBack = onPartComplete;
			mActions[i].runAction();
		}
	}

	void onPartComplete(CAction pAction)
	{
		miRunning--;
		if (miRunning == 0)
			completeAction();
	}
}
