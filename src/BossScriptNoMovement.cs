/*
 * Runs a stationary boss. It holds an idle pause, then cycles through a timed wait in which it
 * spawns minions, aims its gun and shows taunts, while hits from bullets and protectors lower its
 * health and drive a progress bar and a text readout. FixedUpdate is the hub: it ticks the freeze
 * and poison colour flashes, starts the wait and crash coroutines from the Wait, Waiting and
 * crashed flags, and on death spawns drops, counts the kill in PlayerPrefs and destroys the boss.
 * StopAll, set by the start pause and at death, suspends that state logic. Freeze and poison come
 * from StartFreeze and StartPoison and share one timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossScriptNoMovement : EnemyObject
{
    /// <summary>
    /// When set, Start finds the scene's DevilControl; death then drops at a fixed point and
    /// destroys that control, and hits below 1500 health switch its music.
    /// </summary>
    public bool ImTheDevil = false;
    public DevilControl myControl;

    public GameObject KeyDrop;
    public GameObject OneUpDrop;

    public GameObject DeathSpawn;
    public GameObject HitSpawn;

    /// <summary>
    /// Set by a hit or by the FixedUpdate check once Health is at or below zero; the next fixed
    /// step with StopAll clear runs the death branch.
    /// </summary>
    public bool Dead = false;

    public ArrayList open = new ArrayList();

    string Direction;

    /// <summary>
    /// True while the boss should hold still; FixedUpdate turns it into one WaitToMove run, which
    /// clears it, and WaitCrashed sets it again.
    /// </summary>
    public bool Wait = false;

    public bool CanCrash = false;
    /// <summary>
    /// Guards against starting a second WaitToMove while one is still running.
    /// </summary>
    bool Waiting = false;
    public float TimeToWait = 0.0f;
    public float CrashTime = 0.0f;
    bool Moving = false;

    /// <summary>
    /// crashed asks for a WaitCrashed run; crashing keeps it to one run at a time until that run
    /// clears both.
    /// </summary>
    bool crashed = false;
    bool crashing = false;

    public int Minions = 0;
    int minionsSpawned = 0;
    public GameObject Spawn;

    int downForce = 5;
    public bool Gravity = false;
    public bool Digger = false;

    PackedSprite thisSprite;
    bool playingStop = false;

    public Shooter Gun;

    public SpriteText Speak;
    public string Taunt01;
    public string Taunt02;
    public string Taunt03;
    public float StartPauseWait = 0.0f;
    /// <summary>
    /// While true, FixedUpdate skips the health, wait and death logic; the freeze and poison
    /// flashes still run.
    /// </summary>
    bool StopAll = false;
    Color thisColor;
    /// <summary>
    /// Shared by freeze and poison: each adds Time.deltaTime per fixed step, so with both on it
    /// advances twice as fast.
    /// </summary>
    float timer = 0f;
    /// <summary>
    /// Length of the tint within each flash cycle; ResetPoint, the cycle length, is set to twice
    /// this (0.2 s), so the tint shows for the first half.
    /// </summary>
    float WaitTime = 0.1f;
    float ResetPoint;

    bool Freeze = false;
    int NormalSpeed;
    bool PoisonOn = false;
    public int Health;
    
    /// <summary>
    /// Health at Start, used as the denominator for the health bar ratio.
    /// </summary>
    public float StartHealth;
    public SpriteText HealthWrite;
    public float HealthValue;
    public UIProgressBar HealthBar;

    public bool ShakeOnMove = false;
    GameObject myCam;

    LadderCollider[] LaddersInScene;
    PlatformerController myPlatFormController;

    public bool Zoom = false;
    public int ZoomValue = 0;
    CameraZoom myCamZoom;

    public bool CanTakeDammage = true;

    protected override void Start()
    {
        if (ImTheDevil)
        {
            myControl = (DevilControl)FindObjectOfType(typeof(DevilControl));
        }
        // The spawn controller is created if absent, since the player reference is read from it.
        if (SpawnController.ThisSpawnController == null)
        {
            SpawnController.CreateSpawnController();
        }
        mySpawnController = SpawnController.ThisSpawnController;
        myPlayer = mySpawnController.PlayerObject;

        thisSprite = (PackedSprite)gameObject.transform.GetComponent(typeof(PackedSprite));
       
        open.Clear();

        setAnimation();
        // HealthWrite and HealthBar are used without null checks, so both must be assigned.
        HealthWrite.Text = Health.ToString();
        if (Wait == true)
        {
            // The start pause sets StopAll at once, so the first FixedUpdate already skips the
            // boss logic until StartPauseWait seconds pass.
            StartCoroutine(PauseWait(StartPauseWait));
        }
        if (Wait == false)
        {
        }
        if (ShakeOnMove)
        {
            myCam = GameObject.FindGameObjectWithTag("MainCamera");
            myPlatFormController = (PlatformerController)FindObjectOfType(typeof(PlatformerController));
        }
        // Taken from the assigned Health, so the bar starts full at 1.
        StartHealth = Health;
        // StartHealth is a float, so the ratio is not integer division.
        HealthValue = Health / StartHealth;
        HealthBar.Value = HealthValue;

        if (Zoom)
        {
            myCamZoom = (CameraZoom)FindObjectOfType(typeof(CameraZoom));
            // The boss sets the zoom target; CameraZoom then grows the camera size toward it.
            myCamZoom.EndSize = ZoomValue;
        }

    }

    /// <summary>
    /// The gun starts firing only after the pause, and only when a Gun is assigned.
    /// </summary>
    IEnumerator PauseWait(float time)
    {
        StopAll = true;
        yield return new WaitForSeconds(time);
        StopAll = false;
        if (Gun != null)
        {
            Gun.StartShoting();
        }
    }

    protected override void initValues()
    {
    }

    protected override void pushPlayer()
    {
    }

    void FixedUpdate()
    {
        // Freeze flash: blue for the first WaitTime of each ResetPoint cycle, then the saved
        // colour; the timer wraps once past ResetPoint.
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
            // Poison costs one health point for each fixed step inside the tint window; with a
            // 0.02 s step that is about five points every 0.2 s cycle, and the bar and text follow
            // each point.
            if (timer < WaitTime)
            {
                renderer.material.color = Color.green;
                Health = Health - 1;
                HealthValue = Health / StartHealth;
                HealthBar.Value = HealthValue;
                HealthWrite.Text = Health.ToString();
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
            // Poison can take Health to zero, so the death flag is rechecked here as well as in
            // the hit handler.
            if (Health <= 0)
            {
                Dead = true;
            }
            if (Dead == false)
            {
                if (Wait == true && Waiting == false)
                {
                    Waiting = true;
                    StartCoroutine(WaitToMove(TimeToWait));
                }
                else if (Wait == false && Waiting == false && crashed == false)
                {
                }
                else if (crashed == true && crashing == false)
                {
                    crashing = true;
                    StartCoroutine(WaitCrashed(CrashTime));
                }

            }

            else
            {
                if (ShakeOnMove)
                {
                    // Ladder colliders are switched back on so the player can climb again once the
                    // boss is gone.
                    Ladder[] LaddersInScene = (Ladder[])FindObjectsOfType(typeof(Ladder));
                    foreach (Ladder myLadder in LaddersInScene)
                    {
                        myLadder.gameObject.collider.enabled = true;
                    }
                }
                if (ImTheDevil)
                {
                    // The devil drops its key and death effect at a fixed world point, not at its
                    // own position.
                    Instantiate(KeyDrop, new Vector3(120, 80, 0), transform.rotation);
                    Instantiate(DeathSpawn, new Vector3(120, 80, 0), transform.rotation);
                    Destroy(myControl.gameObject);
                }
                else
                {
                    Instantiate(OneUpDrop, transform.position, transform.rotation);
                    Instantiate(KeyDrop, transform.position, transform.rotation);
                    Instantiate(DeathSpawn, transform.position, transform.rotation);
                }
                // GetInt gives 0 for a missing key, so the first boss kill stores 1.
                int myBosses = PlayerPrefs.GetInt("BossKilled");
                PlayerPrefs.SetInt("BossKilled", myBosses + 1);
                // The destroy takes effect at the end of the frame; StopAll keeps the fixed steps
                // left in it from repeating the drops.
                StopAll = true;
                Destroy(gameObject);
            }
        }
    }

    IEnumerator WaitToMove(float time)
    {
        // Ladders are usable during the wait and are switched off again once it ends.
        if (ShakeOnMove)
        {
            Ladder[] LaddersInScene = (Ladder[])FindObjectsOfType(typeof(Ladder));

            foreach (Ladder myLadder in LaddersInScene)
            {
                myLadder.gameObject.collider.enabled = true;
            }
        } 
        if (Spawn != null)
        {
            // The counter is reset so each wait spawns the full Minions count again.
            minionsSpawned = 0;
            StartCoroutine(SpawnMinions(0));
        }
        if (Gun != null)
        {
            // The gun is aimed once: clearing fixedPosition makes the later aim checks in
            // setAnimation and WaitCrashed skip it.
            if (Gun.fixedPosition && Direction == "right")
            {
                Gun.fixedPosition = false;
                Gun.CheckDirectionRight();
            }
        }
        if (Gun != null)
        {
            if (Gun.fixedPosition && Direction == "left")
            {
                Gun.fixedPosition = false;
                Gun.CheckDirectionLeft();
            }
        }
        if (Speak != null)
        {
            Speak.Text = Taunt01;
        }
        yield return new WaitForSeconds(time);

        if (Speak != null)
        {
            Speak.Text = Taunt02;
        }


        Waiting = false;
        Wait = false;
        setAnimation();
        // After the wait, ladder colliders go off and the player's controller is taken off any
        // ladder, so a climbing player falls.
        if (ShakeOnMove)
        {
            Ladder[] LaddersInScene = (Ladder[])FindObjectsOfType(typeof(Ladder));
            foreach (Ladder myLadder in LaddersInScene)
            {
                myLadder.gameObject.collider.enabled = false;
            }
            if (myPlayer != null)
            {
                myPlatFormController.onLadder = false;
            }
        }

    }

    /// <summary>
    /// Spawns one minion per call and re-queues itself every 0.5 s until minionsSpawned reaches
    /// Minions; with Minions 3, spawns land at 0, 0.5 and 1.0 s. The counter is raised after the
    /// next call is queued, which is still in time because that call waits first.
    /// </summary>
    IEnumerator SpawnMinions(float timeMinions)
    {
        yield return new WaitForSeconds(timeMinions);
        if (Minions > minionsSpawned)
        {
            Instantiate(Spawn, transform.position, Quaternion.identity);
            StartCoroutine(SpawnMinions(.5f));
            minionsSpawned = minionsSpawned + 1;
        }
    }

    /// <summary>
    /// Re-aims the gun, waits CrashTime, then clears the crash flags and sets Wait so the next
    /// fixed step starts WaitToMove again.
    /// </summary>
    IEnumerator WaitCrashed(float time)
    {

        if (Gun != null)
        {
            if (Gun.fixedPosition && Direction == "right")
            {
                Gun.CheckDirectionRight();
            }
        }
        if (Gun != null)
        {
            if (Gun.fixedPosition && Direction == "left")
            {
                Gun.CheckDirectionLeft();
            }
        }
        yield return new WaitForSeconds(time);
        crashed = false;
        crashing = false;
        Wait = true;

    }

    /// <summary>
    /// Player contact calls TakeHit. Bullets and protectors subtract their WeaponDamage's
    /// EnemyDamage: with StartHealth 3000, a 200 hit leaves 2800 and a bar value of about 0.93.
    /// Death here only sets Dead, and FixedUpdate does the drops.
    /// </summary>
    protected override void OnTriggerEnter(Collider collision)
    {

        if (collision.gameObject.CompareTag("Player"))
        {
            myPlayer.TakeHit(); 
        }
        if ((collision.gameObject.CompareTag("bullet") && CanTakeDammage))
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
                if (ImTheDevil && Health < 1500)
                {
                    // ShouldChangeMusic is cleared first so the end music starts once, and
                    // DevilControl then stops changing music between phases.
                    if (myControl.ShouldChangeMusic == true)
                    {
                        myControl.ShouldChangeMusic = false;
                        myControl.StartEndMusic();
                    }
                }
                Instantiate(HitSpawn, transform.position, transform.rotation); 
            }
        }
        // Protector hits follow the bullet path but never trigger the devil's end music.
        if ((collision.gameObject.CompareTag("Protector") && CanTakeDammage))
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
        else
        {
        }
    }

    void OnCollisionEnter()
    {

    }

    /// <summary>
    /// Turns the gun toward Direction only while the gun is still in fixed position; no animation
    /// is set here.
    /// </summary>
    void setAnimation()
    {
        if (Gun != null)
        {
            if (Gun.fixedPosition && Direction == "right")
            {
                Gun.CheckDirectionRight();
            }
        }
        if (Gun != null)
        {
            if (Gun.fixedPosition && Direction == "left")
            {
                Gun.CheckDirectionLeft();
            }
        }
    }

    /// <summary>
    /// The time is scaled down by ten, so a FreezeTime of 20 freezes for 2 s; nothing happens while
    /// CanTakeDammage is false.
    /// </summary>
    public void StartFreeze(float FreezeTime)
    {
        if (CanTakeDammage)
        {
            Freeze = true;
            StartCoroutine(Freezing(FreezeTime / 10));
        }
    }

    /// <summary>
    /// PoisonDMG is used as the poison's length in seconds; the damage itself comes from the
    /// FixedUpdate tick.
    /// </summary>
    public void StartPoison(float PoisonDMG)
    {
        if (CanTakeDammage)
        {
            PoisonOn = true;
            StartCoroutine(Poison(PoisonDMG));
        }
    }

    IEnumerator Poison(float PoisonDMG)
    {
        // The current colour is saved as the restore colour, unless it is a tint of an effect
        // already running.
        if (renderer.material.color != Color.blue && renderer.material.color != Color.green)
            thisColor = renderer.material.color;
        // Starts the 0.2 s flash cycle; ResetPoint is set before the first fixed step of the
        // effect.
        ResetPoint = WaitTime * 2;
        yield return new WaitForSeconds(PoisonDMG);
        PoisonOn = false;
        // The saved colour is put back when the effect ends.
        renderer.material.color = thisColor;
    }

    IEnumerator Freezing(float FreezeTime)
    {
        if (renderer.material.color != Color.blue && renderer.material.color != Color.green)
            thisColor = renderer.material.color;
        ResetPoint = WaitTime * 2;
        yield return new WaitForSeconds(FreezeTime);
        Freeze = false;
        renderer.material.color = thisColor;
    }

    class LadderCollider
    {
        Ladder myLadder;
    }

}
