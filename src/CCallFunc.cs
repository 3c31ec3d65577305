/*
 * Completes at once when run: runAction calls the stored no-argument callback set by
 * actionWithCallBack, then the inherited internalAnimationCallBack with this action, and skips
 * whichever one is null.
 */
using UnityEngine;

public class CCallFunc : CAction
{
    public CallBack animationCompleteCallBack;

    private void Start()
    {
    }

    public void actionWithCallBack(CallBack pCompletionCallBack)
    {
        this.animationCompleteCallBack = pCompletionCallBack;
    }

    private void onActionComplete()
    {
        if (this.animationCompleteCallBack != null)
        {
            this.animationCompleteCallBack();
        }
        if (this.internalAnimationCallBack != null)
        {
            this.internalAnimationCallBack(this);
        }
    }

    public override void runAction()
    {
        this.onActionComplete();
    }

    public delegate void CallBack();
}
