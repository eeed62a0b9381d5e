/*
 * Shows the stored level number as "关卡 - N" and fills the progress bar from it, except in the
 * SelectDungeon scene, where the renderer is hidden.
 */
using UnityEngine;

public class LevelNameWriter : MonoBehaviour {
	
	public UIProgressBar HellBar;
	public SpriteText ThisSpriteText;
	
	private int thisLevel;
	
	
	
	void Start () 
	{
	thisLevel = PlayerPrefs.GetInt("level");
	
        if (Application.loadedLevelName != "SelectDungeon")
        {
	        renderer.enabled = true;

	        string levelText = PlayerPrefs.GetInt("level").ToString();

			ThisSpriteText.Text = "关卡 - " + levelText;
	
			SetHellBar();
		}
        else if (Application.loadedLevelName == "SelectDungeon")
	    {
	        renderer.enabled = false;
	
	    }
	}
	
	private void SetHellBar()
	{
	
		// Float division turns the level into a bar fill: level 37 gives 0.37, and level 100 fills
		// it to 1.0.
		float outLvl = thisLevel / 100.0f;
		
		HellBar.Value = outLvl;
	
	}



}
