using UnityEngine;

/// <summary>
/// A pickup that a spawner can pool. When the player takes it, it goes back to its spawner's
/// pool, or is destroyed when no spawner made it.
/// </summary>
public class Collectable : MonoBehaviour
{
	//Private Refrences of the Spanwer and its index.
	private ObjectSpawnerTriggerTarget mySpawner;
	private int mySpawnerPoolIndex;
	
	void OnTriggerEnter(Collider colliderObject)
	{
		if (colliderObject.gameObject.CompareTag("Player"))
		{
			DestroyMe();
		}
	}
	
	//Gives this object back to its spawner's pool, or destroys it when no spawner made it: when it is taken or its path ends.
	internal void DestroyMe()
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
	
	//Adds the value of the spanwer and its array index to this object, so it can be given back when taken.
	internal void AddSpawnValues(ObjectSpawnerTriggerTarget objectSpawnerTriggerTarget, int indexNum)
	{
		mySpawner = objectSpawnerTriggerTarget;
		mySpawnerPoolIndex = indexNum;
	}
}
