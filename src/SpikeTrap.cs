/*
 * A spike trap that plays the Spikes animation and an optional sound when SpringTrap is called. A
 * timed trap not set to trigger by touch springs at Start and then again every Time seconds with
 * no end. Its trigger hurts the player and deals trapDmg to enemies that are not trap-immune.
 */
using UnityEngine;
using System.Collections;

public class SpikeTrap : EnemyObject 
{
	SimpleEnemy myEnemy;
	Earth myEarth;
	DisWall myDis;
	public int trapDmg;
	
	public bool TimedTrap;
	public int Time;
	
	public bool TriggerByTouch;
	
	public Animation Spikes;
	
	public AudioSource myAudio;
	/// <summary>
	/// Left empty, so neither override does anything for this trap.
	/// </summary>
	protected override void initValues()
    {	
	}
	

	protected override void Start()
	{
		if(TimedTrap && !TriggerByTouch)
		{
			SpringTrap();
		}
	} 
	
	public void SpringTrap()
	{
		Spikes.Play();
		if(myAudio != null)
		{
			myAudio.loop = false;
			myAudio.Play();
		}
		if(TimedTrap && !TriggerByTouch)
		{
			StartCoroutine(Wait());
		}
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(Time);
		SpringTrap();
	}
    protected override void pushPlayer()
    {
    }
	
	protected override void OnTriggerEnter(Collider collision)
	{
		if( collision.gameObject.CompareTag( "Player" ) )
    	{
    		myPlayer = collision.GetComponent( typeof(Player) ) as Player;
			myPlayer.TakeHit();
		}
		
		if( collision.gameObject.CompareTag( "Enemy" ) )
		{
			myEnemy = collision.GetComponent( typeof( SimpleEnemy ) ) as SimpleEnemy;
			if (myEnemy != null && myEnemy.TrapImune == false)
			{
				myEnemy.TakeTrapHit(trapDmg);
			}
		}
	}

}
