/*
 * Empty MonoBehaviour; its Start and Update hooks contain no code.
 */
using UnityEngine;
public class PathComponent : MonoBehaviour
{

	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
