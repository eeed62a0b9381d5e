/*
 * A sweeping hand enemy. StartLeg, when active is set, moves the hand horizontally to inVal and
 * optionally shakes the camera, waits timeDown plus one second, then returns the hand to outVal
 * and clears active, so each sweep needs active set again.
 */
using UnityEngine;
using System.Collections;

public class Hand : EnemyObject 
{
 	
 	public bool active;
 	public bool starting;
 	public float timeDown;
 	public float timeUp;
 	public int inVal;
 	public int outVal;
 	
 	public bool ShakeOnMove;
 	bool stopShake;
 	GameObject myCam;
 
 	void Start () 
 	{
		if(ShakeOnMove)
		{
			myCam = GameObject.FindGameObjectWithTag("MainCamera");
		}
 	}
	
	void Update () 
 	{	
	}
	
	public void StartLeg()
	{
		if (active)
		{
			starting = true;
			StartCoroutine(GoDown());
		}
	}
	
	IEnumerator GoDown()
	{
		// Both moves take timeUp seconds and timeDown only sets the wait, so if timeDown + 1 is
		// shorter than timeUp, the return starts before the hand arrives.
		iTween.MoveTo(this.gameObject, new Vector3(inVal, transform.position.y, transform.position.z), timeUp);
		if(myCam != null)
		{
			iTween.ShakePosition(myCam, new Vector3(1, 1, 0), .6f);
		}
		yield return new WaitForSeconds(timeDown + 1);
		StartCoroutine(GoUp());
	} 
	
	IEnumerator GoUp()
	{
		iTween.MoveTo(this.gameObject, new Vector3(outVal, transform.position.y, transform.position.z), timeUp);
		yield return new WaitForSeconds(timeUp);
		active = false;
		starting = false;	
	}
	
	protected override void OnTriggerEnter(Collider collision)
	{
		if( collision.gameObject.CompareTag( "Player" ) )
    	{
    		myPlayer = collision.GetComponent( typeof(Player) ) as Player;
    		myPlayer.TakeHit();
		}
	}

}
