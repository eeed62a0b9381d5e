using UnityEngine;
using System.Collections;

public class BossKill : MonoBehaviour
{
	bool slowed;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(TimePause());
		
		// Only slows time that is running at normal speed, so an existing slowdown or pause is
		// kept.
		if(Time.timeScale == 1)
		{
			Time.timeScale = 0.5f;
			slowed = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	IEnumerator TimePause ()
	{
		//AudioController check
		AudioController aController =  FindObjectOfType(typeof(AudioController)) as AudioController;
		
		//Lower the audioPitch.
		aController.SetPitch(1.0f,-0.5f,0.5f,false,0.0f);
		
		//Destroy the collider so no more kill on impact can take place. :D
		Destroy(this.gameObject.collider);

		// Scaled time: at 0.5 speed this wait lasts about 4 real seconds.
		yield return new WaitForSeconds(2.0f);
		
		aController.SetPitch(0.5f,0.5f,0.1f,true,1.0f);
		
		// Sets normal speed only if this script slowed it.
		if(slowed)
		{
			Time.timeScale = 1;
		}
	}
}
