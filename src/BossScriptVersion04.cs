using UnityEngine;
using System.Collections;

/// <summary>
/// Boss that leaps at the player: every TimeToWait seconds it jumps to where the player stands
/// (at most JumpDistance away), lands with a camera shake and lets loose a wave of Minions. It hurts
/// the player on touch, and bullets and the protector take its health. On death it drops its items
/// and counts a kill.
/// </summary>
public class BossScriptVersion04 : EnemyObject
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
	public float TimeToWait = 2;//on the ground between jumps
	public float JumpTime = 1;//in the air
	public float JumpHeight = 10;
	public float JumpDistance = 30;//longest jump sideways
	public int Minions;//minions let loose on each landing
	public GameObject Spawn;//object to spawn
	public bool ShakeOnMove = true;//shake cam when the boss lands
	public float StartPauseWait;//before the first jump

	PackedSprite thisSprite;
	GameObject myCam;

	protected override void Start()
	{
		if (SpawnController.ThisSpawnController == null)
		{
			SpawnController.CreateSpawnController();
		}
		mySpawnController = SpawnController.ThisSpawnController;
		myPlayer = mySpawnController.PlayerObject;
		thisSprite = (PackedSprite)GetComponent(typeof(PackedSprite));
		myCam = GameObject.FindGameObjectWithTag("MainCamera");

		HealthWrite.Text = Health.ToString();//set up health bar
		StartHealth = Health;
		HealthValue = Health / StartHealth;
		HealthBar.Value = HealthValue;

		StartCoroutine(JumpAtPlayer(StartPauseWait));
	}

	/// <summary>
	/// One jump: a parabola from where it stands to the player's x, landing at the height it left
	/// from; then the next jump is scheduled.
	/// </summary>
	IEnumerator JumpAtPlayer(float wait)
	{
		if (thisSprite != null)
		{
			thisSprite.PlayAnim("Idle");
		}
		yield return new WaitForSeconds(wait);
		if (Dead || myPlayer == null)
		{
			StartCoroutine(JumpAtPlayer(TimeToWait));
			yield break;
		}

		Vector3 start = transform.position;
		float targetX = Mathf.Clamp(myPlayer.transform.position.x, start.x - JumpDistance, start.x + JumpDistance);
		if (thisSprite != null)
		{
			thisSprite.PlayAnim(targetX >= start.x ? "right" : "left");
		}
		float t = 0;
		while (t < JumpTime)
		{
			t += Time.deltaTime;
			float f = Mathf.Clamp01(t / JumpTime);
			transform.position = new Vector3(Mathf.Lerp(start.x, targetX, f), start.y + 4 * JumpHeight * f * (1 - f), start.z);
			yield return null;
		}
		transform.position = new Vector3(targetX, start.y, start.z);

		// The crash: the camera shakes as on a player hit, and the minions come out.
		if (ShakeOnMove && myCam != null)
		{
			iTween.ShakePosition(myCam, new Vector3(1f, 1f, 0), 0.5f);
		}
		if (Spawn != null)
		{
			for (int i = 0; i < Minions; i++)
			{
				Instantiate(Spawn, transform.position, Quaternion.identity);
			}
		}
		StartCoroutine(JumpAtPlayer(TimeToWait));
	}

	void FixedUpdate()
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
			// Disabled so FixedUpdate cannot drop twice before the destroy takes effect.
			enabled = false;
			Destroy(gameObject);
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
