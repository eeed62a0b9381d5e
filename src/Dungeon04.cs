/*
 * Door into level 31 that opens at Start only when the saved D04 value is 1. While anything stays
 * in its trigger after it opens, S is placed once, 12 units above it at z -3, until the next
 * trigger exit. A player holding Pickup closes the door, saves state and loads TheGame 0.4 seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class Dungeon04 : MonoBehaviour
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
        if (PlayerPrefs.GetInt("D04") == 1)
        {
            OpenDoor();
        }
    }
	
	void OnTriggerStay(Collider colliderObject)
	{
        if ((Input.GetButton("Pickup")) && (colliderObject.CompareTag("Player")) && (Open==true) && (hasFired==false))
        {
            DoorSprite.PlayAnim("Close");
            // 31 / 10 is 3, so the next scene spawns enemies from SpawnEnemyD04 and elevators keep
            // the level within 31 to 40.
            PlayerPrefs.SetInt("level", 31);
            myPlayer = (Player)colliderObject.GetComponent(typeof(Player));
            myPlayer.SetPlayerPrefs();
            EnterDoor();
            hasFired = true;

        }

        if (STriggered == false && (Open == true))
        {
            STriggered = true;

            Instantiate(S, new Vector3(transform.position.x, transform.position.y + 12f, -3), Quaternion.identity);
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
