/*
 * Drives the player's weapon: it turns this object toward the mouse or a gamepad's right stick,
 * spawns and launches projectiles for the selected weapon on a cooldown, throws bombs and places a
 * symbol object. ChangeWeapon sets myWeapon, the cooldown and the particle colours. The upgrade
 * level picks which of each weapon's three projectile prefabs sits in its Bullet slot, through
 * GetTheRightBullet or setLevelUp. The upgrade counters bulletSize, ExtraDamage, ExtraRange and
 * WeaponLevel are shared state: Update applies them to every new projectile, and each setter
 * pushes its new value to the GuiController that Start finds and most other methods call.
 */
using UnityEngine;
using System.Collections;

public class WeaponSelected : MonoBehaviour
{
	/// <summary>
	/// Set from the PlayerPrefs key "Controller" in Start and SetControllerOnOff. True selects
	/// right-stick aiming and the Aim renderers; false selects mouse aiming and the cursor drawn in
	/// OnGUI.
	/// </summary>
	public bool UseXboxController = false;
	
	/// <summary>
	/// Aim and Aim02 are shown only in controller mode. Mouse mode hides them and draws cursorImage
	/// instead.
	/// </summary>
	public Renderer Aim;
	public Renderer Aim02;
	
	/// <summary>
	/// Set only by Start in controller mode, and cleared by the first unpaused Update, which uses
	/// it to give the weapon a fixed starting rotation once.
	/// </summary>
	private bool SetOnce = false;
	
	/// <summary>
	/// Raw right-stick axes, read on each unpaused controller frame; they keep the last values
	/// read.
	/// </summary>
	public float joyX;
	public float joyY;
	
	/// <summary>
	/// Stick deflection added to this object's x and y position, giving the point that LookAt aims
	/// at.
	/// </summary>
	private float joyXaddedTransform;
	private float joyYaddedTransform;
	
	private Vector3 joyPos;
		
	/// <summary>
	/// Drawn by OnGUI, centred on the mouse; its pixel width and height set the drawn size.
	/// </summary>
	public Texture cursorImage;
	
	/// <summary>
	/// Values run from 1 to 9. ToString of a member supplies sprite animation names such as
	/// "Sniper", "Sniper02" or "Sniper03Fire", the name passed to GUIc.SetGun, and the exact
	/// strings ChangeWeapon compares against.
	/// </summary>
	public enum Weapon
	{
		RedStaff = 1,
		BlueStaff = 2,
		PickAxe = 3,
		Sniper = 4,
		Canon = 5,
		MCGun = 6,
		BubbleGun = 7,
		IceStaff = 8,
		CrossBow = 9
	}
	
	public Weapon myWeapon;
	/// <summary>
	/// WeaponDamage component of the selected weapon's Bullet prefab, as the slot stood when
	/// ChangeWeapon ran; resetUpgrades writes its scale.
	/// </summary>
	public WeaponDamage myBullet;
	
	/// <summary>
	/// Both sprites are always given the same animation, so the two stay in step.
	/// </summary>
	public PackedSprite WeaponSprite;
	public PackedSprite WeaponSprite02;
	
	/// <summary>
	/// Bullet is the prefab actually fired; GetTheRightBullet and setLevelUp overwrite it with
	/// Bullet01, Bullet02 or Bullet03 for level 1 or less, 2 and 3. BulletForce is the launch speed
	/// along the aim, CoolDown the seconds between shots, Sound a prefab spawned on each shot, and
	/// GunFire and GunSmoke are optional effects parented to Barrel. The classes below repeat this
	/// layout.
	/// </summary>
	[System.Serializable]
	public class WeaponSelectedRedstaff
	{
		public Rigidbody Bullet;
		public float BulletForce;
		public float CoolDown;
		public GameObject Sound;
		public Rigidbody Bullet02;
		public Rigidbody Bullet03;
		public Rigidbody Bullet01;
		public GameObject GunFire;
		public GameObject GunSmoke;
	}
	
	[System.Serializable]
	public class WeaponSelectedBluestaff
	{
		public Rigidbody Bullet;
		public float BulletForce;
		public float CoolDown;
		public GameObject Sound;
		public Rigidbody Bullet02;
		public Rigidbody Bullet03;
		public Rigidbody Bullet01;
		public GameObject GunFire;
		public GameObject GunSmoke;
	}
	
	[System.Serializable]
	public class WeaponSelectedPickAxe
	{
		public Rigidbody Bullet;
		public float BulletForce;
		public float CoolDown;
		public GameObject Sound;
		public Rigidbody Bullet02;
		public Rigidbody Bullet03;
		public Rigidbody Bullet01;
		public GameObject GunFire;
		public GameObject GunSmoke;
	}
	
	[System.Serializable]
	public class WeaponSelectedSniper
	{
		public Rigidbody Bullet;
		public float BulletForce;
		public float CoolDown;
		public GameObject Sound;
		public Rigidbody Bullet02;
		public Rigidbody Bullet03;
		public Rigidbody Bullet01;	
		public GameObject GunFire;
		public GameObject GunSmoke;
	}
	
	[System.Serializable]
	public class WeaponSelectedCanon
	{
		public Rigidbody Bullet;
		public float BulletForce;
		public float CoolDown;
		public GameObject Sound;
		public Rigidbody Bullet02;
		public Rigidbody Bullet03;
		public Rigidbody Bullet01;
		public GameObject GunFire;
		public GameObject GunSmoke;
	}
	
	[System.Serializable]
	public class WeaponSelectedMCGun
	{
		public Rigidbody Bullet;
		public float BulletForce;
		public float CoolDown;
		public GameObject Sound;
		public Rigidbody Bullet02;
		public Rigidbody Bullet03;
		public Rigidbody Bullet01;
		public GameObject GunFire;
		public GameObject GunSmoke;
	}
	
	[System.Serializable]
	public class WeaponSelectedBubbleGun
	{
		public Rigidbody Bullet;
		public float BulletForce;
		public float CoolDown;
		public GameObject Sound;
		public Rigidbody Bullet02;
		public Rigidbody Bullet03;
		public Rigidbody Bullet01;
		public GameObject GunFire;
		public GameObject GunSmoke;
	}
	
	[System.Serializable]
	public class WeaponSelectedIceStaff
	{
		public Rigidbody Bullet;
		public float BulletForce;
		public float CoolDown;
		public GameObject Sound;
		public Rigidbody Bullet02;
		public Rigidbody Bullet03;
		public Rigidbody Bullet01;
		public GameObject GunFire;
		public GameObject GunSmoke;
	}
	
	/// <summary>
	/// Unlike the other weapons, this class has no GunFire or GunSmoke, so crossbow shots spawn no
	/// barrel effects.
	/// </summary>
	[System.Serializable]
	public class WeaponSelectedCrossBow
	{
		public Rigidbody Bullet;
		public float BulletForce;
		public float CoolDown;
		public GameObject Sound;
		public Rigidbody Bullet02;
		public Rigidbody Bullet03;
		public Rigidbody Bullet01;
		
	}
	

	/// <summary>
	/// One settings object per weapon; the code reads each one only while myWeapon names that
	/// weapon.
	/// </summary>
	public WeaponSelectedRedstaff RedStaff;
	public WeaponSelectedBluestaff BlueStaff;
	
	public WeaponSelectedPickAxe PickAxe;
	public WeaponSelectedSniper Sniper;
	public WeaponSelectedCanon Canon;
	public WeaponSelectedMCGun MCGun;
	public WeaponSelectedBubbleGun BubbleGun;
	public WeaponSelectedIceStaff IceStaff;
	public WeaponSelectedCrossBow CrossBow;
	
	private float mouseX, mouseY;
	private Vector3 mousePos;
	
	
    /// <summary>
    /// Bombs spawn at Bomber's position but take their direction from this object's rotation.
    /// </summary>
    public GameObject Bomber;
	public Rigidbody Bomb;
	
	public float BombForce;
	/// <summary>
	/// Mirrored to the GUI through SetBombs after every change.
	/// </summary>
	public int Bombs;
	
	/// <summary>
	/// Cleared on each shot and set back by coolDown after coolDownFloat seconds.
	/// </summary>
	private bool canFire = true;
	/// <summary>
	/// Copied from the selected weapon's CoolDown in ChangeWeapon. For example, 0.25 allows at most
	/// four shots per second while fire is held.
	/// </summary>
	public float coolDownFloat;
	/// <summary>
	/// A fixed gap between bombs that does not depend on the weapon.
	/// </summary>
	private float coolDownBombFloat = 0.8f;
	private bool canPlaceBomb = true;
	
	public GuiController GUIc;
	
	/// <summary>
	/// Staff weapons switch emission on and recolour the particles; every other weapon switches
	/// emission off.
	/// </summary>
	public ParticleAnimator particleAnimator;
	public ParticleEmitter particleEmitter;
	
	/// <summary>
	/// The string last passed to ChangeWeapon; Start passes the value set in the inspector.
	/// </summary>
	public string currentWeapon;
	
	/// <summary>
	/// Ranges from 0 to 4 through setBulletSize. At 0 the prefab keeps its own scale; 1 to 4 pick a
	/// scale per weapon in Update.
	/// </summary>
	public int bulletSize;
	/// <summary>
	/// ExtraDamage and ExtraRange are added to each new projectile's EnemyDamage and RangeDis; they
	/// rise by 5 and 10 per call to setDamageUp and setRangeUp.
	/// </summary>
	public int ExtraDamage;
	public int ExtraRange;
	/// <summary>
	/// WeaponDamage of the most recently spawned projectile. It is overwritten on every shot, and
	/// three times in a single pick axe volley.
	/// </summary>
	public WeaponDamage cloneBulletScript;
	
	/// <summary>
	/// Levels 1 to 3 pick the bullet prefab and the animation suffix. Start and the bullet
	/// selection treat any value of 1 or less as level 1. setLevelUp has no upper bound, and values
	/// above 3 match no branch.
	/// </summary>
	public int WeaponLevel;
	
	/// <summary>
	/// Shown only for the Sniper at level 2 or 3.
	/// </summary>
	public GameObject Laser;
	
	/// <summary>
	/// Parent of the muzzle effects, so they move with the weapon.
	/// </summary>
	public Transform Barrel;
	
	private GameObject myGunFire;
	private GameObject myGunSmoke;
	
	/// <summary>
	/// Set by SetupSymbol and cleared on the first press of the Symbol button.
	/// </summary>
	public bool GotSymbol;
	
	/// <summary>
	/// The name passed back to GUIc.UseSymbol when the symbol is used.
	/// </summary>
	private string mySymbol;
	
	public int ReloadAtKillInt;
	public int Kills;
	
	/// <summary>
	/// Chosen by SetupSymbol from the seven prefabs below.
	/// </summary>
	public GameObject SymbolToSpawn;
	
	public GameObject Pentagram;
	public GameObject Satanic;
	public GameObject Ghost;
	public GameObject Eye;
	public GameObject SHeart;
	public GameObject Skull;
	public GameObject STime;

    /// <summary>
    /// Runs once, before the first Update. GUIc is found first because every later step reports to
    /// it. Laser is switched off before ChangeWeapon, so only the bullet selection can switch it
    /// back on, for a Sniper at level 2 or 3. ChangeWeapon already plays the base animation; the
    /// level block at the end swaps in the 02 or 03 animation and gun name for higher levels.
    /// </summary>
    void Start()
    {
		GUIc = (GuiController)FindObjectOfType(typeof(GuiController));
		// PlayerPrefs.GetInt returns 0 for a key that was never stored, so mouse mode is the
		// default.
		if(PlayerPrefs.GetInt("Controller") ==1) {
			UseXboxController = true;
		}
		else
		{
			UseXboxController = false;
		}
		
		GUIc.SetBombs(Bombs);
		Laser.gameObject.active = false;
		ChangeWeapon(currentWeapon);
		
		if(!UseXboxController)
		{
			// Hides the system cursor; OnGUI draws cursorImage in its place.
			Screen.showCursor = false;
			Aim.enabled = false;
			Aim02.enabled = false;
		}
		else
		{
			Aim.enabled = true;
			Aim02.enabled = true;
			// Makes the first unpaused Update set a fixed rotation instead of reading the stick.
			SetOnce = true;
		}
		
		
		GUIc.SetBulletSize(bulletSize);
		GUIc.SetBulletDmg(ExtraDamage);
		GUIc.SetBulletRange(ExtraRange);
		GUIc.SetWeaponLevel(WeaponLevel);
		GetTheRightBullet();
		
		// At level 1 or less the animation is the bare enum name, for example "Canon". Level 2
		// plays "Canon02" and also replaces the bare gun name that ChangeWeapon sent to the GUI.
		if(WeaponLevel<=1)
		{
			WeaponSprite.PlayAnim(myWeapon.ToString());
			WeaponSprite02.PlayAnim(myWeapon.ToString());
		}
		else if(WeaponLevel == 2)
		{
			WeaponSprite.PlayAnim(myWeapon.ToString()+"02");
			WeaponSprite02.PlayAnim(myWeapon.ToString()+"02");
			GUIc.SetGun(myWeapon.ToString()+"02");
		}
		else if(WeaponLevel == 3)
		{
			WeaponSprite.PlayAnim(myWeapon.ToString()+"03");
			WeaponSprite02.PlayAnim(myWeapon.ToString()+"03");
			GUIc.SetGun(myWeapon.ToString()+"03");
		}
    }
	
	/// <summary>
	/// Re-reads the "Controller" preference so the mode can change after Start, switching the aim
	/// renderers with it. Screen.showCursor and SetOnce are set only in Start, so switching here
	/// changes neither the cursor visibility nor the starting rotation.
	/// </summary>
	public void SetControllerOnOff()
	{
		if(PlayerPrefs.GetInt("Controller") == 1)
		{
			UseXboxController = true;
			Aim.enabled = true;
			Aim02.enabled = true;
		}
		else
		{
			UseXboxController = false;
			Aim.enabled = false;
			Aim02.enabled = false;
		}
	}
	
	/// <summary>
	/// Unity runs this before Start, so GUIc here is whatever the inspector assigned; the
	/// FindObjectOfType call in Start has not run yet. The animation choice is the same as at the
	/// end of Start.
	/// </summary>
	void Awake()
	{
		if(WeaponLevel<=1)
		{
			WeaponSprite.PlayAnim(myWeapon.ToString());
			WeaponSprite02.PlayAnim(myWeapon.ToString());
		}
		else if(WeaponLevel == 2)
		{
			WeaponSprite.PlayAnim(myWeapon.ToString()+"02");
			WeaponSprite02.PlayAnim(myWeapon.ToString()+"02");
			GUIc.SetGun(myWeapon.ToString()+"02");
		}
		else if(WeaponLevel == 3)
		{
			WeaponSprite.PlayAnim(myWeapon.ToString()+"03");
			WeaponSprite02.PlayAnim(myWeapon.ToString()+"03");
			GUIc.SetGun(myWeapon.ToString()+"03");
		}
	}
	
	
	/// <summary>
	/// Copies the current level's prefab into the selected weapon's Bullet slot: level 2 gives
	/// Bullet02, level 3 gives Bullet03, and 1 or less gives Bullet01. Above 3 nothing matches and
	/// Bullet keeps its last prefab. Only the branch for myWeapon runs. For the Sniper at level 2
	/// or 3 it also shows Laser but never hides it; hiding is left to Start and resetUpgrades.
	/// </summary>
	void GetTheRightBullet()
	{
		if(myWeapon == Weapon.BlueStaff)
		{
			if(WeaponLevel == 2)
			{
				BlueStaff.Bullet = BlueStaff.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				BlueStaff.Bullet = BlueStaff.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				BlueStaff.Bullet = BlueStaff.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.BubbleGun)
		{
			
			if(WeaponLevel == 2)
			{
				BubbleGun.Bullet = BubbleGun.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				BubbleGun.Bullet = BubbleGun.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				BubbleGun.Bullet = BubbleGun.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.Canon)
		{
			
			if(WeaponLevel == 2)
			{
				Canon.Bullet = Canon.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				Canon.Bullet = Canon.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				Canon.Bullet = Canon.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.CrossBow)
		{
			
			if(WeaponLevel == 2)
			{
				CrossBow.Bullet = CrossBow.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				CrossBow.Bullet = CrossBow.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				CrossBow.Bullet = CrossBow.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.IceStaff)
		{
			
			if(WeaponLevel == 2)
			{
				IceStaff.Bullet = IceStaff.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				IceStaff.Bullet = IceStaff.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				IceStaff.Bullet = IceStaff.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.MCGun)
		{
			if(WeaponLevel == 2)
			{
				MCGun.Bullet = MCGun.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				MCGun.Bullet = MCGun.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				MCGun.Bullet = MCGun.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.PickAxe)
		{
			if(WeaponLevel == 2)
			{
				PickAxe.Bullet = PickAxe.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				PickAxe.Bullet = PickAxe.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				PickAxe.Bullet = PickAxe.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.RedStaff)
		{
			if(WeaponLevel == 2)
			{
				RedStaff.Bullet = RedStaff.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				RedStaff.Bullet = RedStaff.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				RedStaff.Bullet = RedStaff.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.Sniper)
		{
			if(WeaponLevel == 2)
			{
				Sniper.Bullet = Sniper.Bullet02;
				Laser.gameObject.active = true;
			}
			
			if(WeaponLevel == 3)
			{
				Sniper.Bullet = Sniper.Bullet03;
				Laser.gameObject.active = true;
			}
			
			if(WeaponLevel <= 1)
			{
				Sniper.Bullet = Sniper.Bullet01;
			}
		}
		
	}
	
	/// <summary>
	/// Draws the software cursor whenever the mouse aims or the game is paused (timeScale 0). For
	/// example, with a 32 by 32 texture, a screen height of 600 and the mouse at (100, 500), the
	/// rectangle is (84, 84, 32, 32). Half sizes use integer division, so an odd width of 33 also
	/// offsets by 16.
	/// </summary>
	void OnGUI ()
	{
		if(!UseXboxController || Time.timeScale== 0)
		{
		// Retrieve a vector in screen to find the position of the mouse cursor
		// Screen position uses the classic left-bottom-zero pixel coordinate system
		Vector3 v3 = Input.mousePosition;
		
		// Calculate the actual position where the texture will be drawn
		Rect r = new Rect( v3.x - cursorImage.width/2, 
                   Screen.height - v3.y - cursorImage.height/2,
                   cursorImage.width,
                   cursorImage.height );
		// Draw the texture there
		GUI.Label( r, cursorImage );
		}
	}

    /// <summary>
    /// Does nothing while Time.timeScale is 0, because aiming, firing, bombs and symbols all sit
    /// inside that check. Each frame it aims first, then fires, then handles the bomb and symbol
    /// buttons. Aiming comes first so that a shot fired in the same frame leaves along the new
    /// facing.
    /// </summary>
    void Update()
	{
		if(Time.timeScale!= 0)
		{
			// Read on every frame, even in mouse mode. Firing needs this axis at exactly 1, which
			// means a fully pressed trigger.
			float rightTrigger = Input.GetAxisRaw("TriggerRight");
			
			
			if(!UseXboxController)
			{
				mouseX = Input.mousePosition.x;
				mouseY = Input.mousePosition.y;
				
				// A depth of 10 places the target point 10 units from the camera; LookAt then
				// points this object's forward axis at it.
				mousePos = Camera.main.ScreenToWorldPoint(new Vector3(mouseX, mouseY, 10));
				
				transform.LookAt(mousePos);
			}
			else if(UseXboxController)
			{
				
				if(SetOnce)
				{
					// Euler (0, 90, 0) turns the forward axis from +z to +x, a fixed facing before
					// any stick input.
					transform.rotation = Quaternion.Euler(new Vector3(0,90,0));
					SetOnce = false;
				}
				else
				{
					joyX = Input.GetAxisRaw("HorizontalR");
					joyY = Input.GetAxisRaw("VerticalR");
					
					// The target is this object's x and y plus the stick deflection, at z 0. For
					// example, at (3, 2) with the stick at (1, 0) the target is (4, 2, 0), aiming
					// along +x. With the stick centred, the target has this object's own x and y.
					joyXaddedTransform = joyX + transform.position.x;
					joyYaddedTransform = joyY + transform.position.y;
					
					joyPos = new Vector3(joyXaddedTransform, joyYaddedTransform, 0);
					
					transform.LookAt(joyPos);
				}
				
			}
			
			// && binds tighter than ||, so a shot needs canFire together with either Fire1 held or
			// the trigger at 1. GetButton stays true while the button is held, so holding it fires
			// once every coolDownFloat seconds.
			if (Input.GetButton ("Fire1") && canFire || rightTrigger == 1 && canFire)
			{
				
				// Only levels 1 to 3 match in this block and in the fire-animation block below; a
				// level of 0 or less plays neither animation here.
				if(WeaponLevel == 1)
				{
					WeaponSprite.PlayAnim(myWeapon.ToString());
					WeaponSprite02.PlayAnim(myWeapon.ToString());
				}
				else if(WeaponLevel == 2)
				{
					WeaponSprite.PlayAnim(myWeapon.ToString()+"02");
					WeaponSprite02.PlayAnim(myWeapon.ToString()+"02");
				}
				else if(WeaponLevel == 3)
				{
					WeaponSprite.PlayAnim(myWeapon.ToString()+"03");
					WeaponSprite02.PlayAnim(myWeapon.ToString()+"03");
				}
				
				
				
				
				// canFire drops before the projectile spawns. StartCoroutine begins the wait at
				// once, so the cooldown counts from this frame.
				canFire = false;
				StartCoroutine (coolDown());
				
				if(WeaponLevel == 1)
				{
				   WeaponSprite.PlayAnim(myWeapon.ToString()+"Fire");
				   WeaponSprite02.PlayAnim(myWeapon.ToString()+"Fire");
				}
				
				if(WeaponLevel == 2)
				{
					WeaponSprite.PlayAnim(myWeapon.ToString()+"02Fire");
					WeaponSprite02.PlayAnim(myWeapon.ToString()+"02Fire");
				}
				
				if(WeaponLevel == 3)
				{
					WeaponSprite.PlayAnim(myWeapon.ToString()+"03Fire");
					WeaponSprite02.PlayAnim(myWeapon.ToString()+"03Fire");
				}
				
				
				// Each single-shot branch follows one pattern: spawn Bullet at this position and
				// rotation, add the upgrades to its WeaponDamage, scale it by bulletSize, launch
				// it, spawn Sound, then spawn the optional muzzle effects.
				if(myWeapon == Weapon.RedStaff)
				{
					
				Rigidbody clone;
				clone = Instantiate(RedStaff.Bullet, transform.position, transform.rotation) as Rigidbody;
				 	
				// The prefab must carry a WeaponDamage component, since its fields are written
				// with no null check. For example, a prefab EnemyDamage of 10 with ExtraDamage 15
				// (three setDamageUp calls) gives this projectile 25. The prefab stays unchanged
				// because only the clone's component is edited.
				cloneBulletScript = (WeaponDamage)clone.GetComponent(typeof(WeaponDamage));
				cloneBulletScript.EnemyDamage = cloneBulletScript.EnemyDamage + ExtraDamage;
				cloneBulletScript.RangeDis = cloneBulletScript.RangeDis + ExtraRange;
				cloneBulletScript.bulletforce = RedStaff.BulletForce;
				
				
				// bulletSize 1 to 4 gives a uniform scale of 1.2 to 1.5 in steps of 0.1; 0 and any
				// other value keep the prefab's scale.
				if(bulletSize != 0)
				{
					if(bulletSize == 1)
					{
						clone.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					}
					if(bulletSize == 2)
					{
						clone.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
					if(bulletSize == 3)
					{
						clone.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
					}
					if(bulletSize == 4)
					{
						clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
				} 
				
				// TransformDirection turns the local forward vector into world space, so the
				// projectile flies along the weapon's facing at BulletForce units per second.
				clone.velocity = transform.TransformDirection (Vector3.forward * RedStaff.BulletForce);
				 	
				Instantiate(RedStaff.Sound, transform.position, Quaternion.identity);
					
					
				if(RedStaff.GunFire != null)
				{
					// Parented to Barrel so it follows the weapon; myGunFire holds only the latest
					// effect spawned.
					myGunFire = Instantiate(RedStaff.GunFire, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunFire.transform.parent = Barrel.transform;
				}
					
				if(RedStaff.GunSmoke != null)
				{
					myGunSmoke = Instantiate(RedStaff.GunSmoke, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunSmoke.transform.parent = Barrel.transform;
				}
				
				}
				
				
				if(myWeapon == Weapon.BlueStaff)
				{
				Rigidbody clone;
				clone = Instantiate(BlueStaff.Bullet, transform.position, transform.rotation) as Rigidbody;
					
				cloneBulletScript = (WeaponDamage)clone.GetComponent(typeof(WeaponDamage));
				cloneBulletScript.EnemyDamage = cloneBulletScript.EnemyDamage + ExtraDamage;
				cloneBulletScript.RangeDis = cloneBulletScript.RangeDis + ExtraRange;
				cloneBulletScript.bulletforce = BlueStaff.BulletForce;
				
				
				if(bulletSize != 0)
				{
					if(bulletSize == 1)
					{
						clone.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					}
					if(bulletSize == 2)
					{
						clone.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
					if(bulletSize == 3)
					{
						clone.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
					}
					if(bulletSize == 4)
					{
						clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
		 		} 
				
				clone.velocity = transform.TransformDirection (Vector3.forward * BlueStaff.BulletForce);
					
				Instantiate(BlueStaff.Sound, transform.position, Quaternion.identity);
				
				if(BlueStaff.GunFire != null)
				{
					myGunFire = Instantiate(BlueStaff.GunFire, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunFire.transform.parent = Barrel.transform;
				}
					
				if(BlueStaff.GunSmoke != null)
				{
					myGunSmoke = Instantiate(BlueStaff.GunSmoke, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunSmoke.transform.parent = Barrel.transform;
				}
				
				}
				
				
				// Fires three projectiles per shot, each upgraded and scaled the same way: one
				// straight ahead, one tilted up and one tilted down in local space.
				if(myWeapon == Weapon.PickAxe)
				{
				Rigidbody clone;
				Rigidbody clone2;
				Rigidbody clone3;
					
				// Instantiate
				clone = Instantiate(PickAxe.Bullet, transform.position, transform.rotation) as Rigidbody;
				// Set correct bullet damage and bulletforce
				cloneBulletScript = (WeaponDamage)clone.GetComponent(typeof(WeaponDamage));
				cloneBulletScript.EnemyDamage = cloneBulletScript.EnemyDamage + ExtraDamage;
				cloneBulletScript.RangeDis = cloneBulletScript.RangeDis + ExtraRange;
				cloneBulletScript.bulletforce = PickAxe.BulletForce;
				
				
				
				if(bulletSize != 0)
				{
					if(bulletSize == 1)
					{
						clone.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					}
					if(bulletSize == 2)
					{
						clone.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
					if(bulletSize == 3)
					{
						clone.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
					}
					if(bulletSize == 4)
					{
						clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
				}
				
				clone.velocity = transform.TransformDirection (Vector3.forward * PickAxe.BulletForce);
				
				
				// Instantiate second pick axe bullet
				clone2 = Instantiate(PickAxe.Bullet, transform.position, transform.rotation) as Rigidbody;
				// Set correct bullet damage and bulletforce
				cloneBulletScript = (WeaponDamage)clone2.GetComponent(typeof(WeaponDamage));
				cloneBulletScript.EnemyDamage = cloneBulletScript.EnemyDamage + ExtraDamage;
				cloneBulletScript.RangeDis = cloneBulletScript.RangeDis + ExtraRange;
				cloneBulletScript.bulletforce = PickAxe.BulletForce;
				
				
				if(bulletSize != 0)
				{
					if(bulletSize == 1)
					{
						clone2.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					}
					if(bulletSize == 2)
					{
						clone2.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
					if(bulletSize == 3)
					{
						clone2.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
					}
					if(bulletSize == 4)
					{
						clone2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
				}
				
				// (0, 0.1, 1) tilts about 5.7 degrees upward. The vector is not normalised, so the
				// speed is about 1.005 times BulletForce; for example, 20 gives about 20.1.
				clone2.velocity = transform.TransformDirection (new Vector3(0f, 0.1f, 1f) * PickAxe.BulletForce);
			
				// Instantiate third pick axe bullet
				clone3 = Instantiate(PickAxe.Bullet, transform.position, transform.rotation) as Rigidbody;
				// Set correct bullet damage and bulletforce
				cloneBulletScript = (WeaponDamage)clone3.GetComponent(typeof(WeaponDamage));
				cloneBulletScript.EnemyDamage = cloneBulletScript.EnemyDamage + ExtraDamage;
				cloneBulletScript.RangeDis = cloneBulletScript.RangeDis + ExtraRange;
				cloneBulletScript.bulletforce = PickAxe.BulletForce;
				
				if(bulletSize != 0)
				{
					if(bulletSize == 1)
					{
						clone3.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					}
					if(bulletSize == 2)
					{
						clone3.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
					if(bulletSize == 3)
					{
						clone3.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
					}
					if(bulletSize == 4)
					{
						clone3.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
				}
				
				// The downward mirror of the second projectile, at the same speed.
				clone3.velocity = transform.TransformDirection (new Vector3(0f, -0.1f, 1f) * PickAxe.BulletForce);
				
				Instantiate(PickAxe.Sound, transform.position, Quaternion.identity);
				
				if(PickAxe.GunFire != null)
				{
					myGunFire = Instantiate(PickAxe.GunFire, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunFire.transform.parent = Barrel.transform;
				}
					
				if(PickAxe.GunSmoke != null)
				{
					myGunSmoke = Instantiate(PickAxe.GunSmoke, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunSmoke.transform.parent = Barrel.transform;
				}
				
				}
				
				
				
				if(myWeapon == Weapon.Sniper)
				{
				Rigidbody clone;
				clone = Instantiate(Sniper.Bullet, transform.position, transform.rotation) as Rigidbody;
					
				cloneBulletScript = (WeaponDamage)clone.GetComponent(typeof(WeaponDamage));
				cloneBulletScript.EnemyDamage = cloneBulletScript.EnemyDamage + ExtraDamage;
				cloneBulletScript.RangeDis = cloneBulletScript.RangeDis + ExtraRange;
				cloneBulletScript.bulletforce = Sniper.BulletForce;
				
				if(bulletSize != 0)
				{
					if(bulletSize == 1)
					{
						clone.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					}
					if(bulletSize == 2)
					{
						clone.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
					if(bulletSize == 3)
					{
						clone.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
					}
					if(bulletSize == 4)
					{
						clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
				}
				
				clone.velocity = transform.TransformDirection (Vector3.forward * Sniper.BulletForce);
				
				Instantiate(Sniper.Sound, transform.position, Quaternion.identity);
				
				if(Sniper.GunFire != null)
				{
					myGunFire = Instantiate(Sniper.GunFire, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunFire.transform.parent = Barrel.transform;
				}
					
				if(Sniper.GunSmoke != null)
				{
					myGunSmoke = Instantiate(Sniper.GunSmoke, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunSmoke.transform.parent = Barrel.transform;
				}
				
				}
				
				if(myWeapon == Weapon.Canon)
				{
				Rigidbody clone;
				clone = Instantiate(Canon.Bullet, transform.position, transform.rotation) as Rigidbody;
				 
				cloneBulletScript = (WeaponDamage)clone.GetComponent(typeof(WeaponDamage));
				cloneBulletScript.EnemyDamage = cloneBulletScript.EnemyDamage + ExtraDamage;
				cloneBulletScript.RangeDis = cloneBulletScript.RangeDis + ExtraRange;
				cloneBulletScript.bulletforce = Canon.BulletForce;
				
				
				
				if(bulletSize != 0)
				{
					if(bulletSize == 1)
					{
						clone.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					}
					if(bulletSize == 2)
					{
						clone.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
					if(bulletSize == 3)
					{
						clone.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
					}
					if(bulletSize == 4)
					{
						clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
				}
				
				clone.velocity = transform.TransformDirection (Vector3.forward * Canon.BulletForce);
				 
				Instantiate(Canon.Sound, transform.position, Quaternion.identity);
				
				if(Canon.GunFire != null)
				{
					myGunFire = Instantiate(Canon.GunFire, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunFire.transform.parent = Barrel.transform;
				}
					
				if(Canon.GunSmoke != null)
				{
					myGunSmoke = Instantiate(Canon.GunSmoke, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunSmoke.transform.parent = Barrel.transform;
				}
				
				}
				
				if(myWeapon == Weapon.MCGun)
				{
				Rigidbody clone;
				clone = Instantiate(MCGun.Bullet, transform.position, transform.rotation) as Rigidbody;
				
				cloneBulletScript = (WeaponDamage)clone.GetComponent(typeof(WeaponDamage));
				cloneBulletScript.EnemyDamage = cloneBulletScript.EnemyDamage + ExtraDamage;
				cloneBulletScript.RangeDis = cloneBulletScript.RangeDis + ExtraRange;
				cloneBulletScript.bulletforce = MCGun.BulletForce;
				
				if(bulletSize != 0)
				{
					// The machine gun uses larger size steps: 1.2, 1.5, 1.7 and 2.0.
					if(bulletSize == 1)
					{
						clone.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					}
					if(bulletSize == 2)
					{
						clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
					if(bulletSize == 3)
					{
						clone.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
					}
					if(bulletSize == 4)
					{
						clone.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
					}
				}
				
				clone.velocity = transform.TransformDirection (Vector3.forward * MCGun.BulletForce);
				 
				Instantiate(MCGun.Sound, transform.position, Quaternion.identity);
				
				if(MCGun.GunFire != null)
				{
					myGunFire = Instantiate(MCGun.GunFire, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunFire.transform.parent = Barrel.transform;
				}
					
				if(MCGun.GunSmoke != null)
				{
					myGunSmoke = Instantiate(MCGun.GunSmoke, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunSmoke.transform.parent = Barrel.transform;
				}
				
				
				}
				
				if(myWeapon == Weapon.BubbleGun)
				{
				Rigidbody clone;
				clone = Instantiate(BubbleGun.Bullet, transform.position, transform.rotation) as Rigidbody;
				 
				cloneBulletScript = (WeaponDamage)clone.GetComponent(typeof(WeaponDamage));
				cloneBulletScript.EnemyDamage = cloneBulletScript.EnemyDamage + ExtraDamage;
				cloneBulletScript.RangeDis = cloneBulletScript.RangeDis + ExtraRange;
				cloneBulletScript.bulletforce = BubbleGun.BulletForce;
				
				if(bulletSize != 0)
				{
					// The bubble gun uses smaller size steps: 1.2, 1.25, 1.3 and 1.4.
					if(bulletSize == 1)
					{
						clone.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					}
					if(bulletSize == 2)
					{
						clone.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
					}
					if(bulletSize == 3)
					{
						clone.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
					if(bulletSize == 4)
					{
						clone.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
					}
				}
				
				clone.velocity = transform.TransformDirection (Vector3.forward * BubbleGun.BulletForce);
				 
				Instantiate(BubbleGun.Sound, transform.position, Quaternion.identity);
				}
				
				if(myWeapon == Weapon.IceStaff)
				{
				Rigidbody clone;
				clone = Instantiate(IceStaff.Bullet, transform.position, transform.rotation) as Rigidbody;
					
				cloneBulletScript = (WeaponDamage)clone.GetComponent(typeof(WeaponDamage));
				cloneBulletScript.EnemyDamage = cloneBulletScript.EnemyDamage + ExtraDamage;
				cloneBulletScript.RangeDis = cloneBulletScript.RangeDis + ExtraRange;
				cloneBulletScript.bulletforce = IceStaff.BulletForce;
				
				if(bulletSize != 0)
				{
					if(bulletSize == 1)
					{
						clone.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					}
					if(bulletSize == 2)
					{
						clone.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
					if(bulletSize == 3)
					{
						clone.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
					}
					if(bulletSize == 4)
					{
						clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
				}
				
				clone.velocity = transform.TransformDirection (Vector3.forward * IceStaff.BulletForce);
					
				Instantiate(IceStaff.Sound, transform.position, Quaternion.identity);
				
				if(IceStaff.GunFire != null)
				{
					myGunFire = Instantiate(IceStaff.GunFire, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunFire.transform.parent = Barrel.transform;
				}
					
				if(IceStaff.GunSmoke != null)
				{
					myGunSmoke = Instantiate(IceStaff.GunSmoke, Barrel.transform.position, Barrel.transform.rotation) as GameObject;
					myGunSmoke.transform.parent = Barrel.transform;
				}
				
				}
				
				// Its settings class has no muzzle effect fields, so this branch ends after the
				// sound.
				if(myWeapon == Weapon.CrossBow)
				{
				Rigidbody clone;
				clone = Instantiate(CrossBow.Bullet, transform.position, transform.rotation) as Rigidbody;
					
				cloneBulletScript = (WeaponDamage)clone.GetComponent(typeof(WeaponDamage));
				cloneBulletScript.EnemyDamage = cloneBulletScript.EnemyDamage + ExtraDamage;
				cloneBulletScript.RangeDis = cloneBulletScript.RangeDis + ExtraRange;
				cloneBulletScript.bulletforce = CrossBow.BulletForce;
				
				if(bulletSize != 0)
				{
					if(bulletSize == 1)
					{
						clone.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					}
					if(bulletSize == 2)
					{
						clone.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
					if(bulletSize == 3)
					{
						clone.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
					}
					if(bulletSize == 4)
					{
						clone.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
				}
				
				clone.velocity = transform.TransformDirection (Vector3.forward * CrossBow.BulletForce);
					
				Instantiate(CrossBow.Sound, transform.position, Quaternion.identity);
				
				}
				
			}

		
		
		// GetButtonDown is true only on the frame of the press, so each press throws at most one
		// bomb, and canPlaceBomb keeps throws at least 0.8 seconds apart. At least one bomb is
		// needed.
		if (Input.GetButtonDown ("Fire2") && Bombs >= 1 && canPlaceBomb)
		{
			canPlaceBomb = false;
			StartCoroutine (coolDownBomb());
			Bombs--;
			Rigidbody bombClone;
				// Spawned at Bomber but launched along this object's facing at BombForce.
				bombClone = Instantiate(Bomb, Bomber.transform.position, transform.rotation) as Rigidbody;
				bombClone.velocity = transform.TransformDirection (Vector3.forward * BombForce);
				GUIc.SetBombs(Bombs);
			}
			
			
			// GotSymbol is cleared even when SymbolToSpawn is null, so a press with no prefab
			// still uses up the symbol.
			if (Input.GetButtonDown ("Symbol") && GotSymbol)
			{
				GotSymbol = false;
				if(SymbolToSpawn != null)
				{
					
					Instantiate(SymbolToSpawn, transform.position, Quaternion.identity);
					
					// Resets the stored charge to 0 and reports the used symbol to the GUI with a
					// value of 0.
					PlayerPrefs.SetInt("SymbolEnemyCharge", 0);
					GUIc.UseSymbol(mySymbol, 0);
				}
				
			
		}
	}
    }
	
	/// <summary>
	/// No lower bound is checked here. At 0 bombs the count becomes -1, and the Bombs &gt;= 1 test
	/// in Update then blocks throwing until UpdateBombs raises the count again.
	/// </summary>
	public void PayWithBombs()
	{
		Bombs--;
		GUIc.SetBombs(Bombs);
	}
	
	/// <summary>
	/// Names must match one of the seven strings exactly, including case. Any other name still sets
	/// GotSymbol and mySymbol but leaves SymbolToSpawn as it was, which may be null or an earlier
	/// symbol's prefab.
	/// </summary>
	public void SetupSymbol(string Symbol)
	{
		GotSymbol = true;
		mySymbol = Symbol;
			
		if(Symbol == "Pentagram")
		{
			SymbolToSpawn = Pentagram;
		}
		else if(Symbol == "Satanic")
		{
			SymbolToSpawn = Satanic;
		}
		else if(Symbol == "Ghost")
		{
			SymbolToSpawn = Ghost;
		}
		else if(Symbol == "Eye")
		{
			SymbolToSpawn = Eye;
		}
		else if(Symbol == "SHeart")
		{
			SymbolToSpawn = SHeart;
		}
		else if(Symbol == "Skull")
		{
			SymbolToSpawn = Skull;
		}
		else if(Symbol == "STime")
		{
			SymbolToSpawn = STime;
		}
		
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so a pause lengthens the cooldown. The duration is
	/// coolDownFloat as read when the coroutine starts.
	/// </summary>
	IEnumerator coolDown ()
	{
		yield return new WaitForSeconds (coolDownFloat);
		canFire = true;
	}
	
	
	/// <summary>
	/// The same scaled-time wait, using the fixed bomb gap.
	/// </summary>
	IEnumerator coolDownBomb ()
	{
		yield return new WaitForSeconds (coolDownBombFloat);
		canPlaceBomb = true;
	}
	
	
	/// <summary>
	/// point may be negative, and no bound is applied. For example, 2 bombs with point 3 gives 5.
	/// </summary>
	public void UpdateBombs(int point)
	{
		Bombs = Bombs + point;
		GUIc.SetBombs(Bombs);
	}
	
	/// <summary>
	/// Only an Upgrade of 1 counts, and the size stops at 4. For example, 3 becomes 4; later calls
	/// at 4 change nothing and do not update the GUI.
	/// </summary>
	public void setBulletSize(int Upgrade)
	{
		
		if(Upgrade == 1 && bulletSize < 4)
		{
		
		 bulletSize = bulletSize + 1;
		 GUIc.SetBulletSize(bulletSize);
		}
		
	}
	
	/// <summary>
	/// Adds 5 per call with no cap; only projectiles spawned afterwards get the extra damage.
	/// </summary>
	public void setDamageUp()
	{
		
		ExtraDamage = ExtraDamage + 5; 
		GUIc.SetBulletDmg(ExtraDamage);
	}
	
	/// <summary>
	/// Adds 10 per call with no cap; it applies to later projectiles only.
	/// </summary>
	public void setRangeUp()
	{
		
		ExtraRange = ExtraRange + 10;
		GUIc.SetBulletRange(ExtraRange);
	}
	
	/// <summary>
	/// Raises the level by one with no upper bound, then reapplies the bullet and sprite choice
	/// using the same mapping as GetTheRightBullet. Laser is hidden first, so only a Sniper at
	/// level 2 or 3 shows it afterwards. At level 4 or above no branch matches: Bullet keeps the
	/// level-3 prefab and the sprites keep their current animation.
	/// </summary>
	public void setLevelUp()
	{
		
		WeaponLevel = WeaponLevel +1;
		GUIc.SetWeaponLevel(WeaponLevel);
		
		Laser.gameObject.active = false;
		
		if(myWeapon == Weapon.BlueStaff)
		{
			if(WeaponLevel == 2)
			{
				BlueStaff.Bullet = BlueStaff.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				BlueStaff.Bullet = BlueStaff.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				BlueStaff.Bullet = BlueStaff.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.BubbleGun)
		{
			
			if(WeaponLevel == 2)
			{
				BubbleGun.Bullet = BubbleGun.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				BubbleGun.Bullet = BubbleGun.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				BubbleGun.Bullet = BubbleGun.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.Canon)
		{
			
			if(WeaponLevel == 2)
			{
				Canon.Bullet = Canon.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				Canon.Bullet = Canon.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				Canon.Bullet = Canon.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.CrossBow)
		{
			
			if(WeaponLevel == 2)
			{
				CrossBow.Bullet = CrossBow.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				CrossBow.Bullet = CrossBow.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				CrossBow.Bullet = CrossBow.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.IceStaff)
		{
			
			if(WeaponLevel == 2)
			{
				IceStaff.Bullet = IceStaff.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				IceStaff.Bullet = IceStaff.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				IceStaff.Bullet = IceStaff.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.MCGun)
		{
			if(WeaponLevel == 2)
			{
				MCGun.Bullet = MCGun.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				MCGun.Bullet = MCGun.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				MCGun.Bullet = MCGun.Bullet01;
			}
		}

		if(myWeapon == Weapon.PickAxe)
		{
			if(WeaponLevel == 2)
			{
				PickAxe.Bullet = PickAxe.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				PickAxe.Bullet = PickAxe.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				PickAxe.Bullet = PickAxe.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.RedStaff)
		{
			if(WeaponLevel == 2)
			{
				RedStaff.Bullet = RedStaff.Bullet02;
			}
			
			if(WeaponLevel == 3)
			{
				RedStaff.Bullet = RedStaff.Bullet03;
			}
			
			if(WeaponLevel <= 1)
			{
				RedStaff.Bullet = RedStaff.Bullet01;
			}
		}
		
		if(myWeapon == Weapon.Sniper)
		{
			if(WeaponLevel == 2)
			{
				Sniper.Bullet = Sniper.Bullet02;
				Laser.gameObject.active = true;
			}
			
			if(WeaponLevel == 3)
			{
				Sniper.Bullet = Sniper.Bullet03;
				Laser.gameObject.active = true;
			}
			
			if(WeaponLevel <= 1)
			{
				Sniper.Bullet = Sniper.Bullet01;
				Laser.gameObject.active = false;
			}
		}
		
		
		if(WeaponLevel<=1)
		{
			WeaponSprite.PlayAnim(myWeapon.ToString());
			WeaponSprite02.PlayAnim(myWeapon.ToString());
		}
		else if(WeaponLevel == 2)
		{
			WeaponSprite.PlayAnim(myWeapon.ToString()+"02");
			WeaponSprite02.PlayAnim(myWeapon.ToString()+"02");
			GUIc.SetGun(myWeapon.ToString()+"02");
		}
		else if(WeaponLevel == 3)
		{
			WeaponSprite.PlayAnim(myWeapon.ToString()+"03");
			WeaponSprite02.PlayAnim(myWeapon.ToString()+"03");
			GUIc.SetGun(myWeapon.ToString()+"03");
		}
		
	}
	
	/// <summary>
	/// Returns all four upgrade counters to their starting values, reports them to the GUI and
	/// reselects the level-1 prefab. The sprites are not replayed, so a level-2 or level-3
	/// animation stays until ChangeWeapon runs or the next shot plays the level-1 animation.
	/// </summary>
	public void resetUpgrades()
	{
		bulletSize = 0;
		ExtraDamage = 0;
		ExtraRange = 0;
		WeaponLevel = 1;
		
		// myBullet came from a Bullet prefab in ChangeWeapon, so this sets that object's own
		// scale, not a spawned projectile's.
		myBullet.transform.localScale = new Vector3(1f, 1f, 1f);
		
		GUIc.SetBulletSize(bulletSize);
		GUIc.SetBulletDmg(ExtraDamage);
		GUIc.SetBulletRange(ExtraRange);
		GUIc.SetWeaponLevel(WeaponLevel);
		GetTheRightBullet();
		
		Laser.gameObject.active = false;
	}
	

    /// <summary>
    /// Selects the weapon whose enum name matches _weapon exactly. The first six blocks also run
    /// when myWeapon already holds that weapon, but later blocks set myWeapon by string, so a known
    /// name always wins. For example, with myWeapon at Canon and _weapon "MCGun", the Canon block
    /// runs and then the MCGun block replaces it. An unknown name reapplies a current non-staff
    /// weapon and changes nothing for a staff.
    /// </summary>
    public void ChangeWeapon (string _weapon)
    {
	
        currentWeapon = _weapon;
		if(_weapon == "PickAxe" || myWeapon == Weapon.PickAxe)
        {
		myWeapon = Weapon.PickAxe;
		particleEmitter.emit = false;
		coolDownFloat = PickAxe.CoolDown;
		// Read before GetTheRightBullet runs at the end, so myBullet refers to whatever prefab the
		// Bullet slot held at this moment.
		myBullet = (WeaponDamage)PickAxe.Bullet.GetComponent(typeof(WeaponDamage));
        }
		if(_weapon == "Sniper" || myWeapon == Weapon.Sniper)
        {
		myWeapon = Weapon.Sniper;
		particleEmitter.emit = false;
		coolDownFloat = Sniper.CoolDown;
		myBullet = (WeaponDamage)Sniper.Bullet.GetComponent(typeof(WeaponDamage));
        }
		if(_weapon == "Canon" || myWeapon == Weapon.Canon)
        {
		myWeapon = Weapon.Canon;
		particleEmitter.emit = false;
		coolDownFloat = Canon.CoolDown;
		myBullet = (WeaponDamage)Canon.Bullet.GetComponent(typeof(WeaponDamage));
        }
		if(_weapon == "MCGun" || myWeapon == Weapon.MCGun)
        {
		myWeapon = Weapon.MCGun;
		particleEmitter.emit = false;
		coolDownFloat = MCGun.CoolDown;
		myBullet = (WeaponDamage)MCGun.Bullet.GetComponent(typeof(WeaponDamage));
        }
		if(_weapon == "BubbleGun" || myWeapon == Weapon.BubbleGun)
        {
		myWeapon = Weapon.BubbleGun;
		particleEmitter.emit = false;
		coolDownFloat = BubbleGun.CoolDown;
		myBullet = (WeaponDamage)BubbleGun.Bullet.GetComponent(typeof(WeaponDamage));
        }
		if(_weapon == "CrossBow" || myWeapon == Weapon.CrossBow)
        {
		myWeapon = Weapon.CrossBow;
		particleEmitter.emit = false;
		coolDownFloat = CrossBow.CoolDown;
		myBullet = (WeaponDamage)CrossBow.Bullet.GetComponent(typeof(WeaponDamage));
        }
			
		if(_weapon == "RedStaff")
        {
		myWeapon = Weapon.RedStaff;
		particleEmitter.emit = true;
		coolDownFloat = RedStaff.CoolDown;
			
			// Writes indexes 0 to 4, so colorAnimation must have at least five entries. The edited
			// array is assigned back so that the animator receives the new colours.
			Color[] newKeys = particleAnimator.colorAnimation;
			newKeys[0] = Color.red;
			newKeys[1] = Color.red;
			newKeys[2] = Color.red;
			newKeys[3] = Color.red;
			newKeys[4] = Color.red;
			
			particleAnimator.colorAnimation = newKeys;
			myBullet = (WeaponDamage)RedStaff.Bullet.GetComponent(typeof(WeaponDamage));
        }
		if(_weapon == "BlueStaff")
        {
		myWeapon = Weapon.BlueStaff;
		particleEmitter.emit = true;
		coolDownFloat = BlueStaff.CoolDown;
			
			Color[] newKeys = particleAnimator.colorAnimation;
			newKeys[0] = Color.blue;
			newKeys[1] = Color.blue;
			newKeys[2] = Color.blue;
			newKeys[3] = Color.blue;
			newKeys[4] = Color.blue;
			
			particleAnimator.colorAnimation = newKeys;
			myBullet = (WeaponDamage)BlueStaff.Bullet.GetComponent(typeof(WeaponDamage));
        }
		if(_weapon == "IceStaff")
        {
		myWeapon = Weapon.IceStaff;
		particleEmitter.emit = true;
		coolDownFloat = IceStaff.CoolDown;
			
			Color[] newKeys = particleAnimator.colorAnimation;
			newKeys[0] = Color.white;
			newKeys[1] = Color.white;
			newKeys[2] = Color.white;
			newKeys[3] = Color.white;
			newKeys[4] = Color.white;
			
			particleAnimator.colorAnimation = newKeys;
			myBullet = (WeaponDamage)IceStaff.Bullet.GetComponent(typeof(WeaponDamage));
        }

		
		// Logs only when a size upgrade is active.
		if(bulletSize > 0)
		{
		 	Debug.Log("bullet this level " + bulletSize);
		}
		
		// The GUI gets the bare name here; Start and setLevelUp add the 02 or 03 suffix
		// afterwards.
		GUIc.SetGun(myWeapon.ToString());
		
		// Picks the prefab for the current level; for a Sniper at level 2 or 3 this also shows
		// Laser.
		GetTheRightBullet();
			
			WeaponSprite.PlayAnim(myWeapon.ToString());
			WeaponSprite02.PlayAnim(myWeapon.ToString());
		
    }
	
	/// <summary>
	/// Only the two sprite renderers are disabled. The object still aims, fires and throws bombs,
	/// and the Aim renderers keep their state.
	/// </summary>
	public void DisapearGun()
	{
		WeaponSprite.renderer.enabled = false;
		WeaponSprite02.renderer.enabled = false;
	}
	
}
