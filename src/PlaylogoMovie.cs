using UnityEngine;

public class PlaylogoMovie : MonoBehaviour {
	
	public MovieTexture movTexture;
	public MovieTexture movTextureLoop;
	public Material loop;
	
	// Use this for initialization
	void Start () {
		movTexture.Play();
		movTexture.loop = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Also true on the first frame if the intro has not started yet, which would skip straight
		// to the loop.
		if(movTexture.isPlaying == false && movTextureLoop.isPlaying == false)
		{
			movTexture.Stop();
			// Swaps to the loop material so the looping texture is what is shown.
			renderer.material = loop;
			movTextureLoop.loop = true;
			movTextureLoop.Play();
		}
		
	}
	
}
