/*
 * Turns on the assigned particle emitter only when the saved level is 91 or higher.
 */
using UnityEngine;

public class HeatShimmer : MonoBehaviour
{
	int Level;
	
	public ParticleEmitter  MyEmitter;
	
	
	void Start () 
	{
		Level=PlayerPrefs.GetInt("level");
		
		if(Level>=91)
		{
			
			MyEmitter.emit=true;
			
		}
		
	}
	
	void Update () 
	{
	
	}
}
