using UnityEngine;
using System.Collections;

/// <summary>
/// The climbable level piece. While the player is inside its trigger the PlatformerController is
/// on the ladder; after the player leaves, the flag is cleared once the controller reports
/// offLadder.
/// </summary>
public class Ladder : LevelPrefab
{
	PlatformerController myPlayer;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponent(typeof(PlatformerController)))
		{
			myPlayer = other.gameObject.GetComponent(typeof(PlatformerController)) as PlatformerController;
			myPlayer.onLadder = true;
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.GetComponent(typeof(PlatformerController)))
		{
			myPlayer = other.gameObject.GetComponent(typeof(PlatformerController)) as PlatformerController;
			myPlayer.onLadder = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.GetComponent(typeof(PlatformerController)))
		{
			myPlayer = other.gameObject.GetComponent(typeof(PlatformerController)) as PlatformerController;
			StartCoroutine(Wait());
		}
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(.2f);
		// Waits 0.2 seconds so the controller can update offLadder before the ladder state is
		// cleared.
		if (myPlayer != null && myPlayer.offLadder)
		{
			myPlayer.onLadder = false;
		}
	}
}
