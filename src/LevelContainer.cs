/*
 * Holds medal thresholds for each level and the game's list of achievements. On Awake it fills
 * both lists from hard-coded data and registers itself with the SpawnController. GetCurrentLevel
 * matches the loaded scene name against each level's enum name and caches the hit. The container's
 * GetMedalInfo then grades a run against that cached level. Each LevelInfo grades time, pickups
 * and hits separately into gold, silver or bronze, and reports which level it unlocks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Thresholds for one level. The private fields are set only in the constructor and are never
/// changed afterwards.
/// </summary>
public class LevelInfo
{

    /// <summary>
    /// GetCurrentLevel compares this value's ToString text with the loaded scene name.
    /// </summary>
    public GameEnums.LevelEnum levelName;
    /// <summary>
    /// Times are upper bounds: a run at or under goldTime earns gold, and a run at or under
    /// silverTime earns silver.
    /// </summary>
    private float goldTime;
    private float silverTime;
    /// <summary>
    /// Pickup counts are lower bounds: collecting at least goldPickups earns gold.
    /// </summary>
    private int goldPickups;
    private int silverPickups;

    /// <summary>
    /// Hit counts are upper bounds, like the times.
    /// </summary>
    private int goldHitsTaken;
    private int silverHitsTaken;

    public GameEnums.LevelEnum levelToUnlock;
    /// <summary>
    /// When this is false, GetLevelToUnlock returns false even though levelToUnlock is still set.
    /// </summary>
    private bool shouldOnlockNewLevel;
    public int Season;

    /// <summary>
    /// Initializes the levelinfo, such as level name, amount of time, time spend, pickups.
    /// </summary>
    /// <param name="_levelName">level identifier</param>
    /// <param name="_goldTime">time for level</param>
    /// <param name="_silverTime"></param>
    /// <param name="_goldPickups"></param>
    /// <param name="_silverPickups"></param>
    /// <param name="_goldHitsTaken">how many hits taken in total before the medal is taken from you</param>
    /// <param name="_silverHitsTaken">how many hits taken in total before no medal can be earned for hits</param>
    /// <param name="_levelToUnlock"></param>
    /// <param name="_shouldOnlockNewLevel"></param>
    public LevelInfo(GameEnums.LevelEnum _levelName, float _goldTime, float _silverTime, int _goldPickups, int _silverPickups, int _goldHitsTaken, int _silverHitsTaken, GameEnums.LevelEnum _levelToUnlock, bool _shouldOnlockNewLevel, int _season)
    {
        levelName = _levelName;
        goldTime = _goldTime;
        silverTime = _silverTime;
        goldPickups = _goldPickups;
        silverPickups = _silverPickups;

        goldHitsTaken = _goldHitsTaken;
        silverHitsTaken = _silverHitsTaken;

        levelToUnlock = _levelToUnlock;
        shouldOnlockNewLevel = _shouldOnlockNewLevel;
        Season = _season;
    }

    /// <summary>
    /// The out value is always written, so callers receive levelToUnlock even when the method
    /// returns false. Only the return value says whether to act on it.
    /// </summary>
    public bool GetLevelToUnlock(out GameEnums.LevelEnum _levelToUnlock)
    {
        _levelToUnlock = levelToUnlock;
        if (shouldOnlockNewLevel)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Each category is graded on its own with inclusive comparisons, checking gold first, so gold
    /// wins when a value meets both thresholds. Example for s01e01 (100, 150, 31, 21, 0, 5): a run
    /// of 120 s with 25 pickups and 3 hits gets silver time (120 &gt; 100, ≤ 150), silver pickups
    /// (25 &lt; 31, ≥ 21) and silver hits (3 &gt; 0, ≤ 5).
    /// </summary>
    public MedalInfo GetMedalInfo(float _timeSpend, int _pickups, int _hitsTaken)
    {
        MedalInfo newMedalInfo = new MedalInfo();

        if (_timeSpend <= goldTime)
        {

            newMedalInfo.Time = MedalInfo.medalEnum.GOLD;
        }
        else if (_timeSpend <= silverTime)
        {
            newMedalInfo.Time = MedalInfo.medalEnum.SILVER;
        }
        else
        {
            newMedalInfo.Time = MedalInfo.medalEnum.BRONZE;
        }
        // Here more is better, so the comparisons flip to >=.
        if (_pickups >= goldPickups)
        {
            newMedalInfo.Pickups = MedalInfo.medalEnum.GOLD;
        }
        else if (_pickups >= silverPickups)
        {
            newMedalInfo.Pickups = MedalInfo.medalEnum.SILVER;
        }
        else
        {
            newMedalInfo.Pickups = MedalInfo.medalEnum.BRONZE;
        }

        if (_hitsTaken <= goldHitsTaken)
        {
            newMedalInfo.Hits = MedalInfo.medalEnum.GOLD;
        }
        else if (_hitsTaken <= silverHitsTaken)
        {
            newMedalInfo.Hits = MedalInfo.medalEnum.SILVER;
        }
        else
        {
            newMedalInfo.Hits = MedalInfo.medalEnum.BRONZE;
        }


        return newMedalInfo;
    }

    public float GetGoldTime()
    {
        return goldTime;
    }

    internal int GetGoldPickups()
    {
        return goldPickups;
    }
}

public class LevelContainer : MonoBehaviour
{
    /// <summary>
    /// Set only by GetCurrentLevel. It stays null until a scene matches and keeps its old value
    /// after a miss.
    /// </summary>
    private LevelInfo currentLevel;
    private List<LevelInfo> levels = new List<LevelInfo>();
    private List<Achievement> achievements = new List<Achievement>();

    /// <summary>
    /// Both lists are filled before this instance registers with the SpawnController, so they are
    /// populated by the time it is registered.
    /// </summary>
    private void Awake()
    {
        initiateLevels();
        initiateAchievements();

        SpawnController.ThisSpawnController.Register(this);
    }

    /// <summary>
    /// Scene names must equal the enum member names exactly; for example, a scene named
    /// Level_s01e03 matches GameEnums.LevelEnum.Level_s01e03. The scan returns the first match in
    /// list order. When nothing matches it returns null and leaves currentLevel untouched.
    /// </summary>
    public LevelInfo GetCurrentLevel()
    {
        string levelName = Application.loadedLevelName;
        foreach (LevelInfo levelInfo in levels)
        {
            if (levelName == levelInfo.levelName.ToString())
            {
                currentLevel = levelInfo;

                return levelInfo;
            }

        }
        Debug.Log("Couldnt load levelinfo, most likely it was not added in initiate");
        return null;
    }

    /// <summary>
    /// GetCurrentLevel must have found a level first. While currentLevel is null, this call throws
    /// a NullReferenceException.
    /// </summary>
    public MedalInfo GetMedalInfo(float _timeSpend, int _pickups, int _hitsTaken)
    {
        return currentLevel.GetMedalInfo(_timeSpend, _pickups, _hitsTaken);
    }

    private void initiateLevels()
    {
        // Arguments in order: level, gold time, silver time, gold pickups, silver pickups, gold
        // hits, silver hits, level to unlock, unlock flag, season. Each silver time is 1.5 times
        // the gold time (100 → 150), and each silver pickup count is two thirds of gold rounded up
        // (31 → 21). The hit pair 0 and 5 means gold only with no hits, silver for 1 to 5 hits and
        // bronze from 6.
        levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e01, 100f, 150f, 31, 21, 0, 5, GameEnums.LevelEnum.Level_s01e02, true, 1));
        levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e02, 190f, 285f, 40, 27, 0, 5, GameEnums.LevelEnum.Level_s01e03, true, 1));
        levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e03, 180f, 270f, 26, 18, 0, 5, GameEnums.LevelEnum.Level_s01e04, true, 1));

        // With these zero thresholds, every run gets gold pickups, since any count is ≥ 0. Time
        // reaches gold only at 0 seconds or less, so any positive time is bronze.
        levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e04, 0f, 0f, 0, 0, 0, 5, GameEnums.LevelEnum.Level_s01e05, true, 1));
        levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e05, 0f, 0f, 0, 0, 0, 5, GameEnums.LevelEnum.Level_s01e06, true, 1));

        levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e06, 450f, 675f, 67, 45, 0, 5, GameEnums.LevelEnum.Level_s01e07, true, 1));
        levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e07, 410f, 615f, 40, 27, 0, 5, GameEnums.LevelEnum.Level_s01e08, true, 1));
        levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e08, 420f, 630f, 62, 42, 0, 5, GameEnums.LevelEnum.Level_s01e09, true, 1));

        levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e09, 310f, 465f, 50, 34, 0, 5, GameEnums.LevelEnum.Level_s01e10, true, 1));
        levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e10, 310f, 465f, 50, 34, 0, 5, GameEnums.LevelEnum.Level_s01e11, true, 1));
        levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e11, 310f, 465f, 50, 34, 0, 5, GameEnums.LevelEnum.Level_s01e12, true, 1));
        // This is the only entry with the unlock flag false, so GetLevelToUnlock returns false
        // here while still outputting Level_s01e13.
        levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e12, 310f, 465f, 50, 34, 0, 5, GameEnums.LevelEnum.Level_s01e13, false, 1));
    }

    private void initiateAchievements()
    {
        // Arguments are the enum value, the display title, a number and the description. Several
        // titles and descriptions contain U+FEFF characters, which are invisible when drawn but
        // are part of the stored strings, so comparing them with plainly typed text fails.
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.NotYetSatisfied, "NOT YET SATISFIED\uFEFF", 10, "GET A SINGLE SILVER MEDAL\uFEFF\uFEFF"));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.GoneGold, "GONE GOLD\uFEFF", 10, "GET A SINGLE GOLD MEDAL\uFEFF\uFEFF"));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.MediumSkilled, "MEDIUM SKILLED\uFEFF", 15, "GET 3 SILVER MEDALS IN A SINGLE LEVEL"));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.ItsAllGood, "ITS ALL GOOD\uFEFF", 20, "GET 3 GOLD MEDALS IN A SINGLE LEVEL"));

        achievements.Add(new Achievement(Achievement.AchievementNameEnum.CantTouchThis, "CANT TOUCH THI\uFEFFS\uFEFF", 30, "GET ALL GOLD MEDALS IN HIT-CATEGORY"));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.GoingSchumacher, "GOING SCHUMACHE\uFEFFR\uFEFF", 30, "GET ALL GOLD MEDALS IN TIME-CATEGORY\uFEFF"));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.GreedyBastard, "GREEDY BASTARD\uFEFF", 30, "GET ALL GOLD MEDALS IN PICKUPS-CATEGORY\uFEFF"));


        achievements.Add(new Achievement(Achievement.AchievementNameEnum.SolidBronze, "SOLID BRONZE\uFEFF", 20, "GET MIN BRONZE MEDALS IN ALL LEVELS IN ALL CATEGORIES\uFEFF"));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.SolidSilver, "SOLID SILVER\uFEFF", 50, "GET MIN SILVER MEDALS IN ALL LEVELS IN ALL CATEGORIES\uFEFF"));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.SolidGold, "SOLID GOLD\uFEFF", 100, "GET MIN GOLD MEDALS IN ALL LEVELS IN ALL CATEGORIES\uFEFF"));




        achievements.Add(new Achievement(Achievement.AchievementNameEnum.WatchYourSteps, "WATCH YOUR STEPS", 5, "GET HIT 10 TIMES\uFEFF"));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.CuriosityKills, "CURIOSITY KILLS\uFEFF", 15, "GET HIT 100 TIMES\uFEFF"));



        achievements.Add(new Achievement(Achievement.AchievementNameEnum.BabySteps, "BABY STEPS", 5, "COMPLETE 5 LEVELS"));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.WorkWork, "WORK WORK", 10, "COMPLETE 10 LEVELS"));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.HalfwayHouse, "HALFWAY HOUSE", 15, "COMPLETE 15 LEVELS"));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.GettingCloser, "GETTING CLOSER", 20, "COMPLETE 20 LEVELS"));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.AlmostThere, "ALMOST THERE", 25, "COMPLETE 25 LEVELS"));


        achievements.Add(new Achievement(Achievement.AchievementNameEnum.FairySavior, "FAIRY SAVIOR", 30, "COMPLETE SEASON 1\uFEFF"));
    }

    /// <summary>
    /// Returns the live list, so changes made by callers affect this container directly.
    /// </summary>
    public List<LevelInfo> Levels
    {
        get { return levels; }
    }

    public List<Achievement> Achievements
    {
        get { return achievements; }
    }

    public Achievement GetAchievement(Achievement.AchievementNameEnum achievementEnum)
    {
        // Returns the first achievement with that enum value, or null if none was added.
        return achievements.Find(ach => ach.AchievementEnum == achievementEnum);
    }
}
