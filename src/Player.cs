using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using Random = UnityEngine.Random;

public class Player : MonoBehaviour
{

	public GameObject myCameraGO;
	MotionBlur _CameraBlur;
    private GameAudio playingAudio;

    Rigidbody thisRigidbody;
    Transform thisTransform;

	private enum coRoutineEnum : int
	{
		waitForInvulnerable = 1 << 0,
	}
	public GameObject bang;
    public GameObject blood;
    public GameObject bloodhit;
    /// <summary>
    /// This is a reference to the player's platform controller
    /// </summary>
    public PlatformerController myPlatformerController;
    public int PlayerLives;
    /// <summary>
    /// Determines if the player has a shield right now
    /// </summary>
    public bool hasShield = true;

    /// <summary>
    /// A reference to the SpawnController
    /// </summary>
    private SpawnController thisSpawnController;
    /// <summary>
    /// A reference to BackgroundController
    /// </summary>
    private BackgroundController myBackgroundController;
    /// <summary>
    /// Reference to the GUI controller
    /// </summary>
    public GuiController thisGuiController;

    /// <summary>
    /// This is a boolean that checks if the player is interacting with something, namely an powerUp
    /// </summary>
    private bool isInteracting;   

    /// <summary>
    /// This is the current health of the player
    /// </summary>
    public int Heart;
    /// <summary>
    /// This is the maximum amount heart the player can have
    /// </summary>
    public int HeartCap;
    /// <summary>
    /// This is a reference to the shield SPRITE
    /// </summary>
    public MeshRenderer ShieldObjectRenderer;
    /// <summary>
    /// This is a reference to the shield player SPRITE
    /// </summary>
    public MeshRenderer SnailRenderer;
		/// <summary>
		/// This is a reference to the player animation controller
		/// </summary>
		public AnimationController AniCon;
		/// <summary>
		/// This is a reference to the weapon (only used if we need to set level or other values when the player picks up certain power ups,
		/// we do NOT instaniate the weaspon from the player object.
		/// </summary>
		public WeaponSelected Weapon;
		/// <summary>
		/// This is a reference to the Gameaudio
		/// </summary>
    public GameAudio MyGameAudio;
    /// <summary>
    /// This boolean checks if the player is invulnerable
    /// </summary>
    private bool isInvulnerable;
    /// <summary>
    /// This float keeps track of the amound we make the player transparent when blinking
    /// </summary>
    private float alphaNum;
    /// <summary>
    /// This bool keeps track of if the alpha is increasing or descreasing
    /// </summary>
    private bool isAplhaIncreasing;

    /// <summary>
    /// This is the time the player is invulnerable when taking damage
    /// </summary>
    public float invulnerableTime = 2.0f;
    /// <summary>
    /// this is used when multiplying the scroll-speed, so it goes faster or slower
    /// </summary>
    private float camSizeResponsivenes = 1.5f;
    /// <summary>
    /// this is the camera starting size, the cam increases in size when the player goes faster
    /// </summary>
    private float initialCamSize = 17;
    /// <summary>
    /// This is the maximum camera size, and therefore the maximum speed the player can reach, since the less the camera shows, the less time they have to reach the obstacles
    /// </summary>
    private float maxCamSize = 25;
    /// <summary>
    /// this is the lastcamsize, used to lerp from so we don't get lumps between them
    /// </summary>
    private float lastCamSize;
    /// <summary>
    /// this bool keeps track of if the player is in a wind area or not, used to set the movement controlls to slow down or speed up
    /// </summary>
    private bool isInWindArea;
    /// <summary>
    /// This is a result afer clamping the speed (implementing the xrelative or yrelative from the background controller)
    /// </summary>
    private float clampedSpeed;
    /// <summary>
    /// This is the new size after implementing the xrelative or yrelative from the background controller
    /// </summary>
    private float newSize;
    /// <summary>
    /// This is a direction modifier (0 or 1) which determines if the controlls should be 180 degrees reversed,
    /// eg. later added for the gravity powerup
    /// </summary>
    private Vector2 directionModifier = new Vector2(1, 1);
    /// <summary>
    /// A reference to the Score Controller
    /// </summary>
    private ScoreController myScoreController;
    /// <summary>
    /// this bool keeps track of if GAME OVER is true or false, so we dont move and the gui appears
    /// </summary>
    private bool isGameOver;
    /// <summary>
    /// this bool checks if we are allowed to spawn in, also used to reset the level
    /// </summary>
    private bool WaitingToSpawn = true;
    private bool jumping;
    //this variable determines how long to wait after falling until the animation of falling is activated
    public float hangTimeUntilFallingAnimation = 0.05f;
    private bool moveAnimationRunning;

    private int retrys;

    public bool Mario = false;
    SimpleEnemy[] EnemiesInScene;
    public int DmgPoints;
    public float distance;
    private float distToEnemy;
    public string myProtector;
    public bool GotProtector = false;
    public string mySymbol;
    public float mySymbolCharge;
    public bool GotSymbol = false;
    public Light ShadowLight;
    public Light FlashLight;
    private bool FlashLightOn;
    private bool triggeredOverTime;
    public StartOverTime myOverTime;
    private int lastDigt;
    public int TimeTillOverTime;

    #region Unity Awake / Start / Update / OnDisable

    void Awake()
    {
        //This listner is used for cheaters, there are three cheats: hearts, bombs, and a gamble on invulnerability against death
        CheatCodeListner.CheatCodeHandlerEvent += CheatCodeListner_CheatCodeHandlerEvent;
		//set the gravity so we can spawn off a platform
		Physics.gravity = new Vector3(0,-30,0);
        // The weapon's ReloadAtKillInt kills fill the symbol.
        PlayerPrefs.SetInt("SymbolEnemyChargeMax", Weapon.ReloadAtKillInt);
        //reference all scripts
        thisSpawnController = SpawnController.ThisSpawnController;

		// Lives come from the shared game state, not from PlayerPrefs like hearts and weapon data,
		// so they are read before anything else is set up.
		PlayerLives = GameStateController.myGameState.Lives;

        //make sure the time isnt stopped when the player spawns
        Time.timeScale = 1;
        // Time.timeScale is reset to 1 because a previous scene may have left it stopped; the
        // fixed step of 0.02 s gives 50 physics ticks per second.
        Time.fixedDeltaTime = .02f;

        lastCamSize = initialCamSize;

        myBackgroundController = thisSpawnController.BackgroundControllerObject;
        // Registering here in Awake lets the SpawnController hand this player to other scripts
        // before their Start runs; OnDisable undoes it.
        thisSpawnController.Register(this);
        //make sure we always have the latest score
        myScoreController = thisSpawnController.ScoreControllerObject;

        thisGuiController = thisSpawnController.GuiControllerObject;

        // An unset key reads as 0, so a fresh install starts with the flashlight off and shadows
        // on.
        if (PlayerPrefs.GetInt("FlashLight") == 0)
        {
            TurnFlashLightOff();
        }

        myCameraGO = GameObject.FindGameObjectWithTag("MainCamera");
        _CameraBlur = (MotionBlur)myCameraGO.GetComponent(typeof(MotionBlur));
        // Both branches load the saved progress; only from level 1 upward is the saved protector
        // spawned and the symbol shown on the GUI.
        if (PlayerPrefs.GetInt("level") <= 0)
        {
            GetPlayerPrefs();
        }
        else if (PlayerPrefs.GetInt("level") >= 1)
        {
            GetPlayerPrefs();
            // An empty protector name means none was saved; otherwise the prefab is loaded by that
            // name from Resources/Prefabs/Protector.
            if (myProtector != string.Empty)
            {
                Instantiate(Resources.Load("Prefabs/Protector/" + myProtector), new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                thisGuiController.SetOrb(myProtector);
            }
            if (mySymbol != string.Empty)
            {
                thisGuiController.SetSymbol(mySymbol, mySymbolCharge);
            }
            else
            {
                // "none" is written back so the next SetPlayerPrefs stores a non-empty symbol
                // name.
                mySymbol = "none";
            }

        }

    }
	
	void Start ()
    {
        // The gold saved from the previous level is added to the score so the total carries across
        // levels.
        myScoreController.ConsumableCollected(PlayerPrefs.GetInt("gold"));

        thisRigidbody = this.rigidbody;
        thisTransform = this.transform;

        // Spawning runs as a coroutine: about 0.5 s of spawn animation, then 0.01 s more before
        // control is given.
        StartCoroutine(SpawnAnimWait(.01f));

        myOverTime = (StartOverTime)FindObjectOfType(typeof(StartOverTime));
        triggeredOverTime = false;
        // Only the last digit of the saved level is kept; when it is 0, Update never starts
        // overtime. For example, level 20 gives 0, and level 13 gives 3.
        lastDigt = PlayerPrefs.GetInt("level") % 10;

    }

    /// <summary>
    /// This method is used in regards to the cheatcode listner, and is invoked when the cheat is entered, it detemines what cheat was entered and the give the player heaps of heart or bombs
    /// </summary>
    /// <param name="cheat"></param>
    private void CheatCodeListner_CheatCodeHandlerEvent(CheatCodeListner.Cheat cheat)
    {
        // Every accepted cheat adds one to the persistent "Cheat" counter.
        if (cheat == CheatCodeListner.Cheat.GOD)
        {
            PlayerPrefs.SetInt("Cheat", PlayerPrefs.GetInt("Cheat") + 1);
            Heart = HeartCap;
            thisGuiController.SetLives(Heart, HeartCap);
        }
        if (cheat == CheatCodeListner.Cheat.BOMBS)
        {
            PlayerPrefs.SetInt("Cheat", PlayerPrefs.GetInt("Cheat") + 1);
            Weapon.UpdateBombs(10);
        }
        if (cheat == CheatCodeListner.Cheat.RUSSIAN)
        {
            // Range(0, 4) on ints returns 0 to 3, so the reward has a 1 in 4 chance; any other
            // roll sets hearts to 0 and forces a fatal hit.
            int roll = UnityEngine.Random.Range(0, 4);
            if (roll == 2)
            {
                PlayerPrefs.SetInt("Cheat", PlayerPrefs.GetInt("Cheat") + 1);
                // invulnerableTime must be set before makeInvulnerable, because the 15 s drives
                // both the hit animation and the coroutine. waitForInvulnerable later puts it back
                // to 2 s.
                invulnerableTime = 15.0f;
                Mario = true;
                makeInvulnerable(true);
                
                StartBlur();
                Weapon.ChangeWeapon("BubbleGun");
                // The weapon is only levelled up while it is at level 2 or below.
                if (Weapon.WeaponLevel <= 2)
                {
                    Weapon.setLevelUp();
                }
            }
            else
            {
                Heart = 0;
                TakeHit();
            }
        }
    }

    /// <summary>
    /// Used to make sure the cheat event doesn't multi trigger.
    /// </summary>
    public void ResetCheat()
    {
        // The handler is removed on death, on saving and when the player goes, so a reloaded
        // scene's new player doesn't leave this dead instance still subscribed.
        CheatCodeListner.CheatCodeHandlerEvent -= CheatCodeListner_CheatCodeHandlerEvent;
    }
	
    /// <summary>
    /// this updates the UI every frame
    /// </summary>
	void Update ()
    {
        //update the UI every frame
        if (myPlatformerController.canControl)
        {
            // The clock only runs while the player has control and an overtime trigger exists in
            // the scene. Overtime fires at most once per level, after TimeTillOverTime seconds.
            if (myOverTime != null)
            {
                myScoreController.myTime += Time.deltaTime;
                if (myScoreController.myTime > TimeTillOverTime && !triggeredOverTime && lastDigt != 0)
                {
                    triggeredOverTime = true;
                    myOverTime.GoOverTime();
                }
            }
        }
    }

    void OnDisable()
    {
        //Call Unregister(this) 
        thisSpawnController.UnRegister(this);
        ResetCheat();

    }

    #endregion

    #region Player Movement FixedUpdate
	
	/// <summary>
	/// Force is only applied inside a wind area. directionModifier flips each axis; for example,
	/// (1, -1) reverses vertical input.
	/// </summary>
	internal void Move (Vector2 direction) {

        ///Deciding how the physics of movement works, changes when we turn on the gravity-powerUp!
        if (!isGameOver && !WaitingToSpawn && isInWindArea)
        {
            Vector2 newForces = new Vector3(direction.x * directionModifier.x, direction.y * directionModifier.y);
            thisRigidbody.AddForce(newForces);
        }
    }

    #endregion

    #region TakeHit 

    /// <summary>
    /// A hit is ignored while invulnerable or in cheat mode. With Heart at 0, the next hit kills;
    /// otherwise it costs one heart and starts the invulnerability window.
    /// </summary>
    internal void TakeHit()
    {
        if (!isInvulnerable && !Mario)
        {
            iTween.ShakePosition(myCameraGO, new Vector3(1f, 1f, 0), 0.5f);
            if (!isGameOver && !WaitingToSpawn)
            {
                
                if (Heart <= 0)
                {
                    Destroy(Weapon.gameObject);
                    AniCon.Death();
                    Instantiate(bang, new Vector3(transform.position.x, transform.position.y, -8), Quaternion.identity);
                    ResetCheat();
                    myPlatformerController.Death();
                    doSoundAndScoreOnHit(GameAudio.soundTypeEnum.PlayerDie);

                    if (isInteracting)
                    {
                        StopInteracting();
                    }

                    myPlatformerController.canControl = false;
                    WaitingToSpawn = true;
                    // Death clears the "SaveGame" flag, and respawn then reloads the scene after 1
                    // s.
                    PlayerPrefs.SetInt("SaveGame", 0);
                    float waitToSpawn = 1.0f;

                    StartCoroutine(WaitToSpawn(waitToSpawn));
                }
                else
                {
                    Instantiate(blood, new Vector3(transform.position.x, transform.position.y, -8), Quaternion.identity);
                    MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.TakeDamage, false, false, thisTransform.position, false);
                    makeInvulnerable(true);
                    Heart--;
                    thisGuiController.SetLives(Heart, HeartCap);
                }
            }
        }
        // In cheat mode a hit is turned outward: every SimpleEnemy within distance takes
        // DmgPoints.
        if (Mario)
        {
            EnemiesInScene = (SimpleEnemy[])FindObjectsOfType(typeof(SimpleEnemy));
            foreach (SimpleEnemy aUnit in EnemiesInScene)
            {
                if (aUnit != null)
                {
                    GameObject aUnitGameObject = aUnit.gameObject;
                    distToEnemy = Vector3.Distance(aUnitGameObject.transform.position, transform.position);
                    if (distToEnemy <= distance)
                    {
                        aUnit.TakeTrapHit(DmgPoints);
                    }
                }
            }
        }
    }

    /// <summary>
    /// No lower bound is applied here, so hearts can go below zero.
    /// </summary>
    public void PayWithHeart()
    {
        Heart--;
        thisGuiController.SetLives(Heart, HeartCap);
    }

    public void UpdateHearts()
    {
        thisGuiController.SetLives(Heart, HeartCap);
    }

    private void StopInteracting()
    {
       
    }

    public void UpdateOrb(string orb)
    {
        thisGuiController.SetOrb(orb);
    }

    public void UpdateSymbol(string Symbol, float charge)
    {
        mySymbol = Symbol;
        // The charge is normalised against the saved maximum; only exactly 1.0 (charge equal to
        // the max) sets up the symbol on the weapon.
        mySymbolCharge = charge / PlayerPrefs.GetInt("SymbolEnemyChargeMax");
        thisGuiController.SetSymbol(mySymbol, mySymbolCharge);
        if (mySymbolCharge == 1)
        {
            Weapon.SetupSymbol(mySymbol);
        }
    }

    private void doSoundAndScoreOnHit(GameAudio.soundTypeEnum audioToPlay)
    {
        myScoreController.HitTaken();
        MyGameAudio.PlayAudio(audioToPlay, false, false, thisTransform.position, false);
    }

    #endregion

    #region Respawn and SpawnAnimWait

    IEnumerator<WaitForSeconds> WaitToSpawn(float timeToWait)
    {
        yield return new WaitForSeconds(timeToWait);

        respawn();
    }

    IEnumerator<WaitForSeconds> SpawnAnimWait(float timeToWait)
    {
        // The player is moved to the Player layer only after the spawn delay, so collisions that
        // depend on that layer start then.
        yield return new WaitForSeconds(.5f);
        MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.PlayerSpawn, false, false, Vector3.zero, true);
        gameObject.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.Player.ToString());
        AddShield();
        
        yield return new WaitForSeconds(timeToWait);
        

        myPlatformerController.canControl = true;
        WaitingToSpawn = false;

        // The level timer restarts from 0 once control is given, so spawn time isn't counted.
        myScoreController.myTime = 0;
    }

    /// <summary>
    /// this does a lot of stuff, namely resets pos and sets backgorund stuff
    /// </summary>
    private void respawn()
    {
        // "retry" counts deaths in a row; DoLevelComplete resets it to 0.
        PlayerPrefs.SetInt("retry", PlayerPrefs.GetInt("retry") + 1);
        Debug.Log(PlayerPrefs.GetInt("retry"));
        //reset to idle
        AniCon.mystate = GameEnums.PlayerAnimEnum.Idle;

        // Time played in this attempt is added to the total before the scene reloads, because
        // timeSinceLevelLoad restarts from 0.
        float lasttime = PlayerPrefs.GetFloat("TotalTime");
        float toatalTime = lasttime + Time.timeSinceLevelLoad;
        PlayerPrefs.SetFloat("TotalTime", toatalTime);

        Application.LoadLevel("QuickStart");

        //wait for the sprite fade to show, then cast the shield
        float time = 1.5f;
        StartCoroutine(SpawnAnimWait(time));
    }
    #endregion

    #region Power Up Pickup Methods
    /// <summary>
    /// In cheat mode the layer isn't changed and isInvulnerable stays false, because Mario alone
    /// blocks damage. The timeout still runs and then clears both.
    /// </summary>
    public void makeInvulnerable(bool shouldBeInvulnerable)
    {
        if (shouldBeInvulnerable && !Mario)
        {
            isInvulnerable = true;
            gameObject.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.PlayerInvulnerable.ToString());
            AniCon.Hit(invulnerableTime);
            //until the time is up, do this every tick/code
            StartCoroutine(waitForInvulnerable());
        }
        else if (shouldBeInvulnerable && Mario)
        {
            AniCon.Hit(invulnerableTime);
            StartCoroutine(waitForInvulnerable());
        }
        else
        {
            isInvulnerable = false;
            gameObject.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.Player.ToString());
        }
  
    }
    #endregion

    #region set GET PlayerPrefs

    public void SetPlayerPrefs()
    {
        // Saving at the end of a level also unsubscribes from cheats, so it must happen only once
        // per scene.
        ResetCheat();
        PlayerPrefs.SetInt("heart", Heart);
        PlayerPrefs.SetInt("heartCap", HeartCap);
        PlayerPrefs.SetInt("bombs", Weapon.Bombs);
        PlayerPrefs.SetString("weapon", Weapon.myWeapon.ToString());
        PlayerPrefs.SetInt("gold", myScoreController.consumablesCollected);
        PlayerPrefs.SetString("Protector", myProtector);
        PlayerPrefs.SetInt("bulletSize", Weapon.bulletSize);
        PlayerPrefs.SetInt("ExtraDamage", Weapon.ExtraDamage);
        PlayerPrefs.SetInt("ExtraRange", Weapon.ExtraRange);
        PlayerPrefs.SetInt("WeaponLevel", Weapon.WeaponLevel);
        PlayerPrefs.SetString("Symbol", mySymbol);
        // The saved value is divided by 10 here, and GetPlayerPrefs multiplies it by 10. For
        // example, a charge of 7 is stored as 0.7 and read back as 7.
        float enemyCharge = PlayerPrefs.GetInt("SymbolEnemyCharge");
        PlayerPrefs.SetFloat("SymbolCharge", enemyCharge / 10);
        Debug.Log(PlayerPrefs.GetInt("SymbolEnemyCharge") + " - " + PlayerPrefs.GetFloat("SymbolCharge") + " - " + enemyCharge);
    }
    public void GetPlayerPrefs()
    {
        Heart = PlayerPrefs.GetInt("heart");
        HeartCap = PlayerPrefs.GetInt("heartCap");
        Weapon.Bombs = PlayerPrefs.GetInt("bombs");
        Weapon.currentWeapon = PlayerPrefs.GetString("weapon");
        Weapon.bulletSize = PlayerPrefs.GetInt("bulletSize");
        Weapon.ExtraDamage = PlayerPrefs.GetInt("ExtraDamage");
        Weapon.ExtraRange = PlayerPrefs.GetInt("ExtraRange");
        Weapon.WeaponLevel = PlayerPrefs.GetInt("WeaponLevel");
        mySymbol = PlayerPrefs.GetString("Symbol");
        // The charge is passed through UpdateSymbol, which divides it by SymbolEnemyChargeMax
        // again to get the fraction for the GUI.
        mySymbolCharge = PlayerPrefs.GetFloat("SymbolCharge") * 10;
        UpdateSymbol(mySymbol, mySymbolCharge);

        if (PlayerPrefs.GetInt("FlashLight") == 1)
        {
            TurnFlashLightOn();
        }

        // GetString returns an empty string when the key is missing, so myProtector becomes empty
        // and Awake then skips spawning a protector.
        if (PlayerPrefs.GetString("Protector") != null)
        {
            myProtector = PlayerPrefs.GetString("Protector");
        }
    }

    #endregion
    #region FlashLight

    public void TurnFlashLightOn()
    {
        // The flashlight and shadow casting swap: turning the light on removes hard shadows. Only
        // turning it on is saved.
        ShadowLight.shadows = LightShadows.None;
        FlashLight.enabled = true;
        PlayerPrefs.SetInt("FlashLight", 1);
    }

    public void TurnFlashLightOff()
    {
        ShadowLight.shadows = LightShadows.Hard;
        FlashLight.enabled = false;
    }
    #endregion

    #region EnterCheckPoint

    internal void EnterCheckpoint()
    {
       //this is now in the score controller
    }

    private void removeShield()
    {
        myScoreController.ShieldLost();
        hasShield = false;
    }

    #endregion

    public void AddShield() { hasShield = true; }
    public bool IsInteracting { get { return isInteracting; } }

    internal void AddLife(int lifeNum)
    {
       //This is now handled in the ScoreController
    }

    private int invulnerableCalls;
    private IEnumerator<WaitForSeconds> waitForInvulnerable()
    {
        // Waits for whatever invulnerableTime is when the coroutine starts: 2 s normally, 15 s
        // under the cheat. Only the latest one ends it, so an earlier one cuts no cheat short.
        int thisCall = ++invulnerableCalls;
        yield return new WaitForSeconds(invulnerableTime);
        if (thisCall != invulnerableCalls) yield break;
        if (Mario == true)
        {
            Mario = false;
            invulnerableTime = 2.0f;
        }
        makeInvulnerable(false);
    }

    internal void SetControlsInWind(bool _isInWindArea, Vector2 _directionModifier)
    {
        directionModifier = _directionModifier;
        isInWindArea = _isInWindArea;
    }

      /// <summary>
    /// This bool checks if the player still has the shield powerup
    /// </summary>
    public bool HasShield { get { return hasShield; } set { hasShield = value; } }

    internal void DoLevelComplete(float WaitTime, LevelComplete lvlCompleteScript)
    {
        PlayerPrefs.SetInt("retry", 0);
        Debug.Log(PlayerPrefs.GetInt("retry"));
        // Control is taken away and the body is made kinematic so the player stays still during
        // the cage animation.
        myPlatformerController.canControl = false;
        //do anim
        StartCoroutine(PlayEndOfLevelAnim(WaitTime, lvlCompleteScript));
        isGameOver = true;
        thisRigidbody.isKinematic = true;
    }

    IEnumerator<WaitForSeconds> PlayEndOfLevelAnim(float WaitTime, LevelComplete lvlCompleteScript)
    {
        yield return new WaitForSeconds(WaitTime);
        yield return new WaitForSeconds(.2f);
        lvlCompleteScript.DestroyCage();
        lvlCompleteScript.PlayCageDestroySound();
        yield return new WaitForSeconds(1.0f);
    }

    void DidJump()
    {
    }

    void DidLand()
    {
    }

    public void StartBlur()
    {
        _CameraBlur.enabled = true;
        StartCoroutine(WaitToQuit());
    }
    /// <summary>
    /// The 15 s here matches the cheat's invulnerableTime, so the blur ends together with
    /// invulnerability.
    /// </summary>
    IEnumerator<WaitForSeconds> WaitToQuit()
    {
        int thisCall = invulnerableCalls;
        yield return new WaitForSeconds(15.0f);
        if (thisCall == invulnerableCalls) _CameraBlur.enabled = false;
    }

}
