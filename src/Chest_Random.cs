/*
 * With odds of 1 in Chance, Start spawns one randomly chosen prefab from Chests at this position;
 * the object destroys itself in both cases.
 */
using UnityEngine;

public class Chest_Random : LevelPrefab 
{
	[System.Serializable]
	public class WeaponsPickUp
	{
		public GameObject[] Chests;
	}
	public WeaponsPickUp SpawnWeapon;
	private GameObject ChosenChest;
	
	private int randValue;
	public int Chance;
	void Start ()
	{
		int rand = Random.Range(0, Chance);
		Debug.Log(rand.ToString());
		// Random.Range(0, Chance) gives 0..Chance-1, so only the top value passes: Chance 5 means
		// 1 in 5, and Chance 1 or less always generates.
		if(rand >= Chance - 1)
		{
			Generate();	
		}else{
			Destroy(gameObject);
		}
	}
	
	void RandWeapon()
	{	
		if(SpawnWeapon.Chests != null)
		{
			int randW = Random.Range(0, SpawnWeapon.Chests.Length);
			ChosenChest = SpawnWeapon.Chests[randW];
		}
	}
	
	void Generate()
	{
		RandWeapon();
		Instantiate(ChosenChest, transform.position, transform.rotation);
		Destroy(gameObject);
	}
	
	void Update ()
	{
	}
}
