/*
 * Destroys its game object myTime seconds after it starts.
 */
using UnityEngine;
 
public class DestroyOverTime : MonoBehaviour 
{
	public float myTime;
	void Start () 
	{
		Destroy(gameObject, myTime);
	}
	
	void Update () 
	{
	
	}
}
