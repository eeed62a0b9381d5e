using UnityEngine;

public class ChangeBG : MonoBehaviour 
{
	public Material win;
	public Renderer thisMaterial;
	
	// Use this for initialization
	void Start ()
	{
		// Set to 1 by StartStory, so the win background shows once the ending has been reached.
		if(PlayerPrefs.GetInt("Completed") == 1)
			thisMaterial.material = win;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
