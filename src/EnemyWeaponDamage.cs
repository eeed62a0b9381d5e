/*
 * Controls the life of an enemy projectile: it can expire after TimeToDestroy, after travelling
 * RangeDis from its start point, or on contact. Without Bounce, a collision can destroy Earth,
 * DisWall or Rock targets depending on the flags and hits a Player. The shot ends when it meets a
 * WeaponDamage or when DestroyOnImpact is set. With Bounce, player hits leave the shot alive, a
 * WeaponDamage ends it, and other contacts are counted. Each ending spawns Bang when it is
 * assigned.
 */
using UnityEngine;

public class EnemyWeaponDamage : EnemyObject{
	
	public bool Bounce;
	public int NumberOfBounces;
	private int bounceCount;
	
	public bool Rock;
	public bool Earth;
	
	public bool Range;
	public int RangeDis;
	Vector3 startPos;
	
    public bool DestroyOnImpact;
	public GameObject Bang;
	public bool BangSprite;
	
	public bool DestroyAfterTime;
	public float TimeToDestroy;
	/// <summary>
	/// Overrides Start without calling the base version and records the spawn point that Update
	/// measures range from.
	/// </summary>
	protected override void Start() {
		startPos = transform.position;
		if (DestroyAfterTime){
			Destroy(gameObject, TimeToDestroy);
		}
	}
	
	void OnCollisionEnter(Collision other) {
		if (Bounce == false){
			if (other.gameObject.GetComponent(typeof(Earth)) != null && Earth == true){
				Earth Dest = (Earth)other.gameObject.GetComponent(typeof(Earth));
				Dest.Destroy();
			}
			
			// The DisWall check is gated by the Earth flag; there is no separate flag for it.
			if (other.gameObject.GetComponent(typeof(DisWall)) != null && Earth == true){
				DisWall Dest = (DisWall)other.gameObject.GetComponent(typeof(DisWall));
				Dest.Destroy();
			}
			
			if (other.gameObject.GetComponent(typeof(Rock)) != null && Rock == true){
				Rock Dest = (Rock)other.gameObject.GetComponent(typeof(Rock));
				Dest.Destroy();
				// Unlike the Earth and DisWall cases, the Rock's game object is also destroyed
				// after its own Destroy method runs.
				Destroy(other.gameObject);
			}
			if (other.gameObject.GetComponent(typeof(Player)) != null){
				
				Player player = (Player)other.gameObject.GetComponent(typeof(Player));
				
				player.TakeHit();
				
			}
			// A WeaponDamage contact ends this shot whether or not DestroyOnImpact is set.
			if (other.gameObject.GetComponent(typeof(WeaponDamage)) != null){
				
				if (Bang != null){
					if (BangSprite == true){
						// With BangSprite set, the effect is spawned with a zero-component
						// Quaternion instead of this shot's rotation.
						Instantiate(Bang, transform.position, new Quaternion(0,0,0,0));
					}else{
						Instantiate(Bang, transform.position, transform.rotation);
					}
				}
				
				Destroy(gameObject);
				
			}
			else if (DestroyOnImpact == true){
				if (Bang != null){
					if (BangSprite == true){
						Instantiate(Bang, transform.position, new Quaternion(0,0,0,0));
					}else{
						Instantiate(Bang, transform.position, transform.rotation);
					}
				}
				Destroy(gameObject);
			}
		}else if (Bounce == true){
			
			// In bounce mode the shot stays alive after hitting a player, so the same projectile
			// can go on to hit again.
			if (other.gameObject.GetComponent(typeof(Player)) != null){
				Player player = (Player)other.gameObject.GetComponent(typeof(Player));
				player.TakeHit();
			}else if (other.gameObject.GetComponent(typeof(WeaponDamage)) != null){
				
				if (Bang != null){
					if (BangSprite == true){
						Instantiate(Bang, transform.position, new Quaternion(0,0,0,0));
					}else{
						Instantiate(Bang, transform.position, transform.rotation);
					}
				}
				
				Destroy(gameObject);
				
			}else {
				// bounceCount starts at 0 and only counts non-player, non-weapon contacts. With
				// NumberOfBounces = 2, the shot survives three such contacts and dies on the
				// fourth.
				if (bounceCount > NumberOfBounces){
					Destroy(gameObject);
					if (Bang != null){
						// This Bang uses this shot's rotation regardless of BangSprite.
						Instantiate(Bang, transform.position, transform.rotation);
					}
				}else{
					bounceCount ++;
				}
			}
		}
	}
	/// <summary>
	/// Trigger contacts react only to WeaponDamage, and the base OnTriggerEnter is not called.
	/// </summary>
	protected override  void OnTriggerEnter(Collider other) {
		if (other.gameObject.GetComponent(typeof(WeaponDamage)) != null){
			if (Bang != null){
				if (BangSprite == true){
					Instantiate(Bang, transform.position, new Quaternion(0,0,0,0));
				}else{
					Instantiate(Bang, transform.position, transform.rotation);
				}
			}
			Destroy(gameObject);
		}
	}
	
	void Update () {
		
			if (Range == true){
				// The check uses straight-line distance from startPos. With RangeDis 5, the shot
				// ends on the first frame it is 5 or more units from where it started, whatever
				// path it took.
				if (Vector3.Distance(startPos,transform.position) >= RangeDis){
					
					if (Bang != null){
						if (BangSprite == true){
							Instantiate(Bang, transform.position, new Quaternion(0,0,0,0));
						}else{
							Instantiate(Bang, transform.position, transform.rotation);
						}
					}
					Destroy(gameObject);
				}
			}
		
	}
}
