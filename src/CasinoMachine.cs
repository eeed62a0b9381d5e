/*
 * A slot machine that picks one of three currencies at Start and takes Price of it when the player
 * presses Pickup in its trigger. After a two-second roll it may spawn a random prize for that
 * currency at Spawn. The rolling flag blocks new purchases until LetsRoll resumes, and
 * DestroyMachine replaces the machine with the Disapear effect.
 */
using UnityEngine;
using System.Collections;

public class CasinoMachine : MonoBehaviour 
{
	private SpawnController thisSpawnController;
	
	public GameObject myPlayerObject;
	public Player myPlayerSc;
	
	private ScoreController myScoreController;
	private WeaponSelected myWeaponSc;
	
	public GameObject Disapear;
	public PackedSprite Cost;
	public PackedSprite Roll;
	public CostEnum ChosenCost;
	private bool rolling;
	public int Price = 1;
	public int ChanceCost = 10;
	/// <summary>
	/// Each ChanceWin value is the exclusive upper bound of a roll that wins only on exactly 1, so
	/// 10 gives a 1 in 10 chance; at 1 or below it never wins.
	/// </summary>
	public int ChanceWinGold = 10;
	public int ChanceWinHeart = 10;
	public int ChanceWinBomb = 10;
	
	public Transform Spawn;
	
	public GoldItems SpawnGoldItem;
	private GameObject ChosenGoldItem;
	public HeartItems SpawnHeartItem;
	private GameObject ChosenHeartItem;
	public BombItems SpawnBombItem;
	private GameObject ChosenBombItem;
	
	public AudioSource myAudio;
	[System.Serializable]
	public class GoldItems
	{
		public GameObject[] GoldItem;
	}
	[System.Serializable]
	public class HeartItems
	{
		public GameObject[] HeartItem;
	}
	[System.Serializable]
	public class BombItems
	{
		public GameObject[] BombItem;
	}
	public enum CostEnum
	{
		Gold = 0,
		Hearts = 1,
		Bombs = 2,
	}
	
	void Start ()
	{
		thisSpawnController = SpawnController.ThisSpawnController;	
		myScoreController = thisSpawnController.ScoreControllerObject;
		
		myPlayerObject = thisSpawnController.PlayerObject.gameObject;
		myPlayerSc = myPlayerObject.GetComponent(typeof(Player)) as Player;
		myWeaponSc = FindObjectOfType(typeof(WeaponSelected)) as WeaponSelected;
		RandomCost();
	}
	
	void RandomCost()
	{
		// Integer Random.Range excludes the top, so ChanceCost 10 yields 0-9: 0 and 1 pick hearts
		// (2 in 10), 2 picks bombs (1 in 10), and 3-9 pick gold (7 in 10); at ChanceCost 3 or
		// below, gold can't be chosen.
		int randCost = Random.Range(0, ChanceCost);
		if(randCost <= 1)
		{
			ChosenCost = CostEnum.Hearts;
			Cost.PlayAnim("Heart");
		}
		else if(randCost > 1 && randCost < 3)
		{
			ChosenCost = CostEnum.Bombs;
			Cost.PlayAnim("Bomb");
		}
		else 
		{
			ChosenCost = CostEnum.Gold;
			Cost.PlayAnim("Gold");
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		// Only an object named exactly "Player" counts. The cost branches are exclusive on
		// ChosenCost, so one frame pays at most once, and a held button pays again each time a
		// roll finishes.
		if(other.gameObject.name == "Player" && !rolling)
		{
			if(Input.GetButton("Pickup") && !rolling)
			{
				if(ChosenCost==CostEnum.Gold && myScoreController.consumablesCollected >= Price)
				{
					myAudio.Play();
					myScoreController.ShopBuy(Price);
					rolling = true;
					Roll.PlayAnim("rolling");
					StartCoroutine(LetsRoll());
				}
				if(ChosenCost==CostEnum.Hearts && myPlayerSc.Heart >= Price)
				{
					myAudio.Play();
					myPlayerSc.PayWithHeart();
					rolling = true;
					Roll.PlayAnim("rolling");
					StartCoroutine(LetsRoll());
				}
				if(ChosenCost==CostEnum.Bombs && myWeaponSc.Bombs >= Price)
				{
					myAudio.Play();
					myWeaponSc.PayWithBombs();
					rolling = true;
					Roll.PlayAnim("rolling");
					StartCoroutine(LetsRoll());
				}
			}
		}
	}
		
	IEnumerator LetsRoll()
	{
		// rolling clears before the result is shown, so the player can pay again as soon as the
		// win or lose animation starts.
		yield return new WaitForSeconds(2);
		rolling = false;
		if(ChosenCost == CostEnum.Hearts)
		{
			int randNumber = Random.Range(0, ChanceWinHeart);
			if(randNumber == 1)	
			{
				winHeart();
				Roll.PlayAnim("win");
			}
			else
			{
				Roll.PlayAnim("lose");
			}
		}
		else if(ChosenCost == CostEnum.Bombs)
		{
			int randNumber = Random.Range(0, ChanceWinBomb);
			if(randNumber == 1)
			{
				winBomb();
				Roll.PlayAnim("win");
			}
			else
			{
				Roll.PlayAnim("lose");
			}
		}
		else if(ChosenCost == CostEnum.Gold)
		{
			int randNumber = Random.Range(0, ChanceWinGold);
			if(randNumber == 1)	
			{
				winGold();
				Roll.PlayAnim("win");
			}
			else
			{
				Roll.PlayAnim("lose");
			}
		}
	}
	
	void winGold()
	{
		// The array must hold at least one prefab; the pick is uniform over all entries.
		int randNumber = Random.Range(0, SpawnGoldItem.GoldItem.Length);
		ChosenGoldItem = SpawnGoldItem.GoldItem[randNumber];
		Instantiate(ChosenGoldItem, Spawn.transform.position, Spawn.transform.rotation);
	}
	
	void winHeart()
	{
		int randNumber = Random.Range(0, SpawnHeartItem.HeartItem.Length);
		ChosenHeartItem = SpawnHeartItem.HeartItem[randNumber];
		Instantiate(ChosenHeartItem, Spawn.transform.position, Spawn.transform.rotation);
	}
	
	void winBomb()
	{
		int randNumber = Random.Range(0, SpawnBombItem.BombItem.Length);
		ChosenBombItem = SpawnBombItem.BombItem[randNumber];
		Instantiate(ChosenBombItem, Spawn.transform.position, Spawn.transform.rotation);
	}
	
	public void DestroyMachine()
	{
		Instantiate(Disapear, transform.position, transform.rotation);
		Destroy(gameObject);
	}
	
	void Update ()
	{
	
	}
}
