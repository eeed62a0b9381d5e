using UnityEngine;

/// <summary>
/// An earth wall. Shots and explosions with the Earth flag break it: it crumbles once, with sound
/// and debris, and the object is gone.
/// </summary>
public class Earth : LevelPrefab
{
	private bool playing;
	public GameAudio MyGameAudio;
	public GameObject Explosion;
	
	public void Destroy()
	{
		// Blocks a second sound and debris before the destroy takes effect.
		if (!playing)
		{
			playing = true;
			if (MyGameAudio != null)
			{
				MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.Crumble, false, false, transform.position, false);
			}
			if (Explosion != null)
			{
				Instantiate(Explosion, transform.position, transform.rotation);
			}
			Destroy(gameObject);
		}
	}
}
