/*
 * Makes sure the shared SpawnController exists, creating it if missing. It then takes that
 * controller's AudioController, resets time scale to 1 and fades in the menu music.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	

	private AudioController myAudioController;
	private SpawnController thisSpawnController;

	


	void Start ()
	{
		if (SpawnController.ThisSpawnController == null)
		{
			SpawnController.CreateSpawnController();
		}
		
		thisSpawnController = SpawnController.ThisSpawnController;

		// Reference to the AudioController
		// Used to control the AudioController's behaviours
		myAudioController = thisSpawnController.AudioControllerObject;

        
        Time.timeScale = 1;
		
		myAudioController.FadeinAudio(MusicEnum.Menu, 1.0f, 1.0f, false, true, false);


		

	


	}
	

}
