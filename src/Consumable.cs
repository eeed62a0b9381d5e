/*
 * Base for level pickups: Awake caches a GameAudio component, Start takes the shared
 * SpawnController's score controller and player object, and OnTriggerEnter calls pickUp only when
 * that exact player object enters the trigger.
 */
using UnityEngine;

public class Consumable : LevelPrefab 
{
	
	private SpawnController thisSpawnController;	
	protected ScoreController myScoreController;	
	
	private GameAudio myGameAudio;
	
	//the player object to pick up this item
	public	GameObject myPlayerObject;
	

	
	void Awake()
	{
		myGameAudio=(GameAudio)gameObject.GetComponent(typeof(GameAudio));
	}
	
	void Start () 
	{
		thisSpawnController=SpawnController.ThisSpawnController;
		myScoreController=thisSpawnController.ScoreControllerObject;
		
		myPlayerObject=thisSpawnController.PlayerObject.gameObject;
	}
	
	
	public void OnTriggerEnter (Collider colliderObject)
	{
		if (colliderObject.gameObject==myPlayerObject)
		{
			pickUp();
		}
	}
	
     /// <summary>
     /// Does nothing unless a subclass overrides it.
     /// </summary>
     protected virtual void pickUp()
    {

    }
}
