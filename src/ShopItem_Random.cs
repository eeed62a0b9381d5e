using UnityEngine;

/// <summary>
/// Fills the side room (the object tagged Shop) with what the room type rolled by ShopDoor needs:
/// a row of random goods for the shop, a machine for the casino, an elevator, or a random treasure
/// for the secret room. Everything is placed in a row starting at ItemOffset from the room's door.
/// </summary>
public class ShopItem_Random : LevelPrefab
{
	[System.Serializable]
	public class ShopPickUp
	{
		public GameObject[] Items;
	}
	public ShopPickUp SpawnShopItem;//goods for sale
	public ShopPickUp SpawnCasino;//casino machines
	public ShopPickUp SpawnElevator;//elevators
	public ShopPickUp SpawnSecret;//secret room treasure

	public int NumberOfItems = 3;//goods in the shop
	public Vector3 ItemOffset = new Vector3(8, 0, 0);//first spot, from the door
	public float ItemSpacing = 8;//between spots

	private Transform Shop;
	private GameObject ChosenItem;

	void FindShop()
	{
		if (Shop == null)
		{
			// ShopDoor needs the same single object tagged Shop.
			Shop = GameObject.FindWithTag("Shop").transform;
		}
	}

	Vector3 Spot(int index)
	{
		return new Vector3(Shop.position.x + ItemOffset.x + index * ItemSpacing, Shop.position.y + ItemOffset.y, Shop.position.z + ItemOffset.z);
	}

	/// <summary>
	/// Picks one entry at random; null when the list is empty.
	/// </summary>
	GameObject RandItem(ShopPickUp list)
	{
		if (list == null || list.Items == null || list.Items.Length == 0)
		{
			return null;
		}
		int randI = Random.Range(0, list.Items.Length);
		return list.Items[randI];
	}

	void SpawnOne(ShopPickUp list, int index)
	{
		ChosenItem = RandItem(list);
		if (ChosenItem != null)
		{
			Instantiate(ChosenItem, Spot(index), Quaternion.identity);
		}
	}

	/// <summary>
	/// NumberOfItems goods, each drawn on its own, so the same good can be offered twice.
	/// </summary>
	public void RunShop()
	{
		FindShop();
		for (int i = 0; i < NumberOfItems; i++)
		{
			SpawnOne(SpawnShopItem, i);
		}
	}

	public void RunCasion()
	{
		FindShop();
		SpawnOne(SpawnCasino, 0);
	}

	public void RunElevator()
	{
		FindShop();
		SpawnOne(SpawnElevator, 0);
	}

	public void RunSecretRoom()
	{
		FindShop();
		SpawnOne(SpawnSecret, 0);
	}
}
