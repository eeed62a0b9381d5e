/*
 * Moves a boss back and forth along iTween paths built from scene objects named Path01-Path04.
 * Update places it by how far along the current path it is, and Wait pauses at each end, spawns
 * WaitSpawn, counts trips and picks the next path. After TripsBeforeGoingMiddle legs it takes one
 * middle path, spawns EnemySpawn there and resets the count. CanTakeDammage is on while moving and
 * off while waiting.
 */
using UnityEngine;
using System.Collections;

public class SimpleMoveOnPathScript : MonoBehaviour 
{
	private PackedSprite thisSprite;
	public bool IsMoving;
	public Transform[] SplineControlPointsRight;
	public Transform[] SplineControlPointsLeft;
	public Transform[] SplineControlPointsMiddleRight ;
	public Transform[] SplineControlPointsMiddleLeft;
	public float animTime;
 
	private float startTime;
	private float timeSpend;
	public float percentComplete;
	
	private GameObject thisGameObject;
	
	public bool GoingRight;
	
	public GameObject P01;
	
	public int WaitAndShoot;
	
	public int TripsBeforeGoingMiddle;
	private int TripsBeforeGoingMiddleStart;
	private bool Waiting;
	private bool GoingMiddle;
	
	private bool DoneMiddle;
	
	public BossScriptNoMovement mybossScript;
	
	public GameObject WaitSpawn;
	public GameObject EnemySpawn;
	
	void Start()
	{
		mybossScript = (BossScriptNoMovement) transform.GetComponent(typeof(BossScriptNoMovement));
		mybossScript.CanTakeDammage = true;
		
		thisSprite = (PackedSprite) transform.GetComponent(typeof(PackedSprite));
		thisSprite.PlayAnim("left");
		startTime = Time.time;
		thisGameObject = this.gameObject;
		GoingRight = true;
		startTime = Time.time;
		
		// Saved so the trip count can be restored after each middle pass.
		TripsBeforeGoingMiddleStart = TripsBeforeGoingMiddle;
		
		// The arrays must already be sized in the inspector (at least 2 middle and 3 side
		// entries), because Start only fills their slots.
		SplineControlPointsMiddleRight[0] = GameObject.Find("Path03").transform;
		SplineControlPointsMiddleRight[1] = GameObject.Find("Path04").transform;
		
		SplineControlPointsMiddleLeft[0] = GameObject.Find("Path01").transform;
		SplineControlPointsMiddleLeft[1] = GameObject.Find("Path04").transform;
	
		SplineControlPointsRight[0] = GameObject.Find("Path01").transform;
		SplineControlPointsRight[1] = GameObject.Find("Path02").transform;
		SplineControlPointsRight[2] = GameObject.Find("Path03").transform;
		
		SplineControlPointsLeft[0] = GameObject.Find("Path03").transform;
		SplineControlPointsLeft[1] = GameObject.Find("Path02").transform;
		SplineControlPointsLeft[2] = GameObject.Find("Path01").transform;
		
	}
	
	void Update()
	{
		if(GoingRight && !Waiting && !GoingMiddle)
		{
			timeSpend = Time.time - startTime;
			// Simplifies to timeSpend / animTime, e.g. animTime 4 with 2 s elapsed gives 0.5; the
			// value is not clamped, and Waiting, set inside Wait, stops this branch in the same
			// frame the leg ends.
			percentComplete = timeSpend / (animTime * .01f) * .01f;
			iTween.PutOnPath(thisGameObject,SplineControlPointsRight,percentComplete);
			if(percentComplete >= 1)
			{
				StartCoroutine(Wait());
			}
		}
		else if(!GoingRight && !Waiting && !GoingMiddle)
		{
			timeSpend = Time.time - startTime;
			percentComplete = timeSpend / (animTime * .01f) * .01f;
			iTween.PutOnPath(thisGameObject,SplineControlPointsLeft,percentComplete);
			if(percentComplete >= 1)
			{
				StartCoroutine(Wait());
			}
		}	
		else if(!GoingRight && !Waiting && GoingMiddle)
		{
			timeSpend = Time.time - startTime;
			percentComplete = timeSpend / (animTime * .01f) * .01f;
			iTween.PutOnPath(thisGameObject,SplineControlPointsMiddleLeft,percentComplete);
			if(percentComplete >= 1)
			{
				StartCoroutine(Wait());
			}
		}	
		else if(GoingRight && !Waiting && GoingMiddle)
		{
			timeSpend = Time.time - startTime;
			percentComplete = timeSpend / (animTime * .01f) * .01f;
			iTween.PutOnPath(thisGameObject,SplineControlPointsMiddleRight,percentComplete);
			if(percentComplete >= 1)
			{
				StartCoroutine(Wait());
			}
		}
		else if(DoneMiddle)
		{
		}
	}
	
	
	IEnumerator Wait()
	{
		// Set before the first yield, so Update stops starting new Wait calls as soon as this one
		// begins.
		Waiting = true;
		mybossScript.CanTakeDammage = false;
		if(!DoneMiddle)
		{
			Instantiate(WaitSpawn, transform.position, Quaternion.identity);
		}
		thisSprite.PlayAnim("stop");
		// A finished middle leg sets DoneMiddle, which skips the second WaitSpawn and selects the
		// reset branch below.
		if(GoingMiddle)
		{
			DoneMiddle = true;
			thisSprite.PlayAnim("Hurt");
			Instantiate(EnemySpawn, transform.position, Quaternion.identity);
		}
		// Counts every leg, middle ones included; with TripsBeforeGoingMiddle 3, three side legs
		// bring the count to 0 and the middle path starts, and the middle leg takes it to -1.
		TripsBeforeGoingMiddle = TripsBeforeGoingMiddle - 1;
		yield return new WaitForSeconds(WaitAndShoot);	
		if(!DoneMiddle)
		{
			Instantiate(WaitSpawn, transform.position, Quaternion.identity);
		}
		if(TripsBeforeGoingMiddle > 0)
		{
			if(GoingRight)
			{
				thisSprite.PlayAnim("right");
				startTime = Time.time;
				Waiting = false;
				GoingRight = false;
				mybossScript.CanTakeDammage = true;
			}
			else
			{
				thisSprite.PlayAnim("left");
				startTime = Time.time;
				Waiting = false;
				GoingRight = true;
				mybossScript.CanTakeDammage = true;
			}
		}
		else if(!DoneMiddle)
		{
			GoingMiddle = true;
			// GoingRight is left unchanged here, so the middle leg uses MiddleRight after a
			// right-going leg and MiddleLeft after a left one.
			if(GoingRight)
			{
				thisSprite.PlayAnim("right");
				startTime = Time.time;
				Waiting = false;
				mybossScript.CanTakeDammage = true;
			}
			else
			{
				thisSprite.PlayAnim("left");
				startTime = Time.time;
				Waiting = false;
				mybossScript.CanTakeDammage = true;
			}
		}
		else if(DoneMiddle)
		{
			GoingMiddle = false;
			DoneMiddle = false;
			// Once the boss's Health is 3000 or lower, legs take 2 seconds and the trip count
			// before the next middle pass becomes 1 to 4.
			if(mybossScript.Health <= 3000)
			{
				animTime = 2f;
				TripsBeforeGoingMiddleStart = Random.Range(1, 5);
			}
			TripsBeforeGoingMiddle = TripsBeforeGoingMiddleStart;
			startTime = Time.time;
			Waiting = false;
			if(GoingRight)
			{
				thisSprite.PlayAnim("right");
				GoingRight = false;
				mybossScript.CanTakeDammage = true;
			}
			else
			{
				thisSprite.PlayAnim("left");
				GoingRight = true;
				mybossScript.CanTakeDammage = true;
			}
		}
	}
}
