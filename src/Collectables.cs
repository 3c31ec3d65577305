/*
 * Empty MonoBehaviour; its Start and Update hooks contain no code.
 */
using UnityEngine;
public class Collectables : MonoBehaviour
{

	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
