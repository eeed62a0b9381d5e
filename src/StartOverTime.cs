/*
 * Switches the scene into an overtime phase. Start caches the music changer, GUI controller,
 * optional shop door and this object's particle emitter, with emission off, so GoOverTime must run
 * after Start. GoOverTime then starts overtime music, calls GetOut on the GUI, turns on the
 * emitter, closes the shop, overtime-triggers every SimpleEnemy, destroys every CasinoMachine,
 * spawns four Ghosts and starts the repeating Wait coroutine.
 */
using UnityEngine;
using System.Collections;

public class StartOverTime : MonoBehaviour {
	
	public MusicChangerLevel 	myMusic;
	public Transform SpawnPoint01;
	public Transform SpawnPoint02;
	public Transform SpawnPoint03;
	public Transform SpawnPoint04;
	SimpleEnemy[] 	EnemyList;
	GuiController	myGuiController;
	ShopDoor		myShopDoor;
	public GameObject Ghost;
	ParticleEmitter myEmitter;
	int myCounter;
	CasinoMachine[] CasinoMachines;
	
	
	
	// Use this for initialization
	void Start () {
		myMusic = (MusicChangerLevel)FindObjectOfType(typeof(MusicChangerLevel));
		myGuiController = (GuiController)FindObjectOfType(typeof(GuiController));
		myShopDoor= (ShopDoor)FindObjectOfType(typeof(ShopDoor));
		myEmitter = (ParticleEmitter)gameObject.GetComponent(typeof(ParticleEmitter));
		myEmitter.emit = false;
		// Wait counts cycles here from 1: after 20 s it becomes 2, after 40 s 3, both
		// re-triggering enemies; at 4 it stops. It is never reset, so a second GoOverTime gets
		// fewer repeats.
		myCounter = 1;
	
	}
	
	public void GoOverTime(){
		CasinoMachines = (CasinoMachine[]) FindObjectsOfType(typeof(CasinoMachine));
		myMusic.StartOverTimeMusic();
		
		EnemyList = (SimpleEnemy[]) FindObjectsOfType(typeof(SimpleEnemy));
		myGuiController.GetOut();
		myEmitter.emit = true;
		if(myShopDoor != null) myShopDoor.CloseShop();
		
		if(EnemyList != null){
			foreach(SimpleEnemy Enemy in EnemyList){
			
			
				if(Enemy != null){
					Enemy.StartOverTimeEnemy();
				}
			}
		}
		
		if(CasinoMachines != null){
			foreach(CasinoMachine machine in CasinoMachines){
			
			
				if(CasinoMachines != null){
					machine.DestroyMachine();
				}
			}
		}
		
		Instantiate(Ghost , SpawnPoint01.position, Quaternion.identity);
		Instantiate(Ghost , SpawnPoint02.position, Quaternion.identity);
		Instantiate(Ghost , SpawnPoint03.position, Quaternion.identity);
		Instantiate(Ghost , SpawnPoint04.position, Quaternion.identity);
			
		StartCoroutine(Wait());
	}
	
	IEnumerator Wait(){
		yield return new WaitForSeconds (20);
		
		// Enemies are searched again so ones spawned since the last pass also get
		// StartOverTimeEnemy.
		EnemyList = (SimpleEnemy[]) FindObjectsOfType(typeof(SimpleEnemy));
		myCounter++;
		
		
		if(myCounter <= 3){
			if(EnemyList != null){
				foreach(SimpleEnemy Enemy in EnemyList){
				
				
					if(Enemy != null){
						Enemy.StartOverTimeEnemy();
					}
				}
			}
			StartCoroutine(Wait());
		}
	}
	
}
