/*
 * Plays the ending sequence: on start it saves completion flags, swaps the music to the epilogue
 * track and moves this object backward every frame. A chain of timed coroutines plays the ending
 * animation at 5 seconds, a character-specific shadow animation at 7 seconds, and stops the
 * movement at 17 seconds.
 */
using UnityEngine;
using System.Collections;


public class StartStory : MonoBehaviour 
{
	
	private AudioController myAudioController;
	
	public MusicEnum Music;
	
	public PackedSprite Ending;
	
	public PackedSprite Shadow;

	private bool moving;
	
	// Use this for initialization
	void Start ()
	{
		myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
		
		PlayerPrefs.SetInt("SecretDun11", 1);
		
		// ChangeBG reads this flag to switch its renderer to the win material.
		PlayerPrefs.SetInt("Completed", 1);
		
		moving = true;
		StartCoroutine(StartMusic());
	
		StartCoroutine(Wait());
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(moving)
		{
			this.transform.Translate(Vector3.back * Time.deltaTime * 5f);	
		}
	}
	
	IEnumerator StartMusic()
	{
		myAudioController.StopMusic();
		
		yield return new WaitForSeconds(0.5f);
		
		myAudioController.FadeinAudio(MusicEnum.Epilog, 0f, 0.1f, false, false, true);
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(5.0f);
		StartCoroutine(Wait02());
		Ending.PlayAnim("ending");
	}
	
	IEnumerator Wait02()
	{
		yield return new WaitForSeconds(2.0f);
		// Character values outside 1 to 4 leave the shadow sprite unchanged.
		if(PlayerPrefs.GetInt("Character") == 1)
		{
			Shadow.PlayAnim("Mag");
		}
		if(PlayerPrefs.GetInt("Character") == 2)
		{
			Shadow.PlayAnim("Maj");
		}
		if(PlayerPrefs.GetInt("Character") == 3)
		{
			Shadow.PlayAnim("Hunt");
		}
		if(PlayerPrefs.GetInt("Character") == 4)
		{
			Shadow.PlayAnim("Drag");
		}
		
		StartCoroutine(Wait03());
	}
	
	IEnumerator Wait03()
	{
		yield return new WaitForSeconds(10.0f);
		moving = false;
	}
}
