using UnityEngine;
using System.Collections;

/// <summary>
/// Boss that fires one random gun at a time, spawns Minions between rounds, and takes damage only
/// after every gun in ChosenGun is destroyed.
/// </summary>
public class BossScriptVersion02 : EnemyObject {
    public bool canTakeDamage;//can the boss take ny damage atm?
    public int Speed;
    public int Health;//the healthpoint
    public float StartHealth;//to hold the starthealth to make the bar work
    public SpriteText HealthWrite;//to onle write the HP on the bar
	public float HealthValue;//to only write the num between 0-1 on the bar
    public UIProgressBar HealthBar;//to show the bar
    public GameObject KeyDrop;//to hold the obj when it is dead
    public GameObject OneUpDrop;//to hold the obj when it is dead
    public GameObject DeathSpawn;//to hold the deathspawn obj
    public GameObject HitSpawn;//to hold the hitspawn obj when taking dmg
    public bool Dead;//says if the boss is dead
    public bool Wait;//if the boss should wait after dmg taken
    bool Waiting;
    public float TimeToWait;//time to wait
    public float CrashTime;//to fall to the ground
    public int Minions;
    int minionsSpawned;
    public GameObject Spawn;//object to spawn
    public float RayDis;
    public bool Digger;
	PackedSprite thisSprite;//to hold the sprite anims
	bool playingStop;//bool to check what anim to play
	Vector2 startDis;
    Vector2 nowDis;
    float traveledDis;
	public Guns ChosenGun;//to select the guns
	public GameObject FireTheGun;//to hold a gun to fire
	public int NumberOfGuns;//to know how many gun is fired during atack stage
	public int GunsLeftToFire;//same as above
    public int DeadGuns;//to know how many guns is destroyed during atack stage
	AudioController myAudioController;
	public float FadeOutTime;//to fade out a sound
	public float FadeInTime;//to fade in a sound
	public bool ShouldChangePitch;//when to change pitch
	public bool ShouldInitiallyPlay;//when to play sound fir the first time in a loop
	public SpriteText Speak;//to make boss speak, no use atm
	public string Taunt01;//no use atm
	public string Taunt02;//no use atm
	public string Taunt03;//no use atm
    public float StartPauseWait;//wait until to start stop all
	bool StopAll;//to stop all
	Color thisColor;//to save what color this sprite has
	float timer;//to hold a timer
	float ResetPoint;//to restart the timer
	bool Freeze;//if boss frizen
	int NormalSpeed;//speed before the freeze
	bool PoisonOn;//if boss poison active
    public bool ShakeOnMove;//shake cam when boss walks
    GameObject myCam;//shakecam
    public bool Zoom;
    public int ZoomValue;
	CameraZoom myCamZoom;
	LadderCollider [] LaddersInScene;
	PlatformerController myPlatFormController;
	SimpleMoveScript myMover;
	public System.Collections.ArrayList open = new System.Collections.ArrayList();
	public bool ShouldLoop = true;
	float WaitTime = 0.1f;

    protected override void Start()
    {
        myMover = (SimpleMoveScript)GetComponent(typeof(SimpleMoveScript));

        if (SpawnController.ThisSpawnController == null)
        {
            SpawnController.CreateSpawnController();
        }
		myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
        mySpawnController = SpawnController.ThisSpawnController;
        myPlayer = mySpawnController.PlayerObject;
		thisSprite = (PackedSprite)gameObject.transform.GetComponent (typeof(PackedSprite));

        startDis = new Vector2(this.transform.position.x, this.transform.position.y);

        setAnimation();//for anim updates

		HealthWrite.Text = Health.ToString();//set up health bar
        StartHealth = Health;//set up health bar
		// Health was just copied into StartHealth, so the bar always starts at 1.
		HealthValue = Health / StartHealth;
		HealthBar.Value = HealthValue;
        if (ShakeOnMove)
        {
            myCam = GameObject.FindGameObjectWithTag("MainCamera");
            myPlatFormController = (PlatformerController)GameObject.FindObjectOfType(typeof(PlatformerController));
        }
        if (Zoom)
        {
            myCamZoom = (CameraZoom)GameObject.FindObjectOfType(typeof(CameraZoom));
            myCamZoom.EndSize = ZoomValue;
        }
		// A round fires this many guns, and the same gun can be picked more than once, since the
		// pick is random.
		GunsLeftToFire = ChosenGun.Gun.Length;//to know how many gun is left to follow atack procedures
        SelectGunAndFire();//to start fire guns
    }

    /// <summary>
    /// Called by a gun when it dies, which ends the chain it was in: it counts the loss; the last
    /// gun's loss opens the boss up at once, any other starts a minion wave, then a new round.
    /// </summary>
    public void DeadGun()
    {
        DeadGuns ++ ;
       
        if (ChosenGun.Gun.Length == DeadGuns)
        {
            SelectGunAndFire();
        }
        else
        {
            minionsSpawned = 0;//start spawning
            StartCoroutine(SpawnMinions(1f));
        }
    }
    
    /// <summary>
    /// Chain step: each gun calls back here after its shot, so guns fire one after another until
    /// GunsLeftToFire reaches 0, then minions spawn and the count is refilled.
    /// </summary>
    public void SelectGunAndFire()
    {
        // Once every gun is dead, the boss starts moving, becomes damageable, and keeps spawning
        // waves every round.
        if (ChosenGun.Gun.Length != DeadGuns)
        {
            if (0 < GunsLeftToFire)
            {
                // A destroyed gun leaves a null slot, so a null pick just rolls again; with only a
                // few guns alive this can take many retries.
                int WhichGun = Random.Range(0, ChosenGun.Gun.Length);
                FireTheGun = ChosenGun.Gun[WhichGun];
                if (FireTheGun != null)
                {
                    ShootBoss ChosenGunScript = (ShootBoss)FireTheGun.GetComponent(typeof(ShootBoss));
                    ChosenGunScript.StartShoting();
                    GunsLeftToFire--;
                }
                else
                {
                    SelectGunAndFire();
                }
            }

            else if (GunsLeftToFire == 0)
            {
                minionsSpawned = 0;
                StartCoroutine(SpawnMinions(1f));
            }
        }
        else
        {
            if (myMover != null)
            {
                myMover.enabled = true;
            }
            canTakeDamage = true;
            thisSprite.PlayAnim("Hurt");
            // Resetting the count lets SpawnMinions run a full wave of Minions again.
            minionsSpawned = 0;//resetthis boss so it spawn next time also
            StartCoroutine(SpawnMinions(3f));
        }
    }

    void FixedUpdate()
    {

        if (canTakeDamage)
        {

            // Freeze and poison share one timer, so with both active it advances twice per step
            // and each cycle is half as long.
            if (Freeze)//in freeze mode, animate it
            {
				timer += Time.deltaTime;
				// For a WaitTime of 0.1 and a ResetPoint of 0.2, the colour is tinted for 0.1 s of
				// each 0.2 s cycle.
				if(timer < WaitTime)
				{
					renderer.material.color = Color.blue;
				}
				if(timer > WaitTime)
				{
					renderer.material.color = thisColor;
				}
				if(timer > ResetPoint)
				{
					timer = 0;
				}
            }
            if (PoisonOn)//in poison mode, animate it
            {
				// Poison only runs while canTakeDamage is true, so it does nothing while guns are
				// alive.
				timer += Time.deltaTime;
				if(timer < WaitTime)
				{
					renderer.material.color = Color.green;
					// One damage per physics step in the first WaitTime of each cycle, so the loss
					// per second depends on the fixed timestep.
					Health--;//-1 dmg each time
					HealthValue = Health / StartHealth;
					HealthBar.Value = HealthValue;
					HealthWrite.Text = Health.ToString();
				}
				if(timer > WaitTime)
				{
					renderer.material.color = thisColor;
				}
				if(timer > ResetPoint)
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
                    // Ladders are re-enabled only for bosses set up with ShakeOnMove.
                    if (ShakeOnMove)
                    //find all ladders in level and make them touchable for hero
                    {
                        Ladder[] LaddersInScene = (Ladder[])GameObject.FindObjectsOfType(typeof(Ladder));
                        foreach (Ladder go in LaddersInScene)
                        {
                            go.gameObject.collider.enabled = true;
                        }
                    }

                    Instantiate(OneUpDrop, this.transform.position, this.transform.rotation);//1up spawn drop
                    Instantiate(KeyDrop, this.transform.position, this.transform.rotation);//key spawn drop
                    Instantiate(DeathSpawn, this.transform.position, this.transform.rotation);//destroy spawn
                    // Kill count is stored across sessions; a missing key reads as 0, so the first
                    // kill stores 1.
                    int BossCount = PlayerPrefs.GetInt("BossKilled");
                    PlayerPrefs.SetInt("BossKilled", BossCount + 1);
                    StopAll = true;//no more drops in the steps left before the destroy takes effect
                    Destroy(gameObject);//destroy this boss
                }
            }
        }
    }

    /// <summary>
    /// Spawns one minion, then reschedules itself every 0.5 s until minionsSpawned reaches Minions, and
    /// then starts the next gun round.
    /// </summary>
    IEnumerator SpawnMinions(float timeMinions)
    {
        yield return new WaitForSeconds(timeMinions);
        if (Minions > minionsSpawned)
        {
            Instantiate(Spawn, this.transform.position, Quaternion.identity);
            StartCoroutine(SpawnMinions(.5f));
            minionsSpawned++;
        }
        else
        {
            GunsLeftToFire = ChosenGun.Gun.Length;
            SelectGunAndFire();
        }
    }

    protected override void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            myPlayer.TakeHit();
        }
        if (canTakeDamage)
        {
            if (collision.gameObject.CompareTag("bullet"))
            {
                WeaponDamage WD = (WeaponDamage)collision.gameObject.GetComponent(typeof(WeaponDamage));

                // Damage is not clamped, so Health and the bar value can go below 0; FixedUpdate
                // handles the death on its next step.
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
                    Instantiate(HitSpawn, this.transform.position, this.transform.rotation);//hit spawn other wise
                }
            }
            if (collision.gameObject.CompareTag("Protector"))
            {
                WeaponDamage WD = (WeaponDamage)collision.gameObject.GetComponent(typeof(WeaponDamage));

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
                    Instantiate(HitSpawn, this.transform.position, this.transform.rotation);//hit spawn other wise
                }
            }            
        }
        else
        {
        }

    }


    void setAnimation()//for watching what anim to play
    {
    }

    #region AddDeBuff
	/// <summary>
	/// Speed drops by a tenth using integer division, so a Speed under 10 does not change, and the
	/// effect lasts FreezeTime/10 seconds.
	/// </summary>
	public void StartFreeze(float FreezeTime)
	{
		// A second freeze during the first keeps the speed saved by the first.
		if (!Freeze) NormalSpeed = Speed;
		Freeze = true;//boss in freeze mode
		Speed -= Speed/10;//reduce the speed

		StartCoroutine(Freezing(FreezeTime/10));
	}
	/// <summary>
	/// PoisonDMG is used as a duration in seconds, not as damage.
	/// </summary>
	public void StartPoison(float PoisonDMG)
	{
		PoisonOn = true;//boss in poison mode
		StartCoroutine(Poison(PoisonDMG));
	}
	IEnumerator Poison(float PoisonDMG)
	{
		// The colour is saved when the effect starts, unless the sprite is tinted by an effect
		// already running.
		if (renderer.material.color != Color.blue && renderer.material.color != Color.green)
			thisColor = renderer.material.color;
		ResetPoint = WaitTime*2;

		yield return new WaitForSeconds(PoisonDMG);

		PoisonOn = false; 
		renderer.material.color = thisColor;//set bsk color
    }

	IEnumerator Freezing(float FreezeTime)
	{
		if (renderer.material.color != Color.blue && renderer.material.color != Color.green)
			thisColor = renderer.material.color;
		ResetPoint = WaitTime*2;

		yield return new WaitForSeconds(FreezeTime);
		
		Speed = NormalSpeed;//moving again
		
		Freeze = false; 
		renderer.material.color = thisColor;//set bsk color
	} 
    #endregion

	[System.Serializable]
	public class Guns
	{
		public GameObject[] Gun;
	}

	class LadderCollider
	{
			Ladder myLadder;//to get ladder component
	}
}
