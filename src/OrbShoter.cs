using UnityEngine;
using System.Collections;

/// <summary>
/// The protector orb: hovers beside the player and fires its own bullets with the player's fire
/// button, aimed like the player's weapon, at the mouse or with the right stick.
/// </summary>
public class OrbShoter : MonoBehaviour
{
	/// <summary>
	/// Read from the "Controller" preference at start; SetController switches it at run time.
	/// </summary>
	public bool UseXboxController = false;

	public Rigidbody Bullet;
	public float BulletForce = 40;
	public float CoolDown = 0.5f;
	public GameObject Sound;

	// Where the orb hovers relative to the player, and how quickly it catches up.
	public Vector3 Offset = new Vector3(-3, 5, 0);
	public float FollowSpeed = 5;

	Transform thisTransform;
	Transform myPlayer;
	bool canFire = true;
	float joyX;
	float joyY;
	Vector3 mousePos;

	void Start()
	{
		thisTransform = transform;
		// Same rule as WeaponSelected: 1 is the gamepad, anything else the mouse.
		if (PlayerPrefs.GetInt("Controller") == 1)
		{
			UseXboxController = true;
		}
		else
		{
			UseXboxController = false;
		}
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null)
		{
			myPlayer = player.transform;
		}
	}

	void Update()
	{
		// Paused: no following, aiming or firing.
		if (Time.timeScale == 0)
		{
			return;
		}

		if (myPlayer != null)
		{
			Vector3 goal = myPlayer.position + Offset;
			thisTransform.position = Vector3.Lerp(thisTransform.position, new Vector3(goal.x, goal.y, 0), FollowSpeed * Time.deltaTime);
		}

		if (!UseXboxController)
		{
			// The cursor turned into a world point 10 units in front of the camera, as the weapon
			// does.
			if (Camera.main != null)
			{
				mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
				thisTransform.LookAt(mousePos);
			}
		}
		else
		{
			joyX = Input.GetAxisRaw("HorizontalR");
			joyY = Input.GetAxisRaw("VerticalR");
			// A centred stick keeps the last aim.
			if (joyX != 0 || joyY != 0)
			{
				thisTransform.LookAt(new Vector3(joyX + thisTransform.position.x, joyY + thisTransform.position.y, 0));
			}
		}

		float trigger = Input.GetAxisRaw("TriggerRight");
		if ((Input.GetButton("Fire1") || trigger == 1) && canFire)
		{
			Fire();
		}
	}

	void Fire()
	{
		if (Bullet == null)
		{
			return;
		}
		canFire = false;
		StartCoroutine(coolDown());
		Rigidbody clone = Instantiate(Bullet, thisTransform.position, thisTransform.rotation) as Rigidbody;
		clone.velocity = thisTransform.TransformDirection(Vector3.forward * BulletForce);
		if (Sound != null)
		{
			Instantiate(Sound, thisTransform.position, Quaternion.identity);
		}
	}

	IEnumerator coolDown()
	{
		yield return new WaitForSeconds(CoolDown);
		canFire = true;
	}
}
