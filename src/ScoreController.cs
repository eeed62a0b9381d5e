/*
 * Tracks the level's pickups, hits and time, reports them to the GUI, and turns them into a
 * medal-based score and saved game state when the level ends. Awake registers this object with the
 * shared SpawnController, and Start pulls the player, GUI, audio and level container back out of
 * it. During play, collection methods update counters and the display. GameOverWon and
 * GameOverLost end the level; the won path computes medals and score through setGameStateValues,
 * calcScore and getMedalScore and keeps the breakdown for GetLevelScores.
 */
using UnityEngine;
using System.Collections;

public class ScoreController : MonoBehaviour
{
    public Player playerObj;
    SpawnController thisSpawnController;
    GuiController thisGuiController;
    LevelContainer thisLevelContainer;
    AudioController thisAudioController;
    public GameAudio MyGameAudio;
    public int consumablesCollected;
    private int combinedConsumablesCollected;
    private int goldPickupsInLevel;
    private int coinBoxesCoinsInLevel;
    private int hitsTaken;
    private int shieldsLost;
    public WeaponSelected Weapon;
    public float myTime;
    private GameState myGameState;

    private int intNeededForExtraLife = 100;
    private int timeScore = 5000;
    private int scoreGold = 10000;
    private int scoreSilver = 5000;
    private int scoreBronze = 1000;

    private ScoreStruct levelScores;

    private void Awake()
    {
        // Creates the shared SpawnController on demand so the Register calls below have an
        // instance.
        if (SpawnController.ThisSpawnController == null)
        {
            SpawnController.CreateSpawnController();
        }


        SpawnController.ThisSpawnController.Register(this);
        thisSpawnController = SpawnController.ThisSpawnController;
        thisSpawnController.Register(this);

    }

	// Use this for initialization
	void Start () {	

        myGameState = GameStateController.myGameState;

        consumablesCollected = 0;
        thisAudioController = thisSpawnController.AudioControllerObject;
        thisLevelContainer = thisSpawnController.LevelContainerObject;
        playerObj = thisSpawnController.PlayerObject;
        Weapon = (WeaponSelected)playerObj.GetComponentInChildren(typeof(WeaponSelected));
        thisGuiController = thisSpawnController.GuiControllerObject;

        // The level's total of gold pickups is counted once, from the GoldPickUp objects present
        // at Start, and shown as the denominator in the GUI.
        goldPickupsInLevel = FindObjectsOfType(typeof(GoldPickUp)).Length;
        thisGuiController.SetCollected(consumablesCollected, goldPickupsInLevel);
        thisGuiController.SetLives(playerObj.Heart, playerObj.HeartCap);

        myTime = 0;
	}

    void Update()
    {
        thisGuiController.DisplayTime(myTime);
    }

    internal void HitTaken()
    {
        // The hit count is read from the retry preference rather than counted by calls to this
        // method.
        hitsTaken = PlayerPrefs.GetInt("retry");
        myGameState.HitsTaken = PlayerPrefs.GetInt("retry");

        GameCenterController.CheckSpecificAchievement(Achievement.AchievementNameEnum.WatchYourSteps, thisLevelContainer, myGameState, null);
        GameCenterController.CheckSpecificAchievement(Achievement.AchievementNameEnum.CuriosityKills, thisLevelContainer, myGameState, null);
    }

    #region Public Functions

    internal void ConsumableCollected(int point)
    {
        consumablesCollected +=point;
        // consumablesCollected is the spendable amount that ShopBuy lowers, while
        // combinedConsumablesCollected only grows and feeds medals and GetConsumablesCollected.
        combinedConsumablesCollected +=point;
        thisGuiController.SetCollected(consumablesCollected, goldPickupsInLevel);
    }

    internal void HeartCollected(int point)
    {
        playerObj.Heart += point;
        playerObj.UpdateHearts();
    }

    internal void HeartPlusCollected(int point)
    {
        playerObj.Heart += point;
        // Raises both current hearts and the cap, so the new heart slot is filled.
        playerObj.HeartCap += point;
        playerObj.UpdateHearts();
    }

    internal void BombCollected(int point)
    {
        Weapon.UpdateBombs(point);
    }

    internal void ShopBuy(int price)
    {
        consumablesCollected = consumablesCollected - price;
        thisGuiController.SetCollected(consumablesCollected, goldPickupsInLevel);
    }

    internal void GameOverLost()
    {        
        float waitTime = 0.5f;
        StartCoroutine(waitTillOver(waitTime));
        
        // Runs immediately; the Menu scene loads 0.5 seconds later from the coroutine.
        GameStateController.SetHitsTaken(myGameState.HitsTaken);
    }

    internal void GameOverWon(float animTime, LevelComplete lvlCompleteScript)
    {    
        float waitTime = 1;

        // Physics steps 100 times per second and time runs at normal speed; with animTime 2 the
        // player gets 3 and setGameStateValues gets 6.
        Time.fixedDeltaTime = 0.01f;    

        Time.timeScale = waitTime;
        playerObj.DoLevelComplete((animTime + waitTime), lvlCompleteScript);
        setGameStateValues(ref myGameState, (animTime * waitTime + 4f * waitTime));
        GameStateController.SetHitsTaken(myGameState.HitsTaken);
    }
    #endregion

    private void setGameStateValues(ref GameState _gameState, float waitTime)
    {
        LevelInfo currentLevel = thisLevelContainer.GetCurrentLevel();
        LevelState levelState = new LevelState();
        // Medals use the combined pickup count, not the spendable one left after shop purchases.
        MedalInfo myMedalInfo = thisLevelContainer.GetMedalInfo(myTime, combinedConsumablesCollected, hitsTaken);
       
        levelState.IsCompleted = true;     
        levelState.levelEnum = currentLevel.levelName;
        levelState.medalInfo = myMedalInfo;
        levelState.Score = calcScore(currentLevel, myMedalInfo, myTime);

        GameEnums.LevelEnum unLockLevel;
        if (currentLevel.GetLevelToUnlock(out unLockLevel))
        {
            _gameState.UnlockScene(unLockLevel);
        }


        _gameState.Lives = playerObj.PlayerLives;
        // Stores the spendable pickup count, after any shop purchases.
        _gameState.Pickups = consumablesCollected;
    }

    private int calcScore(LevelInfo currentLevel, MedalInfo myMedalInfo, float timeSpend)
    {
        float medalTime = currentLevel.GetGoldTime();        
        // The time bonus scales with the gold time over the time spent: gold 30 and 60 spent gives
        // 5000 * 0.5 = 2500, and beating the gold time gives more than 5000.
        float timeBonusScore = timeScore * (medalTime / timeSpend);

        // Each of the three medals adds 10000, 5000 or 1000; gold hits, silver pickups and bronze
        // time add 16000, for 18500 with the bonus above.
        int medalScore = getMedalScore(myMedalInfo.Hits) + getMedalScore(myMedalInfo.Pickups) + getMedalScore(myMedalInfo.Time);
        int totalScore = (int)timeBonusScore + medalScore;

        levelScores.TimeBonusScore = (int)timeBonusScore;
        levelScores.TimeScore = getMedalScore(myMedalInfo.Time);
        levelScores.PickupsScore = getMedalScore(myMedalInfo.Pickups);
        levelScores.HitsScore = getMedalScore(myMedalInfo.Hits);


        return totalScore;
    }

    private int getMedalScore(MedalInfo.medalEnum medalEnum)
    {
        if (medalEnum == MedalInfo.medalEnum.GOLD)        
            return scoreGold;

        if (medalEnum == MedalInfo.medalEnum.SILVER)        
            return scoreSilver;
        
        // Any value other than GOLD or SILVER scores as bronze.
        return scoreBronze;

    }

    IEnumerator waitTillOver(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        
        Application.LoadLevel(GameEnums.LevelEnum.Menu.ToString());
    }

    internal void ShieldLost()
    {
        shieldsLost++;
    }

    internal int GetConsumablesCollected()
    {
        return combinedConsumablesCollected;
    }

    internal int GetHitsTaken()
    {
        Debug.Log(myGameState.HitsTaken);
        return myGameState.HitsTaken;
    }


    internal ScoreStruct GetLevelScores()
    {
        return levelScores;
    }

}
