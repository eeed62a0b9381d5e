/*
 * Runs a level's exit door: while the player stands in its trigger and holds Pickup with the door
 * open, it saves progress to PlayerPrefs, advances the stored level number, plays the closing
 * animation and reloads the game scene after a short delay. Start keeps the door closed when a
 * Key-tagged object exists, and OpenDoor opens it. While the door is open, the S prefab is spawned
 * above it once per stay in the trigger.
 */
using UnityEngine;
using System.Collections;

public class LevelComplete : LevelPrefab
{
    private bool hasBeenTriggered;
    public int AnimTime;
    public PackedSprite DoorSprite;
    ScoreController myScoreController;
    private int thisLevel;
    private Player myPlayer;
    public bool Open;
    private GameObject Key;
    private bool hasFired;

    public GameObject S;
    private bool STriggered;

    void Start()
    {
        myScoreController = SpawnController.ThisSpawnController.ScoreControllerObject;
        // When the scene holds a Key-tagged object, the door starts closed in its Idle animation;
        // otherwise Open keeps its inspector value.
        Key = GameObject.FindGameObjectWithTag("Key");
        if(Key != null)
        {
            DoorSprite.PlayAnim("Idle");
            Open = false;
        }
    }

    void OnTriggerStay(Collider colliderObject)
    {
        if (Input.GetButton("Pickup"))
        {
            // hasFired lets this branch run at most once per door, even though OnTriggerStay
            // repeats every physics step while the button is held.
            if (colliderObject.CompareTag("Player") && Open && !hasFired)
            {
                myPlayer = (Player)colliderObject.GetComponent(typeof(Player));
                myPlayer.SetPlayerPrefs();

                thisLevel = PlayerPrefs.GetInt("level");

                // Completing a level that is a multiple of ten from 10 to 90 sets the matching
                // flag, e.g. level 30 sets D04 to 1 and then stores 31 as the level.
                if (thisLevel == 10)
                {
                    PlayerPrefs.SetInt("D02", 1);
                }
                if (thisLevel == 20)
                {
                    PlayerPrefs.SetInt("D03", 1);
                }
                if (thisLevel == 30)
                {
                    PlayerPrefs.SetInt("D04", 1);
                }
                if (thisLevel == 40)
                {
                    PlayerPrefs.SetInt("D05", 1);
                }
                if (thisLevel == 50)
                {
                    PlayerPrefs.SetInt("D06", 1);
                }
                if (thisLevel == 60)
                {
                    PlayerPrefs.SetInt("D07", 1);
                }
                if (thisLevel == 70)
                {
                    PlayerPrefs.SetInt("D08", 1);
                }
                if (thisLevel == 80)
                {
                    PlayerPrefs.SetInt("D09", 1);
                }
                if (thisLevel == 90)
                {
                    PlayerPrefs.SetInt("D10", 1);
                }

                int level = thisLevel + 1;
                PlayerPrefs.SetInt("level", level);
                DoorSprite.PlayAnim("Close");
                EnterDoor();

                hasFired = true;
            }
        }

        // Runs for any collider staying in the trigger; STriggered limits the spawn to one until
        // OnTriggerExit clears it.
        if(!STriggered && Open)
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
    private void EnterDoor()
    {
        myPlayer.AniCon.Disapear();
        // Adds this level's elapsed time and one completed level to running totals stored in
        // PlayerPrefs.
        float totalTime = PlayerPrefs.GetFloat("TotalTime");
        float newTotalTime = totalTime + Time.timeSinceLevelLoad;
        PlayerPrefs.SetFloat("TotalTime", newTotalTime);

        int totalLevels = PlayerPrefs.GetInt("TotalLevels");
        int newTotalLevels = totalLevels + 1;
        PlayerPrefs.SetInt("TotalLevels", newTotalLevels);
        StartCoroutine(aniWait());
    }

    IEnumerator aniWait()
    {
        // Delays the reload by 0.4 seconds of scaled game time.
        yield return new WaitForSeconds(.4f);

        Application.LoadLevel("TheGame");
    }

    public void OpenDoor()
    {
        Open = true;
        DoorSprite.PlayAnim("Free");
    }


    internal void DestroyCage()
    {
    }

    internal void PlayCageDestroySound()
    {
    }
}
