/*
 * Runs a timed intro through chained coroutines: after 0.5 seconds it plays the first sprite
 * animation, 2 seconds later it switches animation and starts drifting forward each frame, and
 * about 1.5 seconds after that it loads the Menu scene, roughly 4 seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class Logos : MonoBehaviour
{
	public PackedSprite mySprite;
	
	private bool moving;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(PauseWait());
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(moving)
		{
			transform.Translate(Vector3.forward * Time.deltaTime);
		}
	}
	
	IEnumerator PauseWait()
	{
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(PauseWait02());
	}
	
	IEnumerator PauseWait02()
	{
		mySprite.PlayAnim("zaxis");
		yield return new WaitForSeconds(2.0f);
		StartCoroutine(PauseWait03());
	}
	
	IEnumerator PauseWait03()
	{
		// Set before the wait so Update moves the object during the final animation.
		moving = true;
		mySprite.PlayAnim("evil");
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(PauseWait04());
	}
	
	IEnumerator PauseWait04()
	{
		yield return new WaitForSeconds(0.01f);
		Application.LoadLevel("Menu");
	}
}
