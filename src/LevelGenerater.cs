/*
 * Fills a grid of cells with prefabs, one Instantiate per cell at 10-unit spacing, picking a
 * chest, a block type or an enemy for each cell. Start turns Width and Height into cell counts.
 * Generate then walks the grid by recursion and calls RandWeapon and RandomCube for every cell.
 * The chosen prefabs pass between these methods through the ChosenChest and SelectedCube fields,
 * and the walk's progress is kept in xValue, yValue, wNumber and hNumber.
 */
using UnityEngine;

public class LevelGenerater : MonoBehaviour
{
    [System.Serializable]
    public class Level1_9
    {
        //blocks
        public GameObject Earth;
        /// <summary>
        /// The four Procent fields stack as consecutive bands of a 1 to 99 roll in RandomCube, in
        /// the order Blocker, Coin, Crumble, Enemy; a roll past their sum gives Earth.
        /// </summary>
        public int EarthProcent;

        public GameObject Coin;
        public int CoinProcent;

        public GameObject Blocker;
        public int BlockerProcent;

        public GameObject Crumble;
        public int CrumbleProcent;

        public int EnemyProcent;

        public GameObject key;

    }
    public Level1_9 First10Levels;

    [System.Serializable]
    public class WeaponsPickUp
    {
        public GameObject[] Chests;
    }
    public WeaponsPickUp SpawnWeapon;
    private GameObject ChosenChest;
     
    [System.Serializable]
    public class EnemySpawn
    {
        public GameObject[] Enemy;
    }
    public EnemySpawn SpawnEnemy;
    private GameObject ChosenEnemy;

    private GameObject SelectedCube;
    private int randValue;

    public int Width;
    public int Height;

   
     
    /// <summary>
    /// Starting cell position; Generate adds 10 to xValue per cell and 10 to yValue per row, and
    /// puts xValue back to 15 at each new row.
    /// </summary>
    int xValue = 15;
    int yValue = 25;
 
    bool Free;
    int wNumber;
    int hNumber;
    int startWNumber;
    bool GotPowerUp;

    void Start()
    {
        // Integer division, so a Width of 100 gives 10 cells and a Width of 95 gives 9.
        wNumber = Width / 10;
        hNumber = Height / 10;
        startWNumber = wNumber;

        if (PlayerPrefs.GetInt("level") <= 9 || PlayerPrefs.GetInt("level") >= 11 && PlayerPrefs.GetInt("level") <= 19)
        {
        }
        else if (PlayerPrefs.GetInt("level") == 10)
        {
            Debug.Log("BOSSSSS FIGHT");
        }
    }
    void RandWeapon()
    {
        if (SpawnWeapon.Chests != null && SpawnWeapon.Chests.Length != 0)
        {
          int ChestChoise = Random.Range(0, SpawnWeapon.Chests.Length);
          ChosenChest = SpawnWeapon.Chests[ChestChoise];
       
        }
    }

    void getRandEnemy()
    {
        if (SpawnEnemy.Enemy != null)
        {
            int EnemyChoise = Random.Range(0, SpawnEnemy.Enemy.Length);
            ChosenEnemy =  SpawnEnemy.Enemy[EnemyChoise];
            // The enemy goes into SelectedCube so that Generate instantiates it like any block.
            SelectedCube = ChosenEnemy;
        }
    }

    void RandomCube()
    {
        // Only levels up to 9 pick a block here; on later levels SelectedCube keeps its previous
        // value, which is null before the first pick, and Generate then leaves the cell empty.
        if (PlayerPrefs.GetInt("level") <= 9)
        {
            // Random.Range with ints excludes the upper bound, so the roll is 1 to 99. With
            // Blocker 10, Coin 20, Crumble 10 and Enemy 5, a roll of 15 gives Coin, 42 gives an
            // enemy and 60 gives Earth.
            randValue = Random.Range(1, 100);
            if (randValue < First10Levels.BlockerProcent)
            {
                SelectedCube = First10Levels.Blocker;
            }
            else if (randValue > First10Levels.BlockerProcent && randValue < First10Levels.CoinProcent + First10Levels.BlockerProcent)
            {
                SelectedCube = First10Levels.Coin;
            }
            else if (randValue > First10Levels.BlockerProcent + First10Levels.CoinProcent && randValue < First10Levels.CoinProcent + First10Levels.BlockerProcent + First10Levels.CrumbleProcent)
            {
                SelectedCube = First10Levels.Crumble;
            }
            else if (randValue > First10Levels.BlockerProcent + First10Levels.CoinProcent + First10Levels.CrumbleProcent && randValue < First10Levels.CoinProcent + First10Levels.BlockerProcent + First10Levels.CrumbleProcent + First10Levels.EnemyProcent)
            {
                getRandEnemy();
            }
            else { SelectedCube = First10Levels.Earth; }
        }

    }

    void CheckFree()
    {
        Free = true;      
    }

    void Generate()
    {
         
       RandWeapon();
       RandomCube();
       CheckFree();
       // Only a roll of exactly 98 out of 1 to 99 places the chest, a 1 in 99 chance per cell, and
       // GotPowerUp stops a second chest for the life of this component.
       int powerUpRoll = Random.Range(1, 100);
        if (Free)
        {
            if (powerUpRoll == 98 && !GotPowerUp && ChosenChest != null)
            {
                Instantiate(ChosenChest, new Vector3(xValue, yValue, 0), transform.rotation);
                GotPowerUp = true;
            }
            else if (SelectedCube != null)
            {
             Instantiate(SelectedCube, new Vector3(xValue, yValue, 0), transform.rotation);
            }
        }

        // Each call handles one cell and then recurses for the next, so recursion depth equals the
        // cell count. With Width and Height 100, a row places 8 cells as wNumber runs from 10 down
        // to 3 (x from 15 to 85). New rows start while hNumber is at least 6, which gives 6 rows
        // from y 25 to 75.
        wNumber--;
        xValue = xValue + 10;
        if(wNumber >= 3)
        {
            Generate();
        }
        else if(hNumber >= 6){
            hNumber--;
            wNumber = startWNumber;
            yValue = yValue + 10;
            xValue = 15;
            Generate();
        }
    }

    void Update()
    {
        
    }
     
}
