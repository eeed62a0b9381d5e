using UnityEngine;

/// <summary>
/// Base class of the enemies and hazards. Start finds the player through the SpawnController and
/// calls initValues; touching the player hurts it and pushes it away. An object that came from a
/// spawner's pool gives itself back to the spawner in DestroyMe instead of being destroyed.
/// </summary>
public class EnemyObject : MonoBehaviour
{
	protected SpawnController mySpawnController;
	protected Player myPlayer;
	
	/// <summary>
	/// Set while the player is inside the child range trigger (EnemyObjectRangeRangeCollision).
	/// </summary>
	protected bool playerInRange;
	
	//Private Refrences of the Spanwer and its index.
	private ObjectSpawnerTriggerTarget mySpawner;
	private int mySpawnerPoolIndex;
	
	private Transform thisTransform;
	
	/// <summary>
	/// The push is a velocity given to the player's rigidbody: 20 sideways away from this object
	/// and 15 upward.
	/// </summary>
	private Vector3 pushVelocity = new Vector3(20, 15, 0);
	
	protected virtual void Start()
	{
		if (SpawnController.ThisSpawnController == null)
		{
			SpawnController.CreateSpawnController();
		}
		mySpawnController = SpawnController.ThisSpawnController;
		myPlayer = mySpawnController.PlayerObject;
		
		initValues();
	}
	
	protected virtual void initValues()
	{
		thisTransform = transform;
	}
	
	/// <summary>
	/// Knocks the player away from the side of this object it touched. Needs the setup of
	/// initValues.
	/// </summary>
	protected virtual void pushPlayer()
	{
		if (thisTransform != null && myPlayer != null)
		{
			Rigidbody playerBody = myPlayer.rigidbody;
			if (playerBody != null && !playerBody.isKinematic)
			{
				float side = 1;
				if (myPlayer.transform.position.x < thisTransform.position.x)
				{
					side = -1;
				}
				playerBody.velocity = new Vector3(pushVelocity.x * side, pushVelocity.y, 0);
			}
		}
	}
	
	protected virtual void OnTriggerEnter(Collider collision)
	{
		if (collision.gameObject.CompareTag("Player"))
		{
			// The player that touched is taken from the collider when it carries one, so the hit
			// does not depend on the SpawnController having it.
			Player touchedPlayer = collision.GetComponent(typeof(Player)) as Player;
			if (touchedPlayer != null)
			{
				myPlayer = touchedPlayer;
			}
			if (myPlayer != null)
			{
				myPlayer.TakeHit();
				pushPlayer();
			}
		}
	}
	
	public void ChildTriggerEntered()
	{
		playerInRange = true;
	}
	
	public void ChildTriggerExited()
	{
		playerInRange = false;
	}
	
	//Adds the value of the spanwer and its array index to this object. So this object can be reset via DestroyMe.
	internal void AddSpawnValues(ObjectSpawnerTriggerTarget objectSpawnerTriggerTarget, int indexNum)
	{
		mySpawner = objectSpawnerTriggerTarget;
		mySpawnerPoolIndex = indexNum;
	}
	
	/// <summary>
	/// A pooled object goes back to its spawner's pool; any other object is destroyed.
	/// </summary>
	public void DestroyMe()
	{
		if (mySpawner != null)
		{
			mySpawner.ResetSpawnedObject(mySpawnerPoolIndex);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
