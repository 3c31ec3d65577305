/*
 * Empty MonoBehaviour; its Start and Update hooks contain no code.
 */
using UnityEngine;
public class Obstacle : MonoBehaviour
{

	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
