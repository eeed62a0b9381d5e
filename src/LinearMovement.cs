using UnityEngine;
using System.Collections;

/// <summary>
/// Moves back and forth between two marker objects through chained iTween MoveTo calls, each one
/// calling move again when it completes.
/// </summary>
public class LinearMovement : MonoBehaviour
{
	public GameObject GotoFirst;
	public GameObject GotoSecond;
	
	private Vector2 vectorPosFirst;
	private Vector2 vectorPosSecond;
	
	public float TimeToFirst;
	public float TimeToSecond;
	
	public float DelayAtFirst;
	public float DelayAtSecond;
	
	public float InitialDelay;
	
	// Determines in the movement towards which position the object is heading now.
	public bool GoingToFirst = true;
	
	// Should the GameObject be moving
	public bool IsMoving = true;
		
	public iTween.EaseType EaseType = iTween.EaseType.linear;
	
	//Percentage on how far to the previous location it has already has moved due to CustomItween.
	private float initialPercentageComplete;
	
	//Should this moving object but OneShot. This means, does the object only move after it gets the initial Delay ond then it stops.
	public bool OneShot;
	
	//At which position does it play which SFX
	public MoveAudioClip[] AudioClips = new MoveAudioClip[2];
	
	//Components.
	private GameAudio myGameAudio;
	private Transform myTransform;
	private GameObject thisGameObject;
	
	// Use this for initialization
	void Start()
	{
		//Get Components.
		myGameAudio = (GameAudio)this.gameObject.GetComponent(typeof(GameAudio));
		myTransform = transform;
		thisGameObject = this.gameObject;
		
		//MooveTo needs Vectors. Furthermore a Vector3 is needed to calculate the initial completion, which is why two exist.
		if(GotoFirst != null)
		{
			// A missing marker leaves its position at the zero vector.
			vectorPosFirst = GotoFirst.transform.position;
		}
		if(GotoSecond != null)
		{
			vectorPosSecond = GotoSecond.transform.position;
		}
		
		//Depending on if it is moving to one or the other go, gets the Calculation for the Initial necessary.
		if(GoingToFirst == true)
		{
			// Measured from the current goal, so an object placed between the markers only takes
			// the remaining fraction of the first leg.
			initialPercentageComplete = calcInitialPercentageComplete(vectorPosFirst, vectorPosSecond);
		}
		else
		{
			initialPercentageComplete = calcInitialPercentageComplete(vectorPosSecond, vectorPosFirst);
		}
		
		//If the Object is moving incease the initial delay
		if(IsMoving == true)
		{
			if(InitialDelay > 0)
			{
				StartCoroutine(WaitTillStartAnim(InitialDelay));
			}
			else
			{
				move();
			}	
		}
	}
	
	//Helper method to wait till the intial Wait time is over.
	private IEnumerator WaitTillStartAnim(float _InitialDelay)
	{
		yield return new WaitForSeconds(_InitialDelay);
		move();
	}
	
	
	//Calculates the percentage completeness, due to an interupt between two positions.
	private float calcInitialPercentageComplete(Vector2 _vectorPosFirst, Vector3 _vectorPosSecond)
	{
		float distanceBetweenPos = Vector3.Distance(_vectorPosFirst,_vectorPosSecond);
		float distanceToInitial = Vector3.Distance(myTransform.position, _vectorPosFirst);
		// Equal to distanceToInitial / distanceBetweenPos times 100; if the markers are 10 apart
		// and the object is 4 from the goal, this gives 40 and the method returns 0.4.
		float percentageCompleted = distanceToInitial / (distanceBetweenPos/100);
		
		// The markers sharing a position divides by zero here.
		return percentageCompleted / 100;
	}
	
	
	//REPEATIVLY MOVES THE OBJECT TILL ITS STOPPED.
	private void move()
	{		
		// Once IsMoving is false the onComplete chain ends after the current tween.
		if(IsMoving == true)
		{
			//Hashtable which hold the variables for the itween moveTo animation.
			Hashtable moveToHashtable = new Hashtable();
		
			//Determins if the object should walk toward the first or second position.
			if(GoingToFirst == true)
			{
				//Play audio if there is one, there is only one audio clip per position, or at least I do will just play the first clip.
				playImpactSound(GetClip(MoveAudioClip.AudioEnum.AudioAtPos2));

				moveToHashtable.Add("x",vectorPosFirst.x);
				moveToHashtable.Add("y",vectorPosFirst.y);
				// Only the first leg is shortened: with TimeToFirst 5 and a fraction of 0.4 it
				// takes 2 s, and every later leg takes the full time.
				moveToHashtable.Add("time",TimeToFirst * initialPercentageComplete);
				initialPercentageComplete = 1.0f;
				moveToHashtable.Add("delay", DelayAtFirst);
				moveToHashtable.Add("easeType", EaseType);
			
				//Recursively calls itself. Iterative in this Unity Approach.
				moveToHashtable.Add("onComplete","move");

			}
			else
			{
				//Play audio if there is one, there is only one audio clip per position, or at least I do will just play the first clip.
				playImpactSound(GetClip(MoveAudioClip.AudioEnum.AudioAtPos1));

				moveToHashtable.Add("x",vectorPosSecond.x);
				moveToHashtable.Add("y",vectorPosSecond.y);
				moveToHashtable.Add("time",TimeToSecond * initialPercentageComplete);
				initialPercentageComplete = 1.0f;
				moveToHashtable.Add("delay", DelayAtSecond);
				moveToHashtable.Add("easeType", EaseType);
			
				//Recursively calls itself. Iterative in this Unity Approach.
				moveToHashtable.Add("onComplete","move");

			}

			// Flipped before the tween starts, so GoingToFirst already names the next goal while
			// this leg runs.
			GoingToFirst = !GoingToFirst;
			//Itween AnimateMotion!!!
			iTween.MoveTo(thisGameObject,moveToHashtable);
		}		
	}
	
	
	/// <summary>
	/// Returns the first entry matching the enum, or null when none matches.
	/// </summary>
	private MoveAudioClip GetClip(MoveAudioClip.AudioEnum audioEnum)
	{
		foreach(MoveAudioClip moveAudioClip in AudioClips)
		{
			if(moveAudioClip.Audio == audioEnum)
			{
				return moveAudioClip;
			}
		}
		
		return null;
	}
	
	
	//Plays the AudioClip if it is not null (since not all objects have one set).
	private void playImpactSound(MoveAudioClip clipToPlay)
	{
		if(clipToPlay != null && clipToPlay.isActive)
		{
			// Throws if the object has no GameAudio component and an active clip is set.
			myGameAudio.PlayAudio(clipToPlay.myAudioClip,false,false,Vector3.zero,false);
		}
	}
	
	
	private void switchGoal()
	{
		//switches the Goal from first to seconnd or seconnd to first.
		GoingToFirst = !GoingToFirst;
	}
	
	
	private bool checkGoalReached(Vector2 goalPos)
	{
		//Should never happen sine move method is called after Tween Ends.
		if((Vector2)myTransform.position == goalPos)
		{
			GoingToFirst = !GoingToFirst;
			return true;
		}
		return false;
	}
	
	
	public void StopMovement()
	{
		//Stops the itR movement
		IsMoving = false;
	}
	
	
	public void StartMovement()
	{
		//Start the itween movement
		IsMoving = true;
		// Calling this while a tween is still running starts a second MoveTo alongside it.
		move();
	}
}
