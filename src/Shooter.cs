using UnityEngine;
using System.Collections;

/// <summary>
/// The stationary boss's gun: once told to start it fires a bullet every FireRate seconds. It
/// turns to the player, or, while fixedPosition is set, keeps the direction the boss gave it with
/// CheckDirectionRight or CheckDirectionLeft. Unlike ShootBoss it has no health of its own.
/// </summary>
public class Shooter : MonoBehaviour
{
	public bool fixedPosition;//fire straight ahead instead of at the player
	public Transform Barrel;//to spawn bullets at
	public Rigidbody Bullet;//to hold a bullet
	public float BulletForce = 30;
	public float WaitToShot = 0.3f;//from the shoot anim to the bullet
	public float FireRate = 1.5f;//between shots
	public PackedSprite thisSprite;//anim
	public AudioSource myAudioSource;
	public bool CanFire;//true once the boss has started the gun

	GameObject myPlayerOb;
	Rigidbody myBullet;

	/// <summary>
	/// Called by the boss when its start pause ends; starting again does nothing.
	/// </summary>
	public void StartShoting()
	{
		if (CanFire)
		{
			return;
		}
		CanFire = true;
		myPlayerOb = GameObject.FindGameObjectWithTag("Player");
		StartCoroutine(Shoot());
	}

	void Update()
	{
		// Only a started gun that is not pinned follows the player.
		if (CanFire && !fixedPosition && myPlayerOb != null)
		{
			transform.LookAt(myPlayerOb.transform, Vector3.up);
		}
	}

	IEnumerator Shoot()
	{
		while (CanFire)
		{
			if (thisSprite != null)
			{
				thisSprite.PlayAnim("Shoot");
			}
			if (myAudioSource != null)
			{
				myAudioSource.Play();
			}
			yield return new WaitForSeconds(WaitToShot);
			Vector3 spawn = Barrel != null ? Barrel.position : transform.position;
			myBullet = (Rigidbody)Instantiate(Bullet, spawn, transform.rotation);
			myBullet.velocity = transform.TransformDirection(Vector3.forward * BulletForce);
			if (thisSprite != null)
			{
				thisSprite.PlayAnim("Wait");
			}
			yield return new WaitForSeconds(FireRate);
		}
	}

	/// <summary>
	/// Points the gun along +x (a yaw of 90, as the weapon's first controller frame does).
	/// </summary>
	public void CheckDirectionRight()
	{
		transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		if (thisSprite != null)
		{
			thisSprite.PlayAnim("right");
		}
	}

	/// <summary>
	/// Points the gun along -x.
	/// </summary>
	public void CheckDirectionLeft()
	{
		transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
		if (thisSprite != null)
		{
			thisSprite.PlayAnim("left");
		}
	}
}
