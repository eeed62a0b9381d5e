/*
 * Picks the particle material from the saved Controller setting: 1 uses Amaterial, 0 uses
 * Ematerial, and any other value keeps the current material.
 */
using UnityEngine;

public class EorA : MonoBehaviour
{
	
	public Material Ematerial;
	public Material Amaterial;
	
	
	private ParticleRenderer PaRenderer;
	
	void Start () 
	{
		PaRenderer=(ParticleRenderer)GetComponent(typeof(ParticleRenderer));
		
		if(PlayerPrefs.GetInt("Controller")==1)
		{
				PaRenderer.material=Amaterial;
				
		}
		else if(PlayerPrefs.GetInt("Controller")==0)
		{
			PaRenderer.material=Ematerial;
		}
		
	}
}
