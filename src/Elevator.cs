/*
 * Elevator that acts when the object named Player stands in it and holds Pickup: it saves the
 * player's state, picks a random level in the same band of ten, plays an up or down animation and
 * its sound, updates run totals and reloads TheGame.
 */
using UnityEngine;
using System.Collections;

public class Elevator : Consumable
{
	
	private bool triggered = false;
	public PackedSprite ElevatorSprite;	

	private Player myPlayer;
	
	public GameObject S;
	private bool STriggered = false;

    public AudioSource myAudioSource;
	
	void OnTriggerStay (Collider other)
	{

            if (other.gameObject.name == "Player")
            {
				
                if ((Input.GetButton("Pickup")) && (triggered == false))
                {
					
					myPlayer = (Player)other.GetComponent(typeof(Player));
					
					myPlayer.SetPlayerPrefs();
					
                    triggered = true;

                    int theLevel = PlayerPrefs.GetInt("level");

                    int firstDigt;

                    // Example: level 37 gives firstDigt 3 and tens 30, and Random.Range(1, 11)
                    // adds 1 to 10 with the upper bound excluded, so newLevel is 31 to 40; from 40
                    // the band becomes 41 to 50.
                    firstDigt = theLevel/10;

                    int tens;

                    tens = firstDigt * 10;

                    int ones;

                    ones = Random.Range(1, 11);

                    int newLevel;

                    newLevel = tens + ones;

                    // Down plays for a higher level, up for an equal or lower one, so going from
                    // 37 to 37 shows up.
                    if (newLevel > theLevel)
					{

						ElevatorSprite.PlayAnim("down");
                    }
                    if (newLevel <= theLevel)
                    {
						ElevatorSprite.PlayAnim("up");
                    }

                    PlayerPrefs.SetInt("level", newLevel);

                    Debug.Log(newLevel);
					
					
					myPlayer.AniCon.Disapear();
					
					StartCoroutine(aniWait());
                    myAudioSource.Play();
                }
			

				if(STriggered==false)
				{
					STriggered=true;
					
					Instantiate(S, new Vector3(transform.position.x,transform.position.y+12f,-3), Quaternion.identity);
				}
			}
        
		
	}

    IEnumerator aniWait()
    {

        float TotalTimeBefore = PlayerPrefs.GetFloat("TotalTime");

        // Totals are written before the 0.93 second wait; this adds the time spent since this
        // scene loaded and counts one more level.
        float TotalTimeAfter = TotalTimeBefore + Time.timeSinceLevelLoad;

        PlayerPrefs.SetFloat("TotalTime", TotalTimeAfter);

        int LevelsBefore = PlayerPrefs.GetInt("TotalLevels");
        int LevelsAfter = LevelsBefore + 1;

        PlayerPrefs.SetInt("TotalLevels", LevelsAfter);

		yield return new WaitForSeconds(0.93f);
        
        Application.LoadLevel("TheGame");
	}

    void OnTriggerExit()
	{
		
		if(STriggered==true)
		{
			STriggered=false;
			
		}
	}
}
