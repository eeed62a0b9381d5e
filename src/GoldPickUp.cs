using UnityEngine;

public class GoldPickUp : Consumable 
{
	//Amount of gold
	public int Nuggets = 1;
	
	//Visual effect, oh I cannot make new animations
	public GameObject bang;
	
	protected override void pickUp ()
	{
		// Spawns the effect at z 0 whatever the pickup's own depth is.
		Instantiate(bang,new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
		
		myScoreController.ConsumableCollected(Nuggets);
		
		//PlayerPrefs can only save 32bit integers, or in format Int, therefor do not use bigGozzy numbers.
		//Since Int is with a sign, 2,147,483,647 is the max value.
		int goldAmount = PlayerPrefs.GetInt("GoldCollected");
		// Adds to the lifetime total saved across sessions, separate from the per-run score above
		// it.
		int goldAmountFinal = goldAmount + Nuggets;
		PlayerPrefs.SetInt("GoldCollected", goldAmountFinal);
		
		destroyMe();
	}
	

	private void destroyMe()
	{
		// Destroyed after the count is saved, so the pickup can only be counted once.
		Destroy(gameObject);	
	}
}
