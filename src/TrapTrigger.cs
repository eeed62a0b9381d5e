/*
 * A trigger zone that springs a linked SpikeTrap and spawns objects 8 units above itself. With
 * SpringRandom set, it fires on its own at random intervals from Start. Otherwise any entering
 * collider springs the trap at once, and Wait, two seconds later, can spawn an enemy or a launched
 * Rigidbody and springs the trap again; CoStarted blocks a second delayed spawn while one is
 * pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrapTrigger : MonoBehaviour 
{
	public SpikeTrap myTrap;
	
	public GameObject Smoke;
	
	public GameObject SpawnObject;
	public Rigidbody SpawnObjectWithforce;
	public bool SpawnWithForce;
	public int Force;
	public bool SpawnEnemy;
	private Rigidbody myBullet;
	
	bool CoStarted;
	
	public bool SpringRandom;
 
	void Start ()
	{
		CoStarted = false;
		if(SpringRandom )
		{
			StartCoroutine(WaitRandom());
		}
	}

	IEnumerator WaitRandom ()
	{
		// Integer Range excludes 10, so the delay is a whole 0 to 9 seconds, plus the two seconds
		// inside Wait.
		int randTime = Random.Range(0,10);
		yield return new WaitForSeconds(randTime);
		SpringMyTrap();
		if(SpringRandom)
		{
			StartCoroutine(WaitRandom());
		}
	}

	void SpringMyTrap ()
	{
		StartCoroutine(Wait());	
	}

	IEnumerator Wait()
	{
		CoStarted = true;
		yield return new WaitForSeconds(2);
		if(SpawnEnemy)
		{
			Instantiate(SpawnObject, new Vector3(transform.position.x, transform.position.y + 8, transform.position.z),transform.rotation);
		}
		if(SpawnWithForce)
		{
			myBullet = Instantiate(SpawnObjectWithforce, new Vector3(transform.position.x, transform.position.y + 8, transform.position.z),transform.rotation) as Rigidbody;
			myBullet.velocity = transform.TransformDirection(Vector3.up * Force);
		}
		if(myTrap != null)
		{
			myTrap.SpringTrap();
		}
		CoStarted = false;
	}
	
	void OnTriggerEnter(Collider collision)
	{
		if(!SpringRandom)
		{
			if(myTrap != null)
			{
				myTrap.SpringTrap();
			}
			// Without SpawnEnemy, SpawnObject appears at once (unless SpawnWithForce is set) and
			// Wait only adds the forced object and springs again; with SpawnEnemy, Smoke shows now
			// and the enemy comes two seconds later.
			if(SpawnObject != null && !CoStarted && !SpawnEnemy)
			{
				if(!SpawnWithForce)
				{
					Instantiate(SpawnObject, new Vector3(transform.position.x, transform.position.y + 8, transform.position.z),transform.rotation);
				}
				SpringMyTrap();
			}
			else if(SpawnObject != null && !CoStarted && SpawnEnemy)
			{

				Instantiate(Smoke, new Vector3(transform.position.x, transform.position.y + 8, transform.position.z),transform.rotation);
				SpringMyTrap();
			}
			else if(SpawnWithForce && !CoStarted)
			{
				Instantiate(Smoke, new Vector3(transform.position.x, transform.position.y + 8, transform.position.z),transform.rotation);
				SpringMyTrap();	
			}
		}
	}
}
