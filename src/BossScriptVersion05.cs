/*
 * Runs a boss whose guns fire one at a time in random order, with waves of minions between rounds,
 * until every gun is gone and the boss itself can be damaged. Start caches the shared
 * SpawnController objects, fills the health display and calls SelectGunAndFire. From then on
 * DeadGun, SpawnMinions and SelectGunAndFire call one another in a loop driven by GunsLeftToFire,
 * DeadGuns and minionsSpawned. FixedUpdate applies the freeze and poison flashes and handles
 * death, but only while canTakeDamage is set, and OnTriggerEnter applies weapon damage under the
 * same gate.
 */
using UnityEngine;
using System.Collections;

public class BossScriptVersion05 : EnemyObject 
{

	/// <summary>
	/// Set true only in SelectGunAndFire's all-guns-dead branch; it gates the freeze and poison
	/// effects and death handling in FixedUpdate, and bullet and Protector damage in
	/// OnTriggerEnter.
	/// </summary>
	public bool canTakeDamage; 
	
	public int Speed;
	public int Health;
	public float StartHealth;
	public SpriteText HealthWrite;
	public float HealthValue;
	public UIProgressBar HealthBar;
	public GameObject KeyDrop;
	public GameObject OneUpDrop;
	public GameObject DeathSpawn;
	public GameObject HitSpawn;
	public bool Dead;
	public bool Wait;
	private bool Waiting;
	public float TimeToWait;
	public float CrashTime;
	public int Minions;
	private int minionsSpawned;
	public GameObject Spawn;
	public float RayDis;
	public bool Digger;
	
	private PackedSprite thisSprite;
	private bool playingStop;
	private Vector2 startDis;
	private Vector2 nowDis;
	private float traveledDis;
	
	// Shooting
	[System.Serializable]
	public class Guns
	{
	    public GameObject[] Gun;
	}
		/// <summary>
		/// Entries may read as null once a gun object is destroyed; SelectGunAndFire picks again
		/// when it lands on one.
		/// </summary>
		public Guns ChosenGun;
	public GameObject FireTheGun;
	public int NumberOfGuns;
	/// <summary>
	/// Shots left in the current round; set to the full array length in Start and after each minion
	/// wave.
	/// </summary>
	public int GunsLeftToFire;
	/// <summary>
	/// Counted up by DeadGun; when it equals the array length the boss opens up.
	/// </summary>
	public int DeadGuns;
	
	// ActorSounds
	private AudioController myAudioController;
	public float FadeOutTime;
	public float FadeInTime;
	public bool ShouldChangePitch;
	public bool ShouldInitiallyPlay;
	
	// Say Something
	public SpriteText Speak;
	public string Taunt01;
	public string Taunt02;
	public string Taunt03;
	
	public float StartPauseWait;
	private bool StopAll;
	private Color thisColor;
	/// <summary>
	/// Shared by the freeze and poison flashes, so with both active it advances twice per fixed
	/// step.
	/// </summary>
	private float timer;
	/// <summary>
	/// Set to twice WaitTime by either effect: a 0.1 s tint, then 0.1 s of normal colour, per 0.2 s
	/// cycle.
	/// </summary>
	private float ResetPoint;
	
	// Freeze Attack
	private bool Freeze;
	private int NormalSpeed;
	private bool PoisonOn;
	
	// ShakeOnMove
	public bool ShakeOnMove;
	private GameObject myCam; // Camera 
	
	// Camera Zoom
	public bool Zoom;
	public int ZoomValue; // set in inspector
	private CameraZoom myCamZoom;
	
	// ladder switch
	private LadderCollider[] LaddersInScene;
	
	private PlatformerController myPlatFormController;
	private SimpleMoveScript myMover;
	
	public ArrayList open = new ArrayList();
	public bool ShouldLoop = true;
	private float WaitTime = 0.1f;
	
	private class LadderCollider
	{
		private Ladder myLadder;
	}

	
	protected override void Start () 
	{
		myMover = (SimpleMoveScript)GetComponent(typeof(SimpleMoveScript));
		// Creates the shared controller on first use so the lookups below have something to read.
		if (SpawnController.ThisSpawnController == null)
		{
			SpawnController.CreateSpawnController();
		}
		myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
		mySpawnController = SpawnController.ThisSpawnController;
		myPlayer = mySpawnController.PlayerObject;
		thisSprite = (PackedSprite)gameObject.transform.GetComponent(typeof(PackedSprite));
		startDis = new Vector2(transform.position.x, transform.position.y);
		
		setAnimation();	
		
		HealthWrite.Text = Health.ToString();
		StartHealth = Health;
		// StartHealth is a float, so the ratio is not integer division; 250 of 1000
		// gives 0.25.
		HealthValue = Health / StartHealth;
		HealthBar.Value = HealthValue;
		
		
		if (ShakeOnMove)
		{
			myCam = GameObject.FindGameObjectWithTag("MainCamera");
			myPlatFormController = (PlatformerController)FindObjectOfType(typeof(PlatformerController));
		}
		
		if (Zoom)
		{
			myCamZoom = (CameraZoom)FindObjectOfType(typeof(CameraZoom));
			myCamZoom.EndSize = ZoomValue;
		}

		GunsLeftToFire = ChosenGun.Gun.Length;
		SelectGunAndFire ();
	}

	/// <summary>
	/// Called when a gun is destroyed, which ends the chain it was in; the last gun's loss opens
	/// the boss up at once, otherwise minions spawn after one second and a new round starts when
	/// they are done.
	/// </summary>
	public void DeadGun ()
	{
		DeadGuns++;
		if (ChosenGun.Gun.Length == DeadGuns)
		{
			SelectGunAndFire();
		}
		else
		{
			minionsSpawned = 0;
			StartCoroutine (SpawnMinions (1));
		}
	}

	public void SelectGunAndFire ()
	{
		// Three cases: live guns remain and shots are left, so one fires; the round's shots are
		// used up, so a minion wave follows; or every gun is dead, so the boss opens up.
		if (ChosenGun.Gun.Length != DeadGuns)
		{
			if (0 < GunsLeftToFire)
			{
				// The int overload excludes the maximum, so any index from 0 to Length-1 can come
				// up, including a gun that already fired this round.
				int WhichGun = Random.Range (0,ChosenGun.Gun.Length);
				FireTheGun = ChosenGun.Gun[WhichGun];
				// A destroyed gun compares equal to null; the recursive call picks again without
				// using up GunsLeftToFire.
				if (FireTheGun != null)
				{
					ShootBoss ChosenGunScript = (ShootBoss)FireTheGun.GetComponent(typeof(ShootBoss));
					ChosenGunScript.StartShoting ();
					GunsLeftToFire--;
				} 
				else
				{
					SelectGunAndFire ();
				}	
			}
			else if (GunsLeftToFire == 0)
			{
				minionsSpawned = 0;
				StartCoroutine (SpawnMinions (1));
			}
		}
		else
		{
			// Each wave started here ends by calling this method again, which lands in this branch
			// once more, so waves keep coming with a 3 s lead until the boss dies.
			if (myMover != null)
			{
				myMover.enabled = true;
			}
			canTakeDamage = true;
			thisSprite.PlayAnim ("Hurt");
			minionsSpawned = 0;
			StartCoroutine (SpawnMinions (3));
		}
	}
	
	void FixedUpdate ()
	{
		if (canTakeDamage)
		{

			
			if (Freeze)
			{
				// The blink: blue while timer is under 0.1 s, the saved colour above it, and back
				// to zero past 0.2 s.
				timer += Time.deltaTime;
				if (timer < WaitTime){
					renderer.material.color = Color.blue;
				}
				if(timer > WaitTime) {
					renderer.material.color = thisColor;
				}
				if (timer > ResetPoint){
					timer = 0;
				}
			}
			
			if (PoisonOn)
			{
				timer += Time.deltaTime;
				if (timer < WaitTime){
					renderer.material.color = Color.green;
					// Poison costs 1 health per fixed step in the tinted part of each cycle, about
					// five points per 0.2 s at a 0.02 s step.
					Health = Health - 1;
					HealthValue = Health / StartHealth;
					HealthBar.Value = HealthValue;
					HealthWrite.Text = Health.ToString();
				}
				if(timer > WaitTime) {
					renderer.material.color = thisColor;
				}
				if (timer > ResetPoint){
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
					if (ShakeOnMove){
						// With ShakeOnMove, every Ladder collider in the scene is switched back on
						// when the boss dies.
						Ladder[] Ladders = (Ladder[]) FindObjectsOfType(typeof(Ladder));
						foreach (Ladder element in Ladders)
						{
							element.gameObject.collider.enabled = true;
						}
					}
					Instantiate(OneUpDrop, transform.position, transform.rotation);
					Instantiate(KeyDrop, transform.position, transform.rotation);
					Instantiate(DeathSpawn, transform.position, transform.rotation);
					// GetInt returns 0 for a missing key, so the first kill stores 1.
					int myBossKilled = PlayerPrefs.GetInt("BossKilled");
					PlayerPrefs.SetInt ("BossKilled",myBossKilled + 1);
					// The destroy takes effect at the end of the frame; StopAll keeps the fixed
					// steps left in it from repeating the drops.
					StopAll = true;
					Destroy(gameObject);
				}
			}

		}
	}

	/// <summary>
	/// Spawns one minion every 0.5 s after the first delay until minionsSpawned reaches Minions, then
	/// resets the gun count and starts a new round. Callers reset minionsSpawned to 0 first.
	/// </summary>
	private IEnumerator SpawnMinions (float timeMinions)
	{
		yield return new WaitForSeconds(timeMinions);
		// With Minions 3 and a 1 s lead, minions appear at 1, 1.5 and 2 s, and at 2.5 s the else
		// branch starts the next round.
		if (Minions > minionsSpawned)
		{
			Instantiate(Spawn, transform.position, Quaternion.identity);
			StartCoroutine (SpawnMinions (0.5f));
			minionsSpawned ++;
		}
		else
		{
			GunsLeftToFire = ChosenGun.Gun.Length; 
			SelectGunAndFire ();
		}
	}
	
	protected override void OnTriggerEnter(Collider collision) 
	{

		// Contact hurts the player whether or not the boss can be damaged.
		if (collision.gameObject.CompareTag("Player"))
		{
			myPlayer.TakeHit ();
		}
		
		if (canTakeDamage)
		{
			if (collision.gameObject.CompareTag("bullet"))
			{	

				WeaponDamage thisWeapon = (WeaponDamage)collision.gameObject.GetComponent(typeof(WeaponDamage));
				Health = Health - thisWeapon.EnemyDamage;
				HealthValue = Health / StartHealth;
				HealthBar.Value = HealthValue;
				HealthWrite.Text = Health.ToString();
				// Dead is acted on by the next FixedUpdate, which spawns the drops; the hit effect
				// only appears when the boss survives.
				if (Health <= 0)
				{
					Dead = true;
				}
				else
				{
					Instantiate(HitSpawn, transform.position, transform.rotation);
				}
			}
			if (collision.gameObject.CompareTag("Protector"))
			{	

				WeaponDamage thisWeapon = (WeaponDamage)collision.gameObject.GetComponent(typeof(WeaponDamage));
				Health = Health - thisWeapon.EnemyDamage;
				HealthValue = Health / StartHealth;
				HealthBar.Value = HealthValue;
				HealthWrite.Text = Health.ToString();
				if (Health <= 0)
				{
					Dead = true;
				}
				else
				{
					Instantiate(HitSpawn, transform.position, transform.rotation);
				}
			}
		}
		
		
	}
	
	private void setAnimation() 
	{
		
	}
	
	public void StartFreeze (float FreezeTime)
	{
		// A second freeze during the first keeps the speed saved by the first.
		if (!Freeze) NormalSpeed = Speed;
		Freeze = true;
		// Integer division: Speed 25 becomes 23, and any speed under 10 is left unchanged.
		Speed = Speed - Speed/10;
		// The duration is cut tenfold: FreezeTime 5 freezes for 0.5 s.
		StartCoroutine (Freezing (FreezeTime/10));
	}
	
	public void StartPoison (float PoisonDMG)
	{
		// PoisonDMG is used as a duration in seconds; the damage itself is FixedUpdate's per-step
		// tick.
		PoisonOn = true;
		StartCoroutine (Poison (PoisonDMG));
	}
	
	IEnumerator Poison (float PoisonDMG)
	{
		// The colour is captured at start, unless another effect's flash has tinted it.
		if (renderer.material.color != Color.blue && renderer.material.color != Color.green)
			thisColor = renderer.material.color;
		ResetPoint = WaitTime*2;
		yield return new WaitForSeconds(PoisonDMG);
		PoisonOn = false;
		renderer.material.color = thisColor;
	}
	
	IEnumerator Freezing (float FreezeTime)
	{
		if (renderer.material.color != Color.blue && renderer.material.color != Color.green)
			thisColor = renderer.material.color;
		ResetPoint = WaitTime*2;
		yield return new WaitForSeconds(FreezeTime);
		// Restores the speed saved by StartFreeze, undoing every slowdown applied since.
		Speed = NormalSpeed;
		Freeze = false;
		renderer.material.color = thisColor;
	}
}
