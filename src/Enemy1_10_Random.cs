/*
 * Spawns one enemy at its own spot and then removes itself. Start reads the saved level and takes
 * its tens digit; Generate asks RandEnemy to pick a random prefab from the inspector array for
 * that digit, instantiates it with this object's position and rotation, and destroys the spawner.
 * Each of the ten Serializable nested classes holds one GameObject array that is edited in the
 * inspector.
 */
using UnityEngine;

public class Enemy1_10_Random : LevelPrefab
{

    [System.Serializable]
    public class Enemies01
    {
        public GameObject[] Enemy01;
    }

    [System.Serializable]
    public class Enemies02
    {
        public GameObject[] Enemy02;
    }

    [System.Serializable]
    public class Enemies03
    {
        public GameObject[] Enemy03;
    }

    [System.Serializable]
    public class Enemies04
    {
        public GameObject[] Enemy04;
    }

    [System.Serializable]
    public class Enemies05
    {
        public GameObject[] Enemy05;
    }

    [System.Serializable]
    public class Enemies06
    {
        public GameObject[] Enemy06;
    }

    [System.Serializable]
    public class Enemies07
    {
        public GameObject[] Enemy07;
    }

    [System.Serializable]
    public class Enemies08
    {
        public GameObject[] Enemy08;
    }

    [System.Serializable]
    public class Enemies09
    {
        public GameObject[] Enemy09;
    }

    [System.Serializable]
    public class Enemies10
    {
        public GameObject[] Enemy10;
    }
	
    public Enemies01 SpawnEnemyD01;
    public Enemies02 SpawnEnemyD02;
    public Enemies03 SpawnEnemyD03;
    public Enemies04 SpawnEnemyD04;
    public Enemies05 SpawnEnemyD05;
    public Enemies06 SpawnEnemyD06;
    public Enemies07 SpawnEnemyD07;
    public Enemies08 SpawnEnemyD08;
    public Enemies09 SpawnEnemyD09;
    public Enemies10 SpawnEnemyD10;
   
    private GameObject ChosenEnemy;
  

    private int randValue;

    private int level;
    private int firstDigt;

    void Start()
    {
        level = PlayerPrefs.GetInt("level");
        // Integer division: level 37 gives 3, level 5 gives 0, level 100 gives 10.
        firstDigt = level / 10;
        Generate();
    }


    /// <summary>
    /// Except for 7, digit n reads the array of SpawnEnemyD(n+1), so 4 reads SpawnEnemyD05.Enemy05.
    /// An empty array leaves ChosenEnemy unset, as does a digit above 9, which matches no branch.
    /// </summary>
    private void RandEnemy()
	{
        if (firstDigt == 0)
        {
            if (SpawnEnemyD01.Enemy01.Length != 0)
            {
                // Random.Range with ints excludes the upper bound, so the index stays within 0 to
                // Length - 1.
                int randValueD01 = Random.Range(0, SpawnEnemyD01.Enemy01.Length);
                ChosenEnemy = SpawnEnemyD01.Enemy01[randValueD01];
            }
        }

        else if (firstDigt == 1)
        {
            if (SpawnEnemyD02.Enemy02.Length != 0)
            {
                int randValueD02 = Random.Range(0, SpawnEnemyD02.Enemy02.Length);
                ChosenEnemy = SpawnEnemyD02.Enemy02[randValueD02];
            }
        }

        else if (firstDigt == 2)
        {
            if (SpawnEnemyD03.Enemy03.Length != 0)
            {
                int randValueD03 = Random.Range(0, SpawnEnemyD03.Enemy03.Length);
                ChosenEnemy = SpawnEnemyD03.Enemy03[randValueD03];
            }
        }

        else if (firstDigt == 3)
        {
            if (SpawnEnemyD04.Enemy04.Length != 0)
            {
                int randValueD04 = Random.Range(0, SpawnEnemyD04.Enemy04.Length);
                ChosenEnemy = SpawnEnemyD04.Enemy04[randValueD04];
            }
        }

        else if (firstDigt == 4)
        {
             if (SpawnEnemyD05.Enemy05.Length != 0)
            {
                int randValueD05 = Random.Range(0, SpawnEnemyD05.Enemy05.Length);
                ChosenEnemy = SpawnEnemyD05.Enemy05[randValueD05];
            }
        }

        else if (firstDigt == 5)
        {
             if (SpawnEnemyD06.Enemy06.Length != 0)
            {
                int randValueD06 = Random.Range(0, SpawnEnemyD06.Enemy06.Length);
                ChosenEnemy = SpawnEnemyD06.Enemy06[randValueD06];
            }
		}
		
		else if (firstDigt == 6)
        {
             if (SpawnEnemyD07.Enemy07.Length != 0)
            {
                int randValueD07 = Random.Range(0, SpawnEnemyD07.Enemy07.Length);
                ChosenEnemy = SpawnEnemyD07.Enemy07[randValueD07];
            }
        }

        else if (firstDigt == 7)
        {
			// Band 7 draws from the pools of digits 0 to 5 instead: Random.Range(0, 6) gives 0 to
			// 5 and overwrites firstDigt, and the recursive call ends because none of those values
			// is 7.
			firstDigt=Random.Range(0,6);
			
			RandEnemy();
        }

        else if (firstDigt == 8)
        {
             if (SpawnEnemyD09.Enemy09.Length != 0)
            {
                int randValueD09 = Random.Range(0, SpawnEnemyD09.Enemy09.Length);
                ChosenEnemy = SpawnEnemyD09.Enemy09[randValueD09];
            }
        }

        else if (firstDigt == 9)
        {
            if (SpawnEnemyD10.Enemy10.Length != 0)
            {
                int randValueD10 = Random.Range(0, SpawnEnemyD10.Enemy10.Length);
                ChosenEnemy = SpawnEnemyD10.Enemy10[randValueD10];
            }
        }
        
    }
 
    private void Generate()
    {
        RandEnemy();

        // Null when the selected array is empty or the digit had no branch, so nothing spawns but
        // the spawner is still destroyed.
        if (ChosenEnemy != null)
        {
            Instantiate(ChosenEnemy, transform.position, transform.rotation);
        }
		
		// The spawner works once: it removes itself in the same Start that placed the enemy.
		Destroy(gameObject);
	}
	void Update () 
	{
	
	}
}
