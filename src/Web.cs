/*
 * A web that slows any PlatformerController entering it to slowSpeed and marks it onLadder while
 * inside. It fades out over five two-second steps and then destroys itself. Leaving restores walk
 * and run speed to 35 at once; 0.2 seconds later it clears the ladder state and re-arms slowing if
 * offLadder is set.
 */
using UnityEngine;
using System.Collections;

public class Web : MonoBehaviour 
{
	PlatformerController myPlayer;
	bool setSpeed;
	public float slowSpeed;
	private float startSpeedW = 35;
	private float startSpeedR = 35;
	public int Health;
	float alpha;
	int count;
 
	void Start () 
	{
		count = 5;
		StartCoroutine( Decay());
	}
	
	IEnumerator Decay () 
	{
		yield return new WaitForSeconds(2);
		// Subtracts 0.2 from the current alpha and forces RGB to white; starting from alpha 1, the
		// fifth step reaches 0 as count hits 0, about ten seconds after Start.
		alpha = renderer.material.color.a - .2f;
		renderer.material.color = new Color(1, 1, 1, alpha);
		count --;
		// When the web dies with the player inside, speeds and the ladder flag are put back before
		// it is destroyed; a player who has left keeps them.
		if(count <= 0)
		{
			if(myPlayer != null && setSpeed)
			{
				myPlayer.movement.walkSpeed = startSpeedW;
				myPlayer.movement.runSpeed = startSpeedR;
				myPlayer.onLadder = false;
				setSpeed = false;
				Destroy(gameObject);
			}else{
				Destroy(gameObject);
			}
		}else{
		StartAgain();
		}
	}
	
	void StartAgain()
	{
		StartCoroutine( Decay());
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.GetComponent(typeof(PlatformerController)))
		{
			myPlayer = other.gameObject.GetComponent(typeof(PlatformerController)) as PlatformerController;
            // setSpeed stops a second entry from slowing the player again until the flag has been
            // cleared.
            if(!setSpeed)
			{
				myPlayer.movement.walkSpeed = slowSpeed;
				myPlayer.movement.runSpeed = slowSpeed;
				setSpeed = true;
			}
		}
	}
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.GetComponent(typeof(PlatformerController)))
		{
			myPlayer = other.gameObject.GetComponent(typeof(PlatformerController)) as PlatformerController;
            myPlayer.onLadder = true;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.GetComponent(typeof(PlatformerController)))
		{
			myPlayer = other.gameObject.GetComponent(typeof(PlatformerController)) as PlatformerController;
			myPlayer.movement.walkSpeed = startSpeedW;
			myPlayer.movement.runSpeed = startSpeedR;
			StartCoroutine(Wait());
		}
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(.2f);
		// myPlayer holds the last controller seen, so this acts on whichever one touched the web
		// most recently.
		if(myPlayer.offLadder)
		{
			myPlayer.movement.walkSpeed = startSpeedW;
			myPlayer.movement.runSpeed = startSpeedR;
			myPlayer.onLadder = false;
			setSpeed = false;
		}
	}
}
