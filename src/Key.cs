/*
 * Key pickup: Start finds the GUI controller and one LevelComplete door and plays the Idle
 * animation only if a door exists. When the player touches the key, it tells the GUI, opens the
 * door, spawns bang at its position with z 0 and destroys itself.
 */
using UnityEngine;

public class Key : LevelPrefab
{
	
	private bool hasBeenTriggered=false;

	private GuiController myGuiController;
	
	public int AnimTime;
	public PackedSprite KeySprite;
	
	
	private ScoreController myScoreController;
	
	
	private int thisLevel;

	private Player myPlayer;
	
	public GameObject bang;
	
	void Start()
	{
		myGuiController= (GuiController)FindObjectOfType(typeof(GuiController));
		
		
		myScoreController=SpawnController.ThisSpawnController.ScoreControllerObject;
		
		
		//find the LevelComplete block; FindObjectOfType only finds one
		Door=((LevelComplete)FindObjectOfType(typeof(LevelComplete)));
        
	
		

		if (Door!=null)
		{
			KeySprite.PlayAnim("Idle");
		}
	}
		
	LevelComplete Door;
	
	void OnTriggerEnter(Collider colliderObject)
	{
		// Only the player takes the key.
		if (!colliderObject.CompareTag("Player"))
			return;
		myGuiController.FoundKey();
		
		
		Door.OpenDoor();
		
		
		// z is set to 0 rather than the key's own depth.
		Instantiate(bang,new Vector3(transform.position.x,transform.position.y,0), Quaternion.identity);
		
		Destroy(gameObject);
	}
	
	 internal void DestroyCage()
    {
    }
    internal void PlayCageDestroySound()
    {
    }
}
