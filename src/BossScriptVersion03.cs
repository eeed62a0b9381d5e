using UnityEngine;
using System.Collections;

/// <summary>
/// Boss that stands its ground behind its guns: after the start pause every Shooter in Guns starts
/// firing, and a wave of Minions comes every SpawnTime seconds. It hurts the player on touch, and
/// bullets and the protector take its health. On death it drops its items and counts a kill.
/// </summary>
public class BossScriptVersion03 : EnemyObject
{
	public int Health;//the healthpoint
	public float StartHealth;//to hold the starthealth to make the bar work
	public SpriteText HealthWrite;//to only write the HP on the bar
	public float HealthValue;//to only write the num between 0-1 on the bar
	public UIProgressBar HealthBar;//to show the bar
	public GameObject KeyDrop;//to hold the obj when it is dead
	public GameObject OneUpDrop;//to hold the obj when it is dead
	public GameObject DeathSpawn;//to hold the deathspawn obj
	public GameObject HitSpawn;//to hold the hitspawn obj when taking dmg
	public bool Dead;//says if the boss is dead
	public Shooter[] Guns;//started together after the pause
	public int Minions;//minions in a wave
	public GameObject Spawn;//object to spawn
	public float SpawnTime = 10;//between waves
	public float StartPauseWait;//before the guns start
	public SpriteText Speak;//taunt shown when the fight starts
	public string Taunt01;

	PackedSprite thisSprite;
	bool StopAll;
	int minionsSpawned;

	protected override void Start()
	{
		if (SpawnController.ThisSpawnController == null)
		{
			SpawnController.CreateSpawnController();
		}
		mySpawnController = SpawnController.ThisSpawnController;
		myPlayer = mySpawnController.PlayerObject;
		thisSprite = (PackedSprite)GetComponent(typeof(PackedSprite));

		HealthWrite.Text = Health.ToString();//set up health bar
		StartHealth = Health;
		HealthValue = Health / StartHealth;
		HealthBar.Value = HealthValue;

		StartCoroutine(PauseWait(StartPauseWait));
	}

	IEnumerator PauseWait(float time)
	{
		StopAll = true;
		yield return new WaitForSeconds(time);
		StopAll = false;
		if (Speak != null)
		{
			Speak.Text = Taunt01;
		}
		if (thisSprite != null)
		{
			thisSprite.PlayAnim("attack");
		}
		if (Guns != null)
		{
			foreach (Shooter gun in Guns)
			{
				if (gun != null)
				{
					gun.StartShoting();
				}
			}
		}
		if (Spawn != null)
		{
			StartCoroutine(SpawnMinions(0));
		}
	}

	void FixedUpdate()
	{
		// A boss killed during the start pause dies once it ends.
		if (!StopAll)
		{
			if (Health <= 0)
			{
				Dead = true;
			}
			if (Dead)
			{
				Instantiate(OneUpDrop, transform.position, transform.rotation);//1up spawn drop
				Instantiate(KeyDrop, transform.position, transform.rotation);//key spawn drop
				Instantiate(DeathSpawn, transform.position, transform.rotation);//destroy spawn
				int BossCount = PlayerPrefs.GetInt("BossKilled");
				PlayerPrefs.SetInt("BossKilled", BossCount + 1);
				// The guns go with the boss.
				if (Guns != null)
				{
					foreach (Shooter gun in Guns)
					{
						if (gun != null)
						{
							Destroy(gun.gameObject);
						}
					}
				}
				StopAll = true;
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// One minion every 0.5 s until the wave is out, then the next wave after SpawnTime.
	/// </summary>
	IEnumerator SpawnMinions(float timeMinions)
	{
		yield return new WaitForSeconds(timeMinions);
		if (Minions > minionsSpawned)
		{
			Instantiate(Spawn, transform.position, Quaternion.identity);
			minionsSpawned++;
			StartCoroutine(SpawnMinions(.5f));
		}
		else
		{
			minionsSpawned = 0;
			StartCoroutine(SpawnMinions(SpawnTime));
		}
	}

	protected override void OnTriggerEnter(Collider collision)
	{
		if (collision.gameObject.CompareTag("Player"))
		{
			myPlayer.TakeHit();
		}
		if (collision.gameObject.CompareTag("bullet") || collision.gameObject.CompareTag("Protector"))
		{
			WeaponDamage WD = (WeaponDamage)collision.gameObject.GetComponent(typeof(WeaponDamage));
			if (WD == null)
			{
				return;
			}
			Health = Health - WD.EnemyDamage;
			HealthValue = Health / StartHealth;
			HealthBar.Value = HealthValue;
			HealthWrite.Text = Health.ToString();
			if (Health <= 0)
			{
				Dead = true;
			}
			else
			{
				Instantiate(HitSpawn, transform.position, transform.rotation);//hit spawn other wise
			}
		}
	}
}
