/*
 * Spawns eight copies of the TheExtraBullet rigidbody as soon as this object starts, all at this
 * object's position and rotation. Each copy is sent along its own fixed local direction scaled by
 * bulletforce. All eight directions lie in the local Y–Z plane, so nothing is fired along local X.
 */
using UnityEngine;

public class DebriExplosion : MonoBehaviour
{
	public Rigidbody TheExtraBullet;
	public float bulletforce;
	// Use this for initialization
	void Start(){
		// TransformDirection turns each local direction into world space using this object's
		// rotation, so the whole spread turns with the spawner. Diagonal vectors such as (0, 0.5,
		// 0.5) have length about 0.707, so with bulletforce 10 they move at about 7.07 while the
		// axis-aligned shots move at 10.
		Rigidbody spawnedBullet = Instantiate(TheExtraBullet, transform.position,transform.rotation) as Rigidbody;
		spawnedBullet.velocity = transform.TransformDirection(new Vector3(0, 0.5f, 0.5f) *bulletforce);
		
		Rigidbody spawnedBullet1 = Instantiate(TheExtraBullet, transform.position,transform.rotation) as Rigidbody;
		spawnedBullet1.velocity = transform.TransformDirection(new Vector3(0, 0, 1) *bulletforce);
		
		Rigidbody spawnedBullet2 = Instantiate(TheExtraBullet, transform.position,transform.rotation) as Rigidbody;
		spawnedBullet2.velocity = transform.TransformDirection(new Vector3(0, -0.5f, -0.5f) *bulletforce);
		
		Rigidbody spawnedBullet3 = Instantiate(TheExtraBullet, transform.position,transform.rotation) as Rigidbody;
		spawnedBullet3.velocity = transform.TransformDirection(new Vector3(0, 0, -1) *bulletforce);
		
		Rigidbody spawnedBullet4 = Instantiate(TheExtraBullet, transform.position,transform.rotation) as Rigidbody;
		spawnedBullet4.velocity = transform.TransformDirection(new Vector3(0, -1, 0) *bulletforce);
		
		Rigidbody spawnedBullet5 = Instantiate(TheExtraBullet, transform.position,transform.rotation) as Rigidbody;
		spawnedBullet5.velocity = transform.TransformDirection(new Vector3(0, 1, 0) *bulletforce);
		
		Rigidbody spawnedBullet6 = Instantiate(TheExtraBullet, transform.position,transform.rotation) as Rigidbody;
		spawnedBullet6.velocity = transform.TransformDirection(new Vector3(0, -0.5f, 0.5f) *bulletforce);
		
		Rigidbody spawnedBullet7 = Instantiate(TheExtraBullet, transform.position,transform.rotation) as Rigidbody;
		spawnedBullet7.velocity = transform.TransformDirection(new Vector3(0, 0.5f, -0.5f) *bulletforce);
		
	}
}
