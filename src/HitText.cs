/*
 * Floating hit text that rises at Speed units per second, stays unrotated, and is destroyed
 * TimeToDestroy seconds after its first frame.
 */
using UnityEngine;
using System.Collections;

public class HitText : MonoBehaviour 
{
	
	public int Speed = 20;
	public float TimeToDestroy = 0.5f;
	
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Translate (Vector3.up * Time.deltaTime * Speed);
        transform.rotation = Quaternion.identity;
		StartCoroutine (Wait());
	}
	
	IEnumerator Wait ()
	{
		yield return new WaitForSeconds (TimeToDestroy);
		Destroy (gameObject);
	}
}
