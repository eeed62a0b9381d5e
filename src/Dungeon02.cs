/*
 * A door that Start opens only when PlayerPrefs "D02" is 1. Holding Pickup inside its trigger
 * saves "level" = 11, calls SetPlayerPrefs, then hides the player and loads "TheGame" after 0.4
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Dungeon02 : MonoBehaviour {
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
		Debug.Log(PlayerPrefs.GetInt("D02").ToString());
		// A missing key reads as 0, which leaves the door closed and both trigger branches
		// inactive.
		if(PlayerPrefs.GetInt("D02") == 1){
			OpenDoor();
		}
	}
	
	void OnTriggerStay (Collider colliderObject){
		if(Input.GetButton("Pickup")){
			if(colliderObject.CompareTag("Player")){
				if(Open){
					// hasFired is never reset, so entering happens once per scene load.
					if(!hasFired){
						DoorSprite.PlayAnim("Close");
						PlayerPrefs.SetInt("level" , 11);
						myPlayer = (Player)colliderObject.GetComponent(typeof(Player));
						myPlayer.SetPlayerPrefs();
						EnterDoor();
						hasFired = true;
					}
				}
			}
		}
		
		// Spawns S 12 units above at z -3 once per stay, for any collider.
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
