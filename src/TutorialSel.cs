/*
 * Tutorial entrance door that Start always opens. When the player holds Pickup in its trigger, it
 * closes, stores level 0, saves the player's state and loads TheGame after 0.4 seconds.
 */
using UnityEngine;
using System.Collections;

public class TutorialSel : MonoBehaviour
{
	
	private bool hasBeenTriggered=false;
	
	public int AnimTime;
	public PackedSprite DoorSprite;

	private Player myPlayer;
	
	public bool Open=false;
		
    private GameObject Key;

    private bool hasFired = false;

    public GameObject S;
    private bool STriggered = false;
	
	void Start()
	{
        OpenDoor();
    }
	
	void OnTriggerStay(Collider colliderObject)
	{
        if ((Input.GetButton("Pickup")) && (colliderObject.CompareTag("Player")) && (Open==true) && (hasFired==false))
        {
            DoorSprite.PlayAnim("Close");
            // Level 0 gives tens digit 0, so Enemy1_10_Random draws from SpawnEnemyD01 and
            // Elevator picks the next level from 1 to 10.
            PlayerPrefs.SetInt("level", 0);
            myPlayer = (Player)colliderObject.GetComponent(typeof(Player));
            myPlayer.SetPlayerPrefs();
            EnterDoor();
            hasFired = true;

        }
		
		// Unlike the dungeon doors, this spawns S without checking Open, on the first stay after
		// each exit.
		if(STriggered==false)
		{
			STriggered=true;
			
			Instantiate(S, new Vector3(transform.position.x,transform.position.y+12f,-3), Quaternion.identity);
		}
	}

    void OnTriggerExit()
    {

        if (STriggered == true)
        {
            STriggered = false;

        }
    }
	
	void EnterDoor(){
		myPlayer.AniCon.Disapear();
		
		
		StartCoroutine(aniWait());
		
	
		
	}
	
	IEnumerator aniWait(){
		
		yield return new WaitForSeconds(0.4f);
		
		Application.LoadLevel("TheGame");
	}
	
	
	
	
	public void OpenDoor()
	{
		Open=true;
		
		DoorSprite.PlayAnim("Free");
		
	}
	
}
