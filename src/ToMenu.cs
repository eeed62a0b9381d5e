/*
 * Loads the "Menu" scene after adding this scene's play time to the saved total. Only from
 * "TheGame" does it mark a save and have the player store its preferences.
 */
using UnityEngine;

public class ToMenu : MonoBehaviour {
	
	private Player myPlayer;
	
	void Start()
	{
		myPlayer = ((Player)FindObjectOfType(typeof(Player)));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void GoToMenu() {
		
		float totalTime = PlayerPrefs.GetFloat("TotalTime");
		// For example, a saved 120 s plus 30 s since load stores 150 s.
		float masterTime = totalTime + Time.timeSinceLevelLoad;
		
		PlayerPrefs.SetFloat("TotalTime",masterTime);
		
		if(Application.loadedLevelName == "TheGame")
		{
			PlayerPrefs.SetInt("SaveGame", 1);
			myPlayer.SetPlayerPrefs();
		}
		else
		{
			PlayerPrefs.SetInt("SaveGame", 0);
		}
		
		Application.LoadLevel("Menu");
		
	}
	
}
