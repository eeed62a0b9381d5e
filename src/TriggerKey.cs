using UnityEngine;

/// <summary>
/// Pickup key. On the player's first contact it plays its pressed animation and collect sound, runs the trigger
/// chain once and then removes itself.
/// </summary>
public class TriggerKey : Trigger {
	
	public GameAudio MyGameAudio;

	private Transform thisTransform;
	private PackedSprite thisSprite;
	private Object Target;


	public Object[] Tagetlist;
	private int numberOfTargets;


	//Awake is used to initialize any variables or game state before the game starts. 
	void Awake()
	{	
		thisSprite = gameObject.GetComponent(typeof(PackedSprite)) as PackedSprite;
		thisTransform = transform;
		
		// Collects every TriggerTarget in the scene at load, so targets spawned later are not in
		// the list.
		ActivateTriggerTargets = GameObject.FindObjectsOfType(typeof(TriggerTarget)) as TriggerTarget[];
	}
	


    void OnTriggerEnter(Collider triggerCollider)
    {
        // Only the player takes the key.
        if (!triggerCollider.CompareTag("Player"))
            return;

        // Sprite and sound run before the hasFired check, so they play on every contact the object
        // survives.
        thisSprite.PlayAnim("down");

        MyGameAudio.PlayAudio (GameAudio.soundTypeEnum.Collect, false, false, thisTransform.position, false);


        

        //ALWAYS DO THIS!
        if (!hasFired)
        {
            // UnTrigger all other triggers
            UnTriggerMe();

            // Some logic is required to determine what should happen after triggered.
            TriggerMe();

            // Destroy objects
            DestroyObjects();

            // Enable other objects in your scene
            EnableObjects();

            // If it isn't a repeating trigger set its state
            if (OneShot)
                hasFired = true;

            // The object is destroyed after its first firing, so it cannot fire again whatever
            // OneShot is set to.
            Destroy(gameObject);
        }


    }



}
