/*
 * Empty component with no behaviour of its own.
 */
using UnityEngine;

public class Head : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
}
