using UnityEngine;
using System.Collections;

/// <summary>
/// Rotates this object, or its parent when RotatesAroundSelf is false, by RotateAngleZ degrees per
/// tween through iTween.
/// </summary>
public class CircularMovement : MonoBehaviour 
{
	//Rotation
	public GameObject RotateStartPos;
	public float Time;
	public float RotateAngleZ;
	public bool RotatesAroundSelf = true;
	public bool movingClockwise = true;
	
	//Components
	private Transform myTransform;
	
	//Itween Variables
	public iTween.LoopType LoopType;
	public iTween.EaseType EaseType;
	private Hashtable transformHashtable = new Hashtable();
	
	//Game Objects
	private GameObject rotatingGameObject;
	
	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
		
		//Determines if the object rotates around itself or its Parent. So if you want an object travelling around a planet
		//The object goes on the planet and this is clicked. All the object's children will be rotated around it.
		if(RotatesAroundSelf == false)
		{
			// Throws if RotatesAroundSelf is false and the object has no parent; every child of
			// that parent turns with it.
			rotatingGameObject = myTransform.parent.gameObject;
		}
		else
		{
			rotatingGameObject = this.gameObject;
		}
		
		initHashtable();
		circularMovement();
	}
	
	
	//Sets up the Itear hashtable fo the Rotation.
	private void initHashtable()
	{
		if(movingClockwise == false)
		{
			// Turns the rotation counterclockwise by negating the angle, so 90 becomes -90.
			RotateAngleZ *= -1;
		}
		
		transformHashtable.Add("z", RotateAngleZ);
		transformHashtable.Add("time",Time);
		transformHashtable.Add("looptype", LoopType);
		transformHashtable.Add("easetype", EaseType);
	}
	
	
	//Does the rotation.
	private void circularMovement()
	{
		// RotateAdd rotates relative to the current rotation, so with a loop type set each cycle
		// adds RotateAngleZ again.
		iTween.RotateAdd(rotatingGameObject, transformHashtable);
	}
	
}
