/*
 * A door that, once Open, takes the player into "TheGame" when Pickup is held inside its trigger.
 * It saves "level" = 1, hides the player through AniCon, stores the player's prefs and loads the
 * scene after 0.4 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Dungeon01 : MonoBehaviour {
	private bool hasBeenTriggered;
	public int AnimTime;
	public PackedSprite DoorSprite;
	private Player myPlayer;
	public bool Open;
	private GameObject Key;
	private bool hasFired;

	public GameObject S;
	private bool STriggered;
	
	void Start () {
		// This door opens on every scene start with no saved-flag check.
		OpenDoor();
	}
	
	void OnTriggerStay (Collider colliderObject){
		if(Input.GetButton("Pickup")){
			if(colliderObject.CompareTag("Player")){
				if(Open){
					// hasFired is never cleared, so the door fires once per scene load.
					if(!hasFired){
						DoorSprite.PlayAnim("Close");
						PlayerPrefs.SetInt("level" , 1);
						myPlayer = (Player)colliderObject.GetComponent(typeof(Player));
						EnterDoor();
						myPlayer.SetPlayerPrefs();
						hasFired = true;
					}
				}
			}
		}

		// Any collider spawns S 12 units above the door at z -3, once per stay.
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

	private void EnterDoor(){
		myPlayer.AniCon.Disapear();
		StartCoroutine(aniWait());
	}
	
	IEnumerator<WaitForSeconds> aniWait(){
		yield return new WaitForSeconds(.4f);
		Application.LoadLevel("TheGame");
	}
	
	public void OpenDoor(){
		Open = true;
		DoorSprite.PlayAnim("Free");
	}
}
