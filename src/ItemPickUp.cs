using UnityEngine;

/// <summary>
/// A heart, bomb, weapon or upgrade lying in a room, dropped by a chest, a vessel or the casino, or
/// offered in the shop for Price gold.
/// </summary>
public class ItemPickUp : Consumable 
{
	public enum ItemEnum
	{
		Heart,
		HeartPlus,
		Bomb,
		Weapon,
		BulletSize,
		DamageUp,
		RangeUp,
		LevelUp
	}
	public ItemEnum Item;
	
	//Amount of hearts or bombs
	public int Amount = 1;
	
	//Name of the weapon, as WeaponSelected.Weapon names it
	public string WeaponName;
	
	//Gold it costs in the shop, 0 when it lies free
	public int Price;
	
	protected override void pickUp ()
	{
		// A good stays in the shop while the gold on the HUD is short of its price.
		if (myScoreController.consumablesCollected < Price)
		{
			return;
		}
		myScoreController.ShopBuy(Price);
		
		WeaponSelected myWeapon = myScoreController.Weapon;
		if (Item == ItemEnum.Heart)
		{
			myScoreController.HeartCollected(Amount);
		}
		if (Item == ItemEnum.HeartPlus)
		{
			myScoreController.HeartPlusCollected(Amount);
		}
		if (Item == ItemEnum.Bomb)
		{
			myScoreController.BombCollected(Amount);
		}
		if (Item == ItemEnum.Weapon)
		{
			myWeapon.ChangeWeapon(WeaponName);
		}
		if (Item == ItemEnum.BulletSize)
		{
			myWeapon.setBulletSize(Amount);
		}
		if (Item == ItemEnum.DamageUp)
		{
			myWeapon.setDamageUp();
		}
		if (Item == ItemEnum.RangeUp)
		{
			myWeapon.setRangeUp();
		}
		if (Item == ItemEnum.LevelUp)
		{
			myWeapon.setLevelUp();
		}
		
		Destroy(gameObject);
	}
}
