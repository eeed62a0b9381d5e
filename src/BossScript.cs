using UnityEngine;
using System.Collections;

/// <summary>
/// The first boss: walks back and forth, turning at walls, spawns a wave of Minions every
/// SpawnTime seconds, and hurts the player on touch. Bullets and the protector take its health;
/// freeze slows it and poison drains it. On death it drops its items and counts a kill.
/// </summary>
public class BossScript : EnemyObject
{
	public int Speed;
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
	public int Minions;//minions in a wave
	public GameObject Spawn;//object to spawn
	public float SpawnTime = 8;//between waves
	public float RayDis = 10;//how near a wall it turns
	public float StartPauseWait;//before it starts walking
	public bool GoRight;

	PackedSprite thisSprite;
	bool StopAll;
	int minionsSpawned;
	Color thisColor;
	float timer;
	float WaitTime = 0.1f;
	float ResetPoint;
	bool Freeze;
	int NormalSpeed;
	bool PoisonOn;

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
		// StartHealth is a float, so the ratio is not integer division; the bar starts at 1.
		HealthValue = Health / StartHealth;
		HealthBar.Value = HealthValue;

		StartCoroutine(PauseWait(StartPauseWait));
	}

	IEnumerator PauseWait(float time)
	{
		// Nothing moves or dies until the start pause ends.
		StopAll = true;
		yield return new WaitForSeconds(time);
		StopAll = false;
		setAnimation();
		if (Spawn != null)
		{
			StartCoroutine(SpawnMinions(0));
		}
	}

	void Update()
	{
		if (StopAll)
		{
			return;
		}
		// Walks like SimpleMoveScript: a wall within RayDis ahead turns it round.
		if (GoRight)
		{
			transform.Translate(Vector3.right * Time.deltaTime * Speed, Space.World);
			if (Physics.Raycast(transform.position, Vector3.right, RayDis))
			{
				GoRight = false;
				setAnimation();
			}
		}
		else
		{
			transform.Translate(Vector3.left * Time.deltaTime * Speed, Space.World);
			if (Physics.Raycast(transform.position, Vector3.left, RayDis))
			{
				GoRight = true;
				setAnimation();
			}
		}
	}

	void FixedUpdate()
	{
		// Freeze and poison share one timer, as in the other bosses.
		if (Freeze)
		{
			timer += Time.deltaTime;
			if (timer < WaitTime)
			{
				renderer.material.color = Color.blue;
			}
			if (timer > WaitTime)
			{
				renderer.material.color = thisColor;
			}
			if (timer > ResetPoint)
			{
				timer = 0;
			}
		}
		if (PoisonOn)
		{
			timer += Time.deltaTime;
			if (timer < WaitTime)
			{
				renderer.material.color = Color.green;
				// One damage per physics step in the tinted part of each cycle.
				Health--;
				UpdateBar();
			}
			if (timer > WaitTime)
			{
				renderer.material.color = thisColor;
			}
			if (timer > ResetPoint)
			{
				timer = 0;
			}
		}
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
				// Kill count kept across runs; a missing key reads as 0.
				int BossCount = PlayerPrefs.GetInt("BossKilled");
				PlayerPrefs.SetInt("BossKilled", BossCount + 1);
				// Stops FixedUpdate from dropping twice before the destroy takes effect.
				StopAll = true;
				Destroy(gameObject);
			}
		}
	}

	void UpdateBar()
	{
		HealthValue = Health / StartHealth;
		HealthBar.Value = HealthValue;
		HealthWrite.Text = Health.ToString();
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
			// Not clamped: FixedUpdate handles the death on its next step.
			Health = Health - WD.EnemyDamage;
			UpdateBar();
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

	void setAnimation()
	{
		if (thisSprite != null)
		{
			thisSprite.PlayAnim(GoRight ? "right" : "left");
		}
	}

	#region AddDeBuff
	/// <summary>
	/// Speed drops by a tenth for FreezeTime/10 seconds, as with the other bosses.
	/// </summary>
	public void StartFreeze(float FreezeTime)
	{
		if (!Freeze)
		{
			NormalSpeed = Speed;
		}
		Freeze = true;
		Speed -= Speed / 10;
		StartCoroutine(Freezing(FreezeTime / 10));
	}

	/// <summary>
	/// PoisonDMG is the duration in seconds; the damage comes from FixedUpdate.
	/// </summary>
	public void StartPoison(float PoisonDMG)
	{
		PoisonOn = true;
		StartCoroutine(Poison(PoisonDMG));
	}

	IEnumerator Poison(float PoisonDMG)
	{
		thisColor = renderer.material.color;
		ResetPoint = WaitTime * 2;
		yield return new WaitForSeconds(PoisonDMG);
		PoisonOn = false;
		renderer.material.color = thisColor;
	}

	IEnumerator Freezing(float FreezeTime)
	{
		thisColor = renderer.material.color;
		ResetPoint = WaitTime * 2;
		yield return new WaitForSeconds(FreezeTime);
		Speed = NormalSpeed;
		Freeze = false;
		renderer.material.color = thisColor;
	}
	#endregion
}
