using UnityEngine;

public class YouReachedLevel : MonoBehaviour 
{
	
	public SpriteText myText;
	
	private int thisLevel;
	
	// Use this for initialization
	void Start ()
	{	
		thisLevel = PlayerPrefs.GetInt("level");
		
		myText.Text = "你到达关卡" + thisLevel.ToString();
		
		// Only raises the saved best level and never lowers it.
		if(thisLevel > PlayerPrefs.GetInt("LevelReached"))
		{
			PlayerPrefs.SetInt("LevelReached" , thisLevel);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
