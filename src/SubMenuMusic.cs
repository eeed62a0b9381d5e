/*
 * Menu button handlers that toggle music, or erase all saved preferences, restore full volume and
 * reload the current scene.
 */
using UnityEngine;

public class SubMenuMusic : MonoBehaviour {
	
	public void SetMusicOnOff(){
		GameStateController.ChangeMusicOnOff();
	}
	
	public void ResetGame(){
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetFloat("Volume",1.0f);
		Application.LoadLevel(Application.loadedLevel);
	}
	
}
