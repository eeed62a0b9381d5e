/*
 * On start, either applies effects to each SimpleEnemy within distance of this object or, when
 * MoreTime is set, sets the player's TimeTillOverTime to 240. The enemy effects are freeze, poison
 * and damage, each chosen by its own flag. It can also spawn ObjectToSpawn at its position.
 */
using UnityEngine;

public class Symbol : MonoBehaviour
{
	SimpleEnemy[] EnemiesInScene;

	public bool Freeze;
	public float FreezeTime;
	public bool Posion;
	public float PosionDmg;
	public int PosionTime;
	public bool Damage;
	public int DmgPoints;
	
	public bool Fear;
	
	public float distance;
	private float distToEnemy;
	
	public bool MoreTime;
	
	
	public bool SpawnObject;
	public GameObject ObjectToSpawn;
	
	public Player myPlayer;
	
	// Use this for initialization
	void Start(){
		// Enemies are gathered once at start, so only those present at that moment can be
		// affected.
		EnemiesInScene = (SimpleEnemy[])FindObjectsOfType(typeof(SimpleEnemy));
		attack();
		if (SpawnObject == true){
			Instantiate(ObjectToSpawn, transform.position, Quaternion.identity);
		}
	}
	void attack(){
		if (MoreTime == false){
			foreach(SimpleEnemy enemy in EnemiesInScene) { 
				if (enemy != null){
					GameObject enemyObject=enemy.gameObject;
					distToEnemy = Vector3.Distance(enemyObject.transform.position, transform.position);
					// The range is inclusive: with distance 5, an enemy exactly 5 units away is
					// affected.
					if(distToEnemy <= distance){
		    			 
						// hit enemy here, do damage
						if (Freeze == true){
							enemy.StartFreezeEye(FreezeTime);
						}
						if (Posion == true){
							enemy.StartPoison(PosionDmg, PosionTime);
						}
						if (Damage == true){
							enemy.TakeTrapHit(DmgPoints);
						}
					}
				}
			}
		}else if (MoreTime == true){
			
			myPlayer = (Player)FindObjectOfType(typeof(Player));
			myPlayer.TimeTillOverTime =240;
		}
	}
}
