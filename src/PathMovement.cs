using UnityEngine;

/// <summary>
/// Places the object along an iTween path each frame, based on the time since initMovement was
/// called.
/// </summary>
public class PathMovement : MonoBehaviour
{
	//Determins if auto attacking, that follows path, is true.
	public bool IsMoving = false;
	
	//Itween control points, these are the points the object follows
	public Transform[] SplineControlPoints;
	
	public float animTime;
	
	//Itween Control. animTime is the total time one entire loop around the tween points.
	//The others are for calculating the time for one loop.
	private float startTime;
	private float timeSpend;
	private float percentComplete;
	
	//Determins if the object should be destroyed after the end of the path is reached
	public bool DestroyWhenPathComplete = true;
	
	//Just a reference to its self.
	private GameObject thisGameObject;
	
	// Use this for initialization
	void Start ()
	{
		if(IsMoving == true)
		{
			// Objects that start with IsMoving false must call initMovement later so that
			// startTime is set when they spawn.
			initMovement(SplineControlPoints, animTime, DestroyWhenPathComplete);
		}
		
		// Set after initMovement, which does not use it; Update needs it before the first frame.
		thisGameObject = gameObject;
	}
	
	
	//Since sometimes objects can be deactivated, ond hold inferenced of objects that do no longer exist, we cannot initialise things in 
	//start. Therefore we create this void method, to be called where ever objects are called to be activated, or spawned. The the time 
	//vars can be calculated correctly on start.
	public void initMovement(Transform[] _controlPoints, float _time, bool shouldDestroyOnComplete)
	{
		IsMoving = true;
		animTime = _time;
		SplineControlPoints = _controlPoints;
		DestroyWhenPathComplete = shouldDestroyOnComplete;
		startTime = Time.time;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		
		if(IsMoving == true)
		{			
			//Calculates the time it has already needed to get to this point of the loop.
			timeSpend = Time.time - startTime;
			
			//Calculates the percentage complete. The time is divided by the amount of time it should take in ms.
			//time = m/1000, whereas 1 second has 1000ms and thus 1000(m)/1000(I/s) = 1 s. So to get the amount of ms it should take
			//multiple the time with 0.001. The second "*0.01" is there to convert it to a percent value, better percentType.
			percentComplete = (timeSpend/(animTime*0.01f))*0.01f;
			
			//If precentage complete, then the end of the path is reached.
			if(percentComplete >= 1 && DestroyWhenPathComplete)
			{
				//Determines which type of Movement Object it is and calls the Destroy or Reset methods from them.
				
				//IF BEMTRON IS THIS MOVEMENT OBJECT
				EnemyObject thisEnnemyObj = (EnemyObject)thisGameObject.GetComponent(typeof(EnemyObject));
				
				if( thisEnnemyObj != null)
				{
					thisEnnemyObj.DestroyMe();
				}
				else
				{
					
					//IF MENU PLAYER IS THIS MOVEMENT OBJECT
					MenuPlayer thisMenuPlayer = (MenuPlayer)thisGameObject.GetComponent(typeof(MenuPlayer));
				
					if(thisMenuPlayer != null)
					{
						thisMenuPlayer.Reset();
					}
					else
					{
						//ANY OTHER MOVEMENT OBJECT: A COLLECTABLE GOES BACK TO ITS SPAWNER'S POOL, ANYTHING ELSE IS DESTROYED.
						Collectable thisCollectable = (Collectable)thisGameObject.GetComponent(typeof(Collectable));
						if(thisCollectable != null)
						{
							thisCollectable.DestroyMe();
						}
						else
						{
							Destroy(thisGameObject);
						}
					}
				}	
			}
			
			//Itween magic.
			iTween.PutOnPath(thisGameObject,SplineControlPoints,percentComplete);
		}
	}
}
