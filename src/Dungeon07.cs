/*
 * Door to level 61, opened at Start when the saved D07 value is 1; while closed it ignores Pickup
 * and spawns nothing. Once open, it places S once per trigger visit and, for a player holding
 * Pickup, closes, saves level and player state, then reloads TheGame after 0.4 seconds.
 */
using UnityEngine;
using System.Collections;

public class Dungeon07 : MonoBehaviour
{
    private bool hasBeenTriggered = false;

    public int AnimTime;
    public PackedSprite DoorSprite;

    private Player myPlayer;

    public bool Open = false;
        
    private GameObject Key;

    private bool hasFired = false;

    public GameObject S;
    private bool STriggered = false;


    void Start()
    {
        if (PlayerPrefs.GetInt("D07") == 1)
        {
            OpenDoor();
        }
    }

    void OnTriggerStay(Collider colliderObject)
    {
        if ((Input.GetButton("Pickup")) && (colliderObject.CompareTag("Player")) && (Open == true) && (hasFired == false))
        {
            DoorSprite.PlayAnim("Close");
            // 61 gives tens digit 6, so enemies come from SpawnEnemyD07 and elevator rides stay
            // between 61 and 70.
            PlayerPrefs.SetInt("level", 61);
            myPlayer = (Player)colliderObject.GetComponent(typeof(Player));
            myPlayer.SetPlayerPrefs();
            EnterDoor();
            // Set after EnterDoor has started the delayed load, so later frames skip this block.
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

    void EnterDoor()
    {
        myPlayer.AniCon.Disapear();


        StartCoroutine(aniWait());



    }

    IEnumerator aniWait()
    {

        yield return new WaitForSeconds(0.4f);

        Application.LoadLevel("TheGame");
    }




    public void OpenDoor()
    {
        Open = true;

        DoorSprite.PlayAnim("Free");

    }

}
