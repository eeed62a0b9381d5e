using UnityEngine;

/// <summary>
/// Returns a pooled object to the spawner that created it.
/// </summary>
public class MenuPlayer : MonoBehaviour
{
	//Private Refrences of the Spanwer and its index.
	private ObjectSpawnerTriggerTarget mySpawner;
	private int mySpawnerPoolIndex;
	
	// Does objects and adds its spawner and spawnindex to this object.
	internal void Reset ()
	{
		//If the spawner is not null, determined by the fact that the animation for destruction of the bemtron was played.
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
