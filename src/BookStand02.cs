/*
 * Book stand for "SecretDun02". While Open, holding Pickup in the trigger plays the clip, lowers
 * the AudioController volume to 0.2, saves the key as 1 and shows "Reading". After AudioTime
 * seconds, AudioWait restores volume 1 and "Unlocked".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BookStand02 : MonoBehaviour {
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
		// GetInt gives 0 for an unsaved key, so a new profile opens the stand only in the
		// "TheGame" scene.
		if(PlayerPrefs.GetInt("SecretDun02") == 1){
			Debug.Log("Book Dungeon 02 unlocked");
			ShowBook();
			BookSprite.PlayAnim("Unlocked");
		}else if(Application.loadedLevelName == "TheGame"){
			ShowBook();
		}
	}
	
	void OnTriggerStay (Collider colliderObject){
		if(Input.GetButton("Pickup")){
			if(colliderObject.CompareTag("Player")){
				// hasFired blocks repeats while the clip runs, because OnTriggerStay fires every
				// physics step.
				if(Open && !hasFired){
					myAudioController.audio.volume = .2f;
					PlayerPrefs.SetInt("SecretDun02" , 1);
					hasFired = true;
					myAudioSource.Play();
					BookSprite.PlayAnim("Reading");
					StartCoroutine(AudioWait());
				}
			}
		}

		// Runs for any collider; OnTriggerExit clears the flag so S can spawn again.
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
