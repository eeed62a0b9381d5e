using UnityEngine;
using System.Collections;

/// <summary>
/// Boss gun: fires one shot when told to, takes damage only during that shot window, and reports
/// its shot and its death to the boss script.
/// </summary>
public class ShootBoss : EnemyObject {
	public int Health;//the healthpoint
	public float StartHealth;//to hold the starthealth to make the bar work
	public GameObject HitSpawn;//to hold the hitspawnobj when taking dmg
	public GameObject DeathSpawn;//to hold the deathspawn obj
	public bool Dead;//says if the boss is dead
	public bool TakeDmg;//to know when it can take dmg
	public SpriteText HealthWrite;//to onle write the HP on the bar
	public float HealthValue;//to only write the num between 0-1 on the bar
	public UIProgressBar HealthBar;//to show the bar
	public bool CanFire;//to start fire
	public GameObject myPlayerOb;
	public float CanFireCheckTime = 1f;
	public bool AlwaysShot;//if to shoot every sec
	public Transform Barrel;//to spawn trasforms at
	public Rigidbody Bullet;//to hold a bullet
	public float BulletForce;
	Rigidbody myBullet;//and another bullet
	bool rayRight;
	bool rayLeft;
	bool rayUp;
	bool rayDown;
	public PackedSprite thisSprite;//anim
	public PackedSprite thisSprite01;//anim
	public float WaitToShot;
	public float WaitToShotNext;
	public bool BossGun;//if its gun or a boss
	bool playingStop;//to not play 2 anims at same time
	public System.Collections.ArrayList open = new System.Collections.ArrayList();
	Vector3 fwd;
    Quaternion rotation;
    public AudioSource myAudioSource;
    public bool BossScript05;
    BossScriptVersion02 myBossSc;
    BossScriptVersion05 myBossSc05;

	protected override void Start() 
	{
        // Exactly one boss type is looked up; the one not chosen is left null, so BossScript05
        // must match the boss in the scene.
        if (!BossScript05)
        {
            myBossSc = (BossScriptVersion02)GameObject.FindObjectOfType(typeof(BossScriptVersion02));
        }

        else if (BossScript05)
        {
            myBossSc05 = (BossScriptVersion05)GameObject.FindObjectOfType(typeof(BossScriptVersion05));
        }

        myPlayerOb = GameObject.FindGameObjectWithTag("Player");

		StartHealth = Health;//set up health bar
		HealthValue = Health / StartHealth;
		HealthBar.Value = HealthValue;
        if (thisSprite01 != null)
        {
            thisSprite01.PlayAnim("Wait");
        }
	}

    public void StartShoting()
    {
        CanFire = true;
        // The gun is damageable from the moment it starts firing until the bullet leaves, after
        // the WaitToShot delay.
        TakeDmg = true;
        myPlayerOb = GameObject.FindGameObjectWithTag("Player");

        IsPlayerNear();
        myAudioSource.Play();
    }
    
    void Update()
	{
        // Turns to face the player every frame, so the bullet launched along transform forward is
        // aimed at the player.
        transform.LookAt(myPlayerOb.transform, Vector3.up);
        // Dead is set from the trigger; the death effect, the boss callback and Destroy all happen
        // here in the next Update, so each runs once.
        if (Dead)
        {
            Instantiate(DeathSpawn, this.transform.position, this.transform.rotation);//destroy spawn
            if (!BossScript05)
            {
                myBossSc.DeadGun();
            }
            else if (BossScript05)
            {
                myBossSc05.DeadGun();
            }
            Destroy(this.gameObject);//destroy this gun
        }
	}

	protected override void OnTriggerEnter(Collider collision)
	{
        if (TakeDmg)
        {

            if (collision.gameObject.CompareTag("Player"))
            {
            }
            else if (collision.gameObject.CompareTag("bullet"))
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
            else if (collision.gameObject.CompareTag("Protector"))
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
            else
            {
            }
        }
	}

	void IsPlayerNear()//fire if can
	{
		if (CanFire)
		{
			TakeDmg = true;
			// With AlwaysShot set, IsPlayerNear starts no shot, so such a gun only fires from
			// coroutines started elsewhere.
			if(!AlwaysShot)
			{
                
                if (thisSprite != null)
                {
					thisSprite.PlayAnim ("Shoot");
				}
                if (thisSprite01 != null)
                {
					thisSprite01.PlayAnim ("Shoot");
				}
				StartCoroutine (WaitShoot ());
			}
		}
	}

	IEnumerator WaitShoot()//wait time
	{
		if (CanFire)
		{
			yield return new WaitForSeconds (WaitToShot);
            myAudioSource.Stop();
			myBullet = (Rigidbody)Instantiate(Bullet, Barrel.position, transform.rotation);
			
			myBullet.velocity = transform.TransformDirection(Vector3.forward * BulletForce);
			// Closes the damage window as soon as the shot leaves.
			TakeDmg = false;
			
            if (thisSprite != null)
            {
				thisSprite.PlayAnim ("Wait");
			}
			
            if (thisSprite01 != null)
            {
				thisSprite01.PlayAnim ("Wait");
			}
			
            if (AlwaysShot)
            {
				StartCoroutine (WaitShootNext ());
			}

            // Calling the boss back after each shot moves the firing order on to the next gun.
            if (!BossScript05)
            {
                myBossSc.SelectGunAndFire();
            }
            else if (BossScript05)
            {
                myBossSc05.SelectGunAndFire();
            }
		}
	}

	/// <summary>
	/// Repeats shots every WaitToShotNext while AlwaysShot stays true, and each repeat calls the
	/// boss's SelectGunAndFire again.
	/// </summary>
	IEnumerator WaitShootNext()//next shot is faster than before
	{
		yield return new WaitForSeconds (WaitToShotNext);//wait faster
		if(AlwaysShot)
		{
			StartCoroutine (WaitShoot ());//wait fatser
		}
	}
}
