/*
 * Moves a boss back and forth around a loop of six scene points named Path01 to Path06, using
 * iTween to place it on the curve by elapsed time. Each lap ends in the Wait coroutine, which
 * makes the boss damageable through its BossScriptNoMovement component, plays the hit and attack
 * animations, spawns objects, then sends it around the other way and makes it invulnerable again.
 * While Pause is set the path is not followed; setting StartAni starts a timer that clears it.
 */
using UnityEngine;
using System.Collections;

public class SimpleMoveOnPathDevilScript : MonoBehaviour
{

	private PackedSprite thisSprite;
	public bool IsMoving;

	
	public Transform[] SplineControlPointsRight;
	public Transform[] SplineControlPointsLeft;
	public Transform[] SplineControlPointsMiddleRight;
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
	public bool Pause;
	public bool StartAni;
	public float StartAniTime;
	public float myHeadTime;
	

	// Use this for initialization
	void Start ()
	{
		mybossScript = (BossScriptNoMovement)gameObject.transform.GetComponent(typeof(BossScriptNoMovement));
		thisSprite = (PackedSprite)gameObject.transform.GetComponent(typeof(PackedSprite));
		mybossScript.CanTakeDammage = true;
		thisSprite.PlayAnim ("left");
		startTime = Time.time;
		thisGameObject = gameObject;
		GoingRight = true;
		startTime = Time.time;
		TripsBeforeGoingMiddleStart = TripsBeforeGoingMiddle;
		
		// The arrays must already be sized in the inspector, seven slots for each lap array and
		// two for each middle one, since SetValue does not grow them. The right lap runs Path01
		// through Path06 and back to Path01; the left lap runs the same points in reverse.
		SplineControlPointsMiddleRight.SetValue (GameObject.Find ("Path01").transform,0);
		SplineControlPointsMiddleRight.SetValue (GameObject.Find ("Path02").transform,1);
		SplineControlPointsMiddleLeft.SetValue (GameObject.Find ("Path06").transform,0);
		SplineControlPointsMiddleLeft.SetValue (GameObject.Find ("Path05").transform,1);
		
		SplineControlPointsRight.SetValue (GameObject.Find ("Path01").transform,0);
		SplineControlPointsRight.SetValue (GameObject.Find ("Path02").transform,1);
		SplineControlPointsRight.SetValue (GameObject.Find ("Path03").transform,2);
		SplineControlPointsRight.SetValue (GameObject.Find ("Path04").transform,3);
		SplineControlPointsRight.SetValue (GameObject.Find ("Path05").transform,4);
		SplineControlPointsRight.SetValue (GameObject.Find ("Path06").transform,5);
		SplineControlPointsRight.SetValue (GameObject.Find ("Path01").transform,6);
		SplineControlPointsLeft.SetValue (GameObject.Find ("Path01").transform,0);
		SplineControlPointsLeft.SetValue (GameObject.Find ("Path06").transform,1);
		SplineControlPointsLeft.SetValue (GameObject.Find ("Path05").transform,2);
		SplineControlPointsLeft.SetValue (GameObject.Find ("Path04").transform,3);
		SplineControlPointsLeft.SetValue (GameObject.Find ("Path03").transform,4);
		SplineControlPointsLeft.SetValue (GameObject.Find ("Path02").transform,5);
		SplineControlPointsLeft.SetValue (GameObject.Find ("Path01").transform,6);
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Pause == false)
		{
			if (GoingRight == true && Waiting == false && GoingMiddle == false)
			{
				timeSpend = Time.time - startTime;
				// Works out to timeSpend / animTime: with animTime 4, two seconds in gives 0.5,
				// and the lap ends at 4 s.
				percentComplete = (timeSpend/(animTime * 0.01f)) * 0.01f;
				iTween.PutOnPath(thisGameObject, SplineControlPointsRight, percentComplete);
				if (percentComplete >= 1)
				{		
					// Wait sets Waiting at once, so later frames skip this branch and the
					// coroutine starts only once per lap.
					StartCoroutine (Wait());
				}
			}
			else if (GoingRight == false && Waiting == false && GoingMiddle == false)
			{
				timeSpend = Time.time - startTime;
				percentComplete = (timeSpend/(animTime * 0.01f)) * 0.01f;
				iTween.PutOnPath(thisGameObject, SplineControlPointsLeft, percentComplete);
				if (percentComplete >= 1)
				{		
					StartCoroutine (Wait());
				}
			}
		}
		else
		{
			if (StartAni == true)
			{
				StartAni = false;
				// Cleared first so the timer starts only once; until Pause clears, later frames
				// pin z at 20.
				StartCoroutine (StartAniWait ());
			}
			else
			{
				transform.position = new Vector3 (transform.position.x, transform.position.y, 20);
			}
		}
	}
		
	IEnumerator StartAniWait ()
	{
		yield return new WaitForSeconds (StartAniTime);
		Pause = false;
	}
	
	IEnumerator Attack ()
	{
		// Delays the attack animation until after the Hurt animation started in Wait.
		yield return new WaitForSeconds (0.4666667f);
		thisSprite.PlayAnim ("attack");
	}
	
	IEnumerator Wait ()
	{
		Waiting = true;
		mybossScript.CanTakeDammage = true;
		thisSprite.PlayAnim ("Hurt");
		StartCoroutine (Attack());
		if (DoneMiddle == false)
		{
			Instantiate (WaitSpawn, transform.position, Quaternion.identity);	
		}
		if (GoingMiddle == true)
		{
			DoneMiddle = true;
			thisSprite.PlayAnim ("Hurt");
			Instantiate (EnemySpawn, transform.position, Quaternion.identity);	
		}
		// Counts laps: with TripsBeforeGoingMiddle 3, the first two stops reverse and spawn
		// EnemySpawn, and the third takes the reset branch.
		TripsBeforeGoingMiddle = TripsBeforeGoingMiddle - 1;
		// WaitAndShoot is an int, so the pause is a whole number of seconds.
		yield return new WaitForSeconds (WaitAndShoot);
		if (DoneMiddle == false)
		{
			Instantiate (WaitSpawn, transform.position, Quaternion.identity);	
		}
		if (TripsBeforeGoingMiddle > 0)
		{
			if (GoingRight == true)
			{
				thisSprite.PlayAnim ("right");
				startTime = Time.time;
				Waiting = false;
				GoingRight = false;
				mybossScript.CanTakeDammage = false;
				Instantiate (EnemySpawn, transform.position, Quaternion.identity);	
			}
			else
			{
				thisSprite.PlayAnim ("left");
				startTime = Time.time;
				Waiting = false;
				GoingRight = true;
				mybossScript.CanTakeDammage = false;
				Instantiate (EnemySpawn, transform.position, Quaternion.identity);	
			}
		}
		else
		{
			GoingMiddle = false;
			DoneMiddle = false;
			// At 3000 health or less, laps take 2 s and the next lap count is drawn from 1 to 4,
			// since the int Random.Range excludes 5.
			if (mybossScript.Health <= 3000)
			{
				animTime = 2;
				TripsBeforeGoingMiddleStart = Random.Range(1,5);
			}
			TripsBeforeGoingMiddle = TripsBeforeGoingMiddleStart;
			startTime = Time.time;
			Waiting = false;
			if (GoingRight == true)
			{
				thisSprite.PlayAnim ("right");
				GoingRight = false;
				mybossScript.CanTakeDammage = false;
			}
			else
			{
				thisSprite.PlayAnim ("left");
				GoingRight = true;
				mybossScript.CanTakeDammage = false;
			}
		}
	}
}
