/*
 * After each enable, polls every half second whether the particle system or any of its children
 * still has live particles; once none do, it destroys the object unless OnlyDeactivate is set,
 * then stops polling.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;
	
	private void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

	private IEnumerator CheckIfAlive ()
	{
		while(true) {
			yield return new WaitForSeconds(0.5f);
			if(!particleSystem.IsAlive(true)) {
				if(OnlyDeactivate) {
				} else {
					GameObject.Destroy(gameObject);
				}
				break;
			}
		}
	}
}
