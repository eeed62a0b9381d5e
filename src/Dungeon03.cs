/*
 * A door gated by PlayerPrefs "D03" = 1 at Start. Holding Pickup inside its trigger while Open
 * saves "level" = 21, stores the player's prefs, hides the player and loads "TheGame" after 0.4
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Dungeon03 : MonoBehaviour {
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
		// GetInt gives 0 for an unsaved key, so the door then stays closed.
		if(PlayerPrefs.GetInt("D03") == 1){
			OpenDoor();
		}
	}
	
	void OnTriggerStay (Collider colliderObject){
		if(Input.GetButton("Pickup")){
			if(colliderObject.CompareTag("Player")){
				if(Open){
					// hasFired is never cleared, which limits entry to once per scene load.
					if(!hasFired){
						DoorSprite.PlayAnim("Close");
						PlayerPrefs.SetInt("level" , 21);
						myPlayer = (Player)colliderObject.GetComponent(typeof(Player));
						myPlayer.SetPlayerPrefs();
						EnterDoor();
						hasFired = true;
					}
				}
			}
		}

		// Any collider spawns S once per stay, 12 units up at z -3.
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
