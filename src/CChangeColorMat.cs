using UnityEngine;

/// <summary>
/// Changes a material's colour from its colour when the action runs to a target.
/// </summary>
public class CChangeColorMat : CAction
{
	Material mMaterial;
	Color mcolFrom;
	Color mcolTo;

	public void actionWith(Material pMaterial, Color pTarget, float pfDuration)
	{
		mMaterial = pMaterial;
		mcolTo = pTarget;
		mfDuration = pfDuration;
	}

	public override void runAction()
	{
		mcolFrom = mMaterial.color;
		base.runAction();
	}

	protected override void updateAction(float pfProgress)
	{
		mMaterial.color = Color.Lerp(mcolFrom, mcolTo, pfProgress);
	}
}
