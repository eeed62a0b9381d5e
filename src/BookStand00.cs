/*
 * Holding Pickup inside the trigger plays the clip once, ducks the shared audio controller to 0.2
 * volume and shows "Reading"; AudioWait then restores "Unlocked" and full volume and re-arms
 * hasFired after AudioTime seconds.
 */
using UnityEngine;
using System.Collections;

public class BookStand00 : MonoBehaviour 
{
	private AudioController myAudioController;
	public int AnimTime;
	public PackedSprite BookSprite;
	Player myPlayer;
	public bool Open;
	bool hasFired;
	public AudioSource myAudioSource;
	public float AudioTime;
	public GameObject S;
	bool STriggered;
	
	void Start () 
	{
		myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
		Open = true;
		BookSprite.PlayAnim("Unlocked");
	}
	
	void OnTriggerStay(Collider colliderObject)
	{
		if(Input.GetButton("Pickup"))
		{
			if(colliderObject.CompareTag("Player"))
			{
				if(Open)
				{
					if(!hasFired)
					{
						myAudioController.audio.volume = .2f;
						hasFired = true;
						myAudioSource.Play();
						BookSprite.PlayAnim("Reading");
						StartCoroutine(AudioWait());
					}
				}
			}
		}
		// This check runs for any collider, not only the player, so S spawns 12 units above at z
		// -3 once per stay, until OnTriggerExit clears STriggered.
		if(!STriggered)
		{
			STriggered = true;
			Instantiate(S, new Vector3(transform.position.x, transform.position.y + 12, -3), Quaternion.identity);
		}
	}
	
	void OnTriggerExit()
	{
		if(STriggered)
		{
			STriggered = false;
		}
	}
	
	IEnumerator AudioWait()
	{
		yield return new WaitForSeconds(AudioTime);
		BookSprite.PlayAnim("Unlocked");
		myAudioController.audio.volume = 1;
		hasFired = false;
	}
}
