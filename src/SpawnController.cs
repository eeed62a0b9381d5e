/*
 * Registry that survives scene loads; other controllers register with it and look it up through
 * the static ThisSpawnController. On Awake it can wipe PlayerPrefs, marks itself to persist across
 * loads and sets the frame-rate target. It then publishes itself and instantiates the
 * PersistentController prefab.
 */
using UnityEngine;

public class SpawnController : MonoBehaviour
{
    static SpawnController thisSpawnController;
    Player playerObject;
    ScoreController scoreControllerObject;
    GuiController guiControllerObject;
    AudioController audioControllerObject;
    BackgroundController backgroundControllerObject;
    LevelContainer levelContainerObject;

    /// <summary>
    /// When set, every Awake clears all saved PlayerPrefs before anything else runs.
    /// </summary>
    public bool DeletePlayerPrefs;

	void Awake()
    {
        if (DeletePlayerPrefs) { PlayerPrefs.DeleteAll(); }
        DontDestroyOnLoad(this.gameObject);
        Application.targetFrameRate = 80;
        // Every instance that wakes replaces this static reference and instantiates its own
        // PersistentController.
        thisSpawnController = this;
        loadPersistenController();
    }

    void loadPersistenController()
    {
        Object pref = Resources.Load("Prefabs/General/PersistentController");
        Instantiate(pref);
    }

    /// <summary>
    /// Each Register overload keeps only the latest object of its type, overwriting any earlier
    /// one.
    /// </summary>
    internal void Register(Player _playerObject)
    {
        playerObject = _playerObject;
    }

    internal void Register(ScoreController _scoreController)
    {
        scoreControllerObject = _scoreController;
    }

    internal void Register(GuiController _guiController)
    {
        guiControllerObject = _guiController;
    }

    internal void Register(AudioController _audioControllerObject)
    {
        audioControllerObject = _audioControllerObject;
    }

    internal void Register(BackgroundController _backgroundControllerObject)
    {
        backgroundControllerObject = _backgroundControllerObject;
    }

    internal void Register(LevelContainer _levelContainerObject)
    {
        levelContainerObject = _levelContainerObject;
    }

    internal void UnRegister(Player _playerObject)
    {
        // Clears the slot whatever Player is passed, even one registered after the caller.
        playerObject = null;
    }

    internal void UnRegister(GuiController _guiObject)
    {
        guiControllerObject = null;    
    }

    public Player PlayerObject
    {
        get
        {
            return playerObject;
        }
    }

    public ScoreController ScoreControllerObject
    {
        get
        {
            return scoreControllerObject;
        }
    }
 
    public static SpawnController ThisSpawnController
    {
        get
        {
            return thisSpawnController;
        }
    }

    /// <summary>
    /// ThisSpawnController is set by the new instance's Awake; this method returns nothing.
    /// </summary>
    public static void CreateSpawnController()
    {
        Object pref = Resources.Load("Prefabs/General/PersistentSpawnController");

        Instantiate(pref);
    }

    public GuiController GuiControllerObject
    {
        get
        {
            return guiControllerObject;
        }
    }

    public AudioController AudioControllerObject
    {
        get
        {
            return audioControllerObject;
        }
    }

    public BackgroundController BackgroundControllerObject
    {
        get
        {
            return backgroundControllerObject;
        }
    }

    public LevelContainer LevelContainerObject
    {
        get
        {
            return levelContainerObject;
        }
    }
}
