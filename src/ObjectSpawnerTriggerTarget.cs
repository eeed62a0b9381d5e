/*
 * Keeps a pool of ready-made objects parked 100 units back on z and releases them at a steady rate
 * while this trigger target is active. initValues fills the pool and, if IsActiveAtStart is set,
 * starts at once. childEventStart schedules launchObject through InvokeRepeating, and
 * childEventStop cancels it. Each launch moves the first inactive pooled object forward to its
 * spawn point, and ResetSpawnedObject, called with the index handed to the object's
 * AddSpawnValues, parks it again.
 */
using UnityEngine;

public class ObjectSpawnerTriggerTarget : TriggerTarget 
{
	// custom inspector setting
	public int NumToSpawn;
	protected int numSpawned = 0;
	public float InitialSpawnTime;
	public float SpawnRate;
	public Object ObjectTypeToSpawn;
	public int PoolNum;
	public bool ObjectsToSpawnAreKinematic;
	internal GameObject[] objectPool;
	
	public Vector2 ForceVector;
	public ForceMode ForceType;
	
	protected enum coRoutineFunction {launchObject = 1};
	
	public bool ShouldUseCustomSpawnLocation;
	public Transform CustomSpawnPos;
	
	protected bool isActive;
	public bool IsActiveAtStart;
	public Vector3 AddedRotationToSpawnedObjects;
	public Transform SpawnParent;
	
	/// <summary>
	/// Parking offset: with a spawner at (5, 2, 0), its idle objects wait at (5, 2, -100).
	/// </summary>
	private Vector3 replacementSpawnVector = new Vector3(0, 0, 100);
	
	protected override void initValues()
	{
		initPool();
		if (IsActiveAtStart)
		{
			childEventStart();
		}
	}	
	private void initPool()
	{		
		objectPool = new GameObject[PoolNum];
		
		for (int i = 0; i < PoolNum; i++)
		{

			addToPool(i);
		}
	}
	
	private void addToPool(int indexNum)
	{
		GameObject spawnedObject;
		Quaternion addedRotation = Quaternion.identity;
		// Added to the identity's zero angles, so the spawned rotation equals
		// AddedRotationToSpawnedObjects.
		addedRotation.eulerAngles += AddedRotationToSpawnedObjects;
		
		if (ShouldUseCustomSpawnLocation)
		{
			spawnedObject = (GameObject)Instantiate(ObjectTypeToSpawn, CustomSpawnPos.position - replacementSpawnVector, addedRotation);
		}
		else
		{
			spawnedObject = (GameObject)Instantiate(ObjectTypeToSpawn, transform.position - replacementSpawnVector, addedRotation);
		}
		spawnedObject.transform.parent = SpawnParent;
		initValuesOnSpawned(spawnedObject, indexNum);
	}
	
	protected override void childEventStart()
	{
		isActive = true;
		// Calls launchObject by name, which the enum's ToString supplies, so renaming either one
		// breaks the schedule. The first call comes after InitialSpawnTime seconds, then one every
		// SpawnRate seconds.
		InvokeRepeating(coRoutineFunction.launchObject.ToString(), InitialSpawnTime, SpawnRate);
	}
	
	protected override void childEventStop()
	{
		isActive = false;
		CancelInvoke(coRoutineFunction.launchObject.ToString());
	}
	
	protected virtual void launchObject()
	{
		bool didSpawn = false;
		
		for (int i = 0; i < PoolNum; i++)
		{
			// Takes the first inactive slot; when every slot is in use nothing launches and
			// numSpawned stays put.
			if (objectPool[i].active == false)
			{
				activateSpawnedObject(objectPool[i]);
				didSpawn = true;
				break;
			}
		}
		
		if (didSpawn)
		{
			numSpawned++;
			
			// Checked only after an increment, so a NumToSpawn of zero or less never cancels the
			// schedule.
			if (numSpawned == NumToSpawn)
			{
				CancelInvoke(coRoutineFunction.launchObject.ToString());
			}
		}
		else
		{
			Debug.Log("NO MORE OBJECTS IN SPAWN POOL");
		}
	}
	
	private void activateSpawnedObject(GameObject gameObjectToActivate)
	{
		gameObjectToActivate.transform.Translate(replacementSpawnVector, Space.World);
		setToActive(gameObjectToActivate, true);
	}
	
	protected virtual void setToActive(GameObject gameObjectToActivate, bool active)
	{
		gameObjectToActivate.active = active;
		
		// Clears velocity left over from earlier use before the pooled body moves again.
		if (active && !ObjectsToSpawnAreKinematic)
		{
			gameObjectToActivate.rigidbody.velocity = Vector3.zero;
			gameObjectToActivate.rigidbody.WakeUp();
		}
	}
		
	protected virtual void initValuesOnSpawned(GameObject instantiatedObject, int indexNum)
	{
		objectPool[indexNum] = instantiatedObject;
		
		Collectable collectableItem = (Collectable)instantiatedObject.GetComponent(typeof(Collectable));	

		// Only objects with a Collectable, EnemyObject or MenuPlayer learn their index and are
		// deactivated; any other object stays active, so launchObject never picks it.
		if (collectableItem != null)
		{
			collectableItem.AddSpawnValues(this, indexNum);
			setToActive(instantiatedObject, false);
		}
		else
		{
			EnemyObject enemyObject = (EnemyObject)instantiatedObject.GetComponent(typeof(EnemyObject));
			
			if (enemyObject!= null)
			{
				enemyObject.AddSpawnValues(this, indexNum);
				setToActive(instantiatedObject, false);
			}
			else
			{
				MenuPlayer menuPlayer = (MenuPlayer)instantiatedObject.GetComponent(typeof(MenuPlayer));
				
				if (menuPlayer != null)
				{
					menuPlayer.AddSpawnValues(this, indexNum);
					setToActive(instantiatedObject, false);
				}
			}
		}
	}
	
	public virtual void ResetSpawnedObject(int mySpawnerPoolIndex)
	{		
		if (!ObjectsToSpawnAreKinematic)
		{	
			// Puts the body to sleep before it is hidden and moved back to its parking spot.
			objectPool[mySpawnerPoolIndex].rigidbody.Sleep();
		}
		
		setToActive(objectPool[mySpawnerPoolIndex], false);
		// Resets to the spawn location used at creation, this spawner's or the custom one.
		objectPool[mySpawnerPoolIndex].transform.position = (ShouldUseCustomSpawnLocation ? CustomSpawnPos.position : transform.position) - replacementSpawnVector;
	}
}
