/*
 * Replaces this placeholder with a random trap prefab chosen by the saved level. Start reads
 * "level" from PlayerPrefs and takes its tens digit. Generate then asks RandTrap to pick one
 * prefab from the pool for that band. The chosen prefab is spawned at this transform, and the
 * placeholder destroys itself whether or not anything was chosen.
 */
using UnityEngine;

public class Trap : LevelPrefab {
	
	public Traps01 SpawnTrapD01;
	public Traps02 SpawnTrapD02;
	public Traps03 SpawnTrapD03;
	public Traps04 SpawnTrapD04;
	public Traps05 SpawnTrapD05;
	public Traps06 SpawnTrapD06;
	public Traps07 SpawnTrapD07;
	public Traps08 SpawnTrapD08;
	public Traps09 SpawnTrapD09;
	public Traps10 SpawnTrapD10;
	
	private GameObject ChosenTrap;
	private int randValue;
	private int level;
	private int firstDigt;
	private int thisLevel;

	/// <summary>
	/// Serializable lets each wrapper and its prefab array be filled in the inspector as a separate
	/// group.
	/// </summary>
	[System.Serializable]
	public class Traps01 {
		public GameObject[] Trap01;
	}
	[System.Serializable]
	public class Traps02 {
		public GameObject[] Trap02;
	}
	[System.Serializable]
	public class Traps03 {
		public GameObject[] Trap03;
	}
	[System.Serializable]
	public class Traps04 {
		public GameObject[] Trap04;
	}
	[System.Serializable]
	public class Traps05 {
		public GameObject[] Trap05;
	}
	[System.Serializable]
	public class Traps06 {
		public GameObject[] Trap06;
	}
	[System.Serializable]
	public class Traps07 {
		public GameObject[] Trap07;
	}
	[System.Serializable]
	public class Traps08 {
		public GameObject[] Trap08;
	}
	[System.Serializable]
	public class Traps09 {
		public GameObject[] Trap09;
	}
	[System.Serializable]
	public class Traps10 {
		public GameObject[] Trap10;
	}
	
	private void Start() {
		level = PlayerPrefs.GetInt("level");
		thisLevel = PlayerPrefs.GetInt("level");
		// Integer division gives the tens digit: level 37 gives 3, level 40 gives 4, level 100
		// gives 10.
		firstDigt = level / 10;
		Generate();
	}
	
	/// <summary>
	/// Bands map to the pool one step ahead: levels 0–9 use pool 01, 10–19 use pool 02, and so on.
	/// For 40, 50, 60 and 70 exactly, the previous band's pool is used. An empty pool leaves
	/// ChosenTrap unset, and a level above 100 matches no branch, so nothing is spawned.
	/// </summary>
	private void RandTrap()
    {
		if (firstDigt == 0){
			// The length check keeps an empty pool from being indexed, which would throw.
			if ( SpawnTrapD01.Trap01.Length != 0 ){
				// Random.Range with int arguments excludes the maximum, so a pool of 3 yields
				// index 0, 1 or 2.
				int RandomPool1 = Random.Range(0, SpawnTrapD01.Trap01.Length);
				ChosenTrap = SpawnTrapD01.Trap01[RandomPool1];
        	}
		}else if (firstDigt == 1){
			if ( SpawnTrapD02.Trap02.Length != 0 ){
				int RandomPool2 = Random.Range(0,SpawnTrapD02.Trap02.Length);
				ChosenTrap = SpawnTrapD02.Trap02[RandomPool2];
        	}
		}else if (firstDigt == 2){
			if ( SpawnTrapD03.Trap03.Length != 0 ){
				int RandomPool3 = Random.Range(0,SpawnTrapD03.Trap03.Length);
				ChosenTrap = SpawnTrapD03.Trap03[RandomPool3];
        	}
		}else if (firstDigt == 3){
			if ( SpawnTrapD04.Trap04.Length != 0 ){
				int RandomPool4 = Random.Range(0,SpawnTrapD04.Trap04.Length);
				ChosenTrap = SpawnTrapD04.Trap04[RandomPool4];
        	}
		}else if (firstDigt == 4){
			if (level == 40){
				if ( SpawnTrapD04.Trap04.Length != 0 ){
					int RandomPool4 = Random.Range(0,SpawnTrapD04.Trap04.Length);
					ChosenTrap = SpawnTrapD04.Trap04[RandomPool4];
	        	}
			}else{
				if ( SpawnTrapD05.Trap05.Length != 0 ){
					int RandomPool5 = Random.Range(0,SpawnTrapD05.Trap05.Length);
					ChosenTrap = SpawnTrapD05.Trap05[RandomPool5];
	        	}
			}
		}else if (firstDigt == 5){
			if (level == 50){
				if ( SpawnTrapD05.Trap05.Length != 0 ){
					int RandomPool5 = Random.Range(0,SpawnTrapD05.Trap05.Length);
					ChosenTrap = SpawnTrapD05.Trap05[RandomPool5];
	        	}
			}else{
				if ( SpawnTrapD06.Trap06.Length != 0 ){
					int RandomPool6 = Random.Range(0,SpawnTrapD06.Trap06.Length);
					ChosenTrap = SpawnTrapD06.Trap06[RandomPool6];
	        	}
			}
		}else if (firstDigt == 6){
			if (level == 60){
				if ( SpawnTrapD06.Trap06.Length != 0 ){
					int RandomPool6 = Random.Range(0,SpawnTrapD06.Trap06.Length);
					ChosenTrap = SpawnTrapD06.Trap06[RandomPool6];
	        	}
			}else{
				if ( SpawnTrapD07.Trap07.Length != 0 ){
					int RandomPool7 = Random.Range(0,SpawnTrapD07.Trap07.Length);
					ChosenTrap = SpawnTrapD07.Trap07[RandomPool7];
	        	}
			}
		}else if (firstDigt == 7){
			if (level == 70){
				if ( SpawnTrapD07.Trap07.Length != 0 ){
					int RandomPool7 = Random.Range(0,SpawnTrapD07.Trap07.Length);
					ChosenTrap = SpawnTrapD07.Trap07[RandomPool7];
	        	}
			}else{
				// Levels 71–79 reroll the band with Random.Range(0, 6), which gives 0 to 5. The
				// recursive call then draws from one of pools 01 to 06; bands 4 and 5 pick pools
				// 05 and 06 because the level is not 40 or 50.
				firstDigt = Random.Range(0,6);
				RandTrap();
			}
		}else if (firstDigt == 8){
			if (level == 80){
				// Level 80 rerolls the same way, while 81–89 draw from pool 09.
				firstDigt = Random.Range(0,6);
				RandTrap();
			}else{
				if ( SpawnTrapD09.Trap09.Length != 0 ){
					int RandomPool9 = Random.Range(0,SpawnTrapD09.Trap09.Length);
					ChosenTrap = SpawnTrapD09.Trap09[RandomPool9];
	        	}
			}
		}else if (firstDigt == 9){
			if (level == 90){
				if ( SpawnTrapD09.Trap09.Length != 0 ){
					int RandomPool9 = Random.Range(0,SpawnTrapD09.Trap09.Length);
					ChosenTrap = SpawnTrapD09.Trap09[RandomPool9];
	        	}
			}else{
				if ( SpawnTrapD10.Trap10.Length != 0 ){
					int RandomPool10 = Random.Range(0,SpawnTrapD10.Trap10.Length);
					ChosenTrap = SpawnTrapD10.Trap10[RandomPool10];
	        	}
			}
		}else if (thisLevel == 100){
			if (level == 90){
				int RandomPool9 = Random.Range(0,SpawnTrapD09.Trap09.Length);
				ChosenTrap = SpawnTrapD09.Trap09[RandomPool9];
			}else{
				if ( SpawnTrapD10.Trap10.Length != 0 ){
					int RandomPool10 = Random.Range(0,SpawnTrapD10.Trap10.Length);
					ChosenTrap = SpawnTrapD10.Trap10[RandomPool10];
	        	}
			}
		}
    }
	
	private void Generate()
    {
		RandTrap();
		if (ChosenTrap != null) {
			Instantiate(ChosenTrap, transform.position, transform.rotation);
		}
		// Destroy runs whether or not a trap was spawned, so the placeholder does not remain in
		// the scene.
		Destroy (gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
