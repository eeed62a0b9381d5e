using UnityEngine;

/// <summary>
/// Empty component.
/// </summary>
public class SoundController : MonoBehaviour 
{
		
	//Awake
	void Awake ()
	{		
	}
	
	
	// Use this for initialization
	void Start ()
	{
	}
}
