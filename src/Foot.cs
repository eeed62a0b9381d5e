/*
 * A stomping foot enemy. StartLeg runs GoDown only while active is set; GoDown tweens the foot
 * down to DownVal, optionally shakes the camera, spawns Stomp 40 units below and enables the
 * collider. GoUp then lifts the foot to y 220 and clears active, so another stomp needs active set
 * again.
 */
using UnityEngine;
using System.Collections;

public class Foot : EnemyObject 
{
 	
 	public bool active;
 	public bool starting;
 	public float timeDown;
 	public float timeUp;
 	public Collider myCollider;
 	public float DownVal;
 	public bool ShakeOnMove;
 	bool stopShake;
 	GameObject myCam;
 	public GameObject Stomp;
 	public PackedSprite mySprite;
 	
 	void Start () 
 	{
		if(ShakeOnMove)
		{
			myCam = GameObject.FindGameObjectWithTag("MainCamera");
		}
		// The collider is on only between landing and the start of GoUp, so contact hurts only
		// while the foot rests.
		myCollider.enabled = false;
 	}
	
	void Update () 
 	{	
	}
	
	public void StartLeg()
	{
		if(active)
		{
			starting = true;
			StartCoroutine(GoDown());
		}
	}
	
	IEnumerator GoDown()
	{
		mySprite.PlayAnim("1");
		iTween.MoveTo(this.gameObject, iTween.Hash("x",transform.position.x,"y", DownVal, "z",transform.position.z, "time", timeDown));
		if(myCam != null)
		{
			iTween.ShakePosition(myCam, new Vector3(1,1,0), .6f);
		}
		Instantiate(Stomp, new Vector3(transform.position.x, DownVal-40, transform.position.z), transform.rotation);
		// The collider turns on once the descent is over and stays on while the foot rests for a
		// second.
		yield return new WaitForSeconds(timeDown);
		myCollider.enabled = true;
		yield return new WaitForSeconds(1);
		StartCoroutine(GoUp());
	} 
	
	IEnumerator GoUp()
	{
		iTween.MoveTo(this.gameObject, new Vector3(transform.position.x, 220, transform.position.z), timeUp);
		myCollider.enabled = false;
		yield return new WaitForSeconds(timeUp);
		active = false;
		starting = false;	
	}
	
	protected override void OnTriggerEnter(Collider collision)
	{
		// Each entry by the player calls TakeHit once; other colliders are ignored.
		if( collision.gameObject.CompareTag( "Player" ) )
    	{
    		myPlayer = collision.GetComponent( typeof(Player) ) as Player;
    		myPlayer.TakeHit();
		}
	}

}
