/*
 * Makes an object blink between solid and passable. Two coroutines hand off to each other
 * endlessly: SolidCollider and thisRendere turn off after 2 seconds and back on 1 second later, a
 * 3-second cycle.
 */
using UnityEngine;
using System.Collections;

public class Trap_Diminsion : MonoBehaviour
{
	public Collider SolidCollider;
	public Renderer thisRendere;
	public Renderer CubeRendere;
	public Collider TriggerCollider;
	
		// Use this for initialization
	void Start(){
		StartCoroutine(NotSolid());
	}
	// Update is called once per frame
	void Update(){
	
	}
	IEnumerator NotSolid() {
	yield return new WaitForSeconds (2f);
	SolidCollider.enabled = false;
	thisRendere.enabled = false;
	StartCoroutine(Solid());
	}
	IEnumerator Solid() {
		yield return new WaitForSeconds (1);
		SolidCollider.enabled = true;
		thisRendere.enabled = true;
	StartCoroutine(NotSolid());
	}
}
