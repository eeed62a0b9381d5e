/*
 * A breakable wall that plays the crumble sound, spawns Explosion and destroys itself, either when
 * Destroy is called or when anything enters its trigger; playing makes the effect happen at most
 * once.
 */
using UnityEngine;
 
public class DisWall : LevelPrefab 
{
	private PackedSprite thisSprite;
	private bool playing;
	public GameAudio MyGameAudio;
	private Transform thisTransform;
	public GameObject Explosion;
	void Start() 
	{
		playing = false;
		thisSprite = this.gameObject.GetComponent(typeof(PackedSprite)) as PackedSprite;	
		thisTransform = transform;
	}
	
	public void Destroy () 
	{
		if(!playing)
		{
			MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.Crumble,false,false, thisTransform.position,false);
			playing = true;
			Instantiate(Explosion, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Removes the collider even when playing is already set.
		Destroy(gameObject.collider);
		if (!playing)
		{
			MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.Crumble, false, false, thisTransform.position,false);
			playing = true;
			Instantiate(Explosion, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}	
}
