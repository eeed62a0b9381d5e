using UnityEngine;


public class VolumeControl : MonoBehaviour 
{
	//Refernzes the Slider for the Volume
	public UISlider VolumeSlider;
	
	// Use this for initialization
	void Start ()
	{
		//playerprefs safe has bugs, therefor we have to manually save the volume.
		//But first VolumeSlider is set to the pervious settings.
		VolumeSlider.Value = PlayerPrefs.GetFloat("Volume", 1.0f);
		// Applies the saved volume at startup; the default of 1.0 is full volume.
		AudioListener.volume = VolumeSlider.Value;
	}
	
	void Update()
	{
	}
	
	
	//Changes the volume.	
	public void SetVolume ()
	{
		AudioListener.volume = VolumeSlider.Value;
		// Saves on every change so the next Start restores it.
		PlayerPrefs.SetFloat("Volume", VolumeSlider.Value);
	}
}
