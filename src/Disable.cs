using UnityEngine;

/// <summary>
/// Turns its object off as soon as it starts.
/// </summary>
public class Disable : MonoBehaviour 
{
	void Start () 
	{
		gameObject.active = false;
	}
}
