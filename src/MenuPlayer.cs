using UnityEngine;

/// <summary>
/// Returns a pooled object to the spawner that created it.
/// </summary>
public class MenuPlayer : MonoBehaviour
{
	//Private Refrences of the Spanwer and its index.
	private ObjectSpawnerTriggerTarget mySpawner;
	private int mySpawnerPoolIndex;
	
	// Hands this object back to the pool of the spawner that made it.
	internal void Reset ()
	{
		if(mySpawner != null)
		{
			// Does nothing until AddSpawnValues has been called.
			mySpawner.ResetSpawnedObject(mySpawnerPoolIndex);
		}
	}
		
	
	//Adds the value of the spanwer and its array index to this object. So this object can be reset via the methode Reset.
	internal void AddSpawnValues ( ObjectSpawnerTriggerTarget objectSpawnerTriggerTarget, int indexNum)
	{
		mySpawner = objectSpawnerTriggerTarget;
		mySpawnerPoolIndex = indexNum;
	}
}
