using UnityEngine;
using System.Collections;

/// <summary>
/// The plain enemy. It loses health to bullets and protectors (their WeaponDamage.EnemyDamage),
/// traps and symbols, and dies at 0 health or when Dead is set. It can be frozen, poisoned or
/// caught in a bubble, is sped up in overtime, and hurts the player on contact. Every kill charges
/// the player's symbol by one.
/// </summary>
public class SimpleEnemy : EnemyObject
{
	public int Health;
	public bool Dead = false;
	public bool InBubble = false;
	public bool TrapImune = false;
	public GameObject DeathSpawn;
	
	private int StartHealth;
	private int upForce = 20;
	
	// The patrol on this object, if any: freeze and bubble stop it, overtime speeds it up.
	private SimpleMoveScript myMove;
	private int NormalSpeed;
	private int overTimeRounds;
	
	// Freezes and poisons can overlap, so each running one is counted.
	private int freezeCount;
	private int poisonCount;
	private Color thisColor;
	
	protected override void initValues()
	{
		base.initValues();
		StartHealth = Health;
		myMove = (SimpleMoveScript)gameObject.GetComponent(typeof(SimpleMoveScript));
		if (myMove != null)
		{
			NormalSpeed = myMove.Speed;
		}
		if (renderer != null)
		{
			thisColor = renderer.material.color;
		}
	}
	
	void Update()
	{
		if (Health <= 0)
		{
			Dead = true;
		}
		if (Dead)
		{
			die();
		}
	}
	
	void FixedUpdate()
	{
		if (InBubble)
		{
			// Rises at a constant 20 units per second, as a bubbled bomb does.
			transform.Translate(Vector3.up * Time.deltaTime * upForce);
		}
	}
	
	protected override void OnTriggerEnter(Collider collision)
	{
		// An enemy caught in a bubble cannot hurt the player.
		if (!InBubble)
		{
			base.OnTriggerEnter(collision);
		}
		if (collision.gameObject.CompareTag("bullet") || collision.gameObject.CompareTag("Protector"))
		{
			WeaponDamage thisWeapon = (WeaponDamage)collision.gameObject.GetComponent(typeof(WeaponDamage));
			if (thisWeapon != null)
			{
				takeDamage(thisWeapon.EnemyDamage);
			}
		}
	}
	
	public void TakeTrapHit(int DmgPoints)
	{
		takeDamage(DmgPoints);
	}
	
	private void takeDamage(int damage)
	{
		Health = Health - damage;
		if (Health <= 0)
		{
			Dead = true;
		}
	}
	
	/// <summary>
	/// Runs once per death: the death effect, the symbol charge, then the object is destroyed or
	/// given back to its pool with its health restored.
	/// </summary>
	private void die()
	{
		Dead = false;
		if (DeathSpawn != null)
		{
			Instantiate(DeathSpawn, transform.position, transform.rotation);
		}
		// A pooled enemy comes back whole: full health, no bubble, freeze or poison.
		StopAllCoroutines();
		Health = StartHealth;
		InBubble = false;
		freezeCount = 0;
		poisonCount = 0;
		setSpeed();
		setColor();
		DestroyMe();
		
		// One kill adds one charge, up to SymbolEnemyChargeMax; a full charge sets up the symbol.
		int charge = PlayerPrefs.GetInt("SymbolEnemyCharge");
		if (charge < PlayerPrefs.GetInt("SymbolEnemyChargeMax"))
		{
			charge++;
			PlayerPrefs.SetInt("SymbolEnemyCharge", charge);
			if (myPlayer != null)
			{
				myPlayer.UpdateSymbol(myPlayer.mySymbol, charge);
			}
		}
	}
	
	/// <summary>
	/// Like Bomb.StartBubble: only an enemy that was given a BubbleSprite child floats.
	/// </summary>
	public void StartBubble()
	{
		if (gameObject.GetComponentInChildren<BubbleSprite>())
		{
			InBubble = true;
			setSpeed();
			if (rigidbody != null)
			{
				rigidbody.isKinematic = false;
				rigidbody.useGravity = false;
				rigidbody.mass = 0.5f;
			}
		}
	}
	
	/// <summary>
	/// Plain enemies stay frozen for the time as given (bosses take a tenth of it).
	/// </summary>
	public void StartFreeze(float FreezeTime)
	{
		StartCoroutine(Freezing(FreezeTime));
	}
	
	/// <summary>
	/// The eye symbol's freeze, the same as a freezing shot's.
	/// </summary>
	public void StartFreezeEye(float FreezeTime)
	{
		StartCoroutine(Freezing(FreezeTime));
	}
	
	IEnumerator Freezing(float FreezeTime)
	{
		freezeCount++;
		setSpeed();
		setColor();
		yield return new WaitForSeconds(FreezeTime);
		freezeCount--;
		setSpeed();
		setColor();
	}
	
	/// <summary>
	/// The float is the whole poison damage and the int the damage dealt each second, so 6 at 2 a
	/// second takes 2 health at 1, 2 and 3 seconds. Symbol passes its PosionTime as the int.
	/// </summary>
	public void StartPoison(float PosionDmg, int DmgPrSec)
	{
		StartCoroutine(Poison(PosionDmg, DmgPrSec));
	}
	
	IEnumerator Poison(float PosionDmg, int DmgPrSec)
	{
		int damageLeft = (int)(PosionDmg + 0.5f);
		if (DmgPrSec < 1)
		{
			DmgPrSec = 1;
		}
		poisonCount++;
		setColor();
		while (damageLeft > 0)
		{
			yield return new WaitForSeconds(1);
			int damage = DmgPrSec;
			if (damage > damageLeft)
			{
				damage = damageLeft;
			}
			damageLeft = damageLeft - damage;
			takeDamage(damage);
		}
		poisonCount--;
		setColor();
	}
	
	/// <summary>
	/// Each overtime round adds half the normal speed: 10 becomes 15, 20, then 25.
	/// </summary>
	public void StartOverTimeEnemy()
	{
		overTimeRounds++;
		setSpeed();
	}
	
	private void setSpeed()
	{
		if (myMove != null)
		{
			if (freezeCount > 0 || InBubble)
			{
				myMove.Speed = 0;
			}
			else
			{
				myMove.Speed = NormalSpeed + NormalSpeed * overTimeRounds / 2;
			}
		}
	}
	
	// Blue while frozen, else green while poisoned, else the colour it started with.
	private void setColor()
	{
		if (renderer != null)
		{
			if (freezeCount > 0)
			{
				renderer.material.color = Color.blue;
			}
			else if (poisonCount > 0)
			{
				renderer.material.color = Color.green;
			}
			else
			{
				renderer.material.color = thisColor;
			}
		}
	}
}
