/*
 * Destroys its object on the first frame its assigned AudioSource is not playing.
 */
using UnityEngine;

public class GunSound : MonoBehaviour
{
	
	public AudioSource thisAudioSource;
	
	void Start () 
	{
	
	}
	
	void Update ()
	{
		if(!thisAudioSource.isPlaying)
		{
			Destroy(gameObject);
		}
	}
}
