using UnityEngine;

/// <summary>
/// Hides the objects behind a pop-up and shows them again.
/// </summary>
public class Hider : MonoBehaviour
{
	public GameObject[] _Objects;			//Hidden behind full pop-ups
	public GameObject[] _PartialObjects;	//Hidden behind the help screen

	public void HideObjects(bool pbHide)
	{
		setObjectsActive(_Objects, !pbHide);
	}

	public void HidePartialObjects(bool pbHide)
	{
		setObjectsActive(_PartialObjects, !pbHide);
	}

	void setObjectsActive(GameObject[] pObjects, bool pbActive)
	{
		if (pObjects == null)
			return;
		for (int i = 0; i < pObjects.Length; i++)
		{
			if (pObjects[i] != null)
				pObjects[i].SetActive(pbActive);
		}
	}
}
