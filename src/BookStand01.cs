/*
 * Lets the player read a book stand. While Open, holding Pickup inside its trigger plays the clip,
 * lowers the shared AudioController volume to 0.2, saves "SecretDun01" = 1 and shows "Reading".
 * AudioWait undoes this after AudioTime seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BookStand01 : MonoBehaviour {
	private AudioController myAudioController;
	public int AnimTime;
	public PackedSprite BookSprite;
	private Player myPlayer;
	public  bool Open;
	private bool hasFired;
	public AudioSource myAudioSource;
	public float AudioTime;

	public GameObject S;
	private bool STriggered;
	
	void Start () {
		myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
		// A key that was never saved reads as 0, so without the flag the stand opens only in
		// "TheGame".
		if(PlayerPrefs.GetInt("SecretDun01") == 1){
			ShowBook();
		}else if(Application.loadedLevelName == "TheGame"){
			ShowBook();
		}
	}

	
	void OnTriggerStay (Collider colliderObject){
		if(Input.GetButton("Pickup")){
			if(colliderObject.CompareTag("Player")){
				// hasFired stops this per-step callback from restarting the clip while Pickup is
				// held.
				if(Open && !hasFired){
					myAudioController.audio.volume = .2f;
					PlayerPrefs.SetInt("SecretDun01" , 1);
					hasFired = true;
					myAudioSource.Play();
					BookSprite.PlayAnim("Reading");
					StartCoroutine(AudioWait());
				}
			}
		}

		// Any collider, not only the player, spawns S once per stay, 12 units up at z -3.
		if(STriggered == false){
			if(Open){
				STriggered = true;
				Instantiate(S, new Vector3(transform.position.x, transform.position.y + 12, -3), Quaternion.identity);
			}
		}
	}

	void OnTriggerExit(){
		if(STriggered == true){
			STriggered = false;
		}
	}
	
	IEnumerator<WaitForSeconds> AudioWait(){
		yield return new WaitForSeconds(AudioTime);
		BookSprite.PlayAnim("Unlocked");
		myAudioController.audio.volume = 1f;
		hasFired = false;
	}
	
	public void ShowBook(){
		Open = true;
		BookSprite.PlayAnim("Unlocked");
	}
}
