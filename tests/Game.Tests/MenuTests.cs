/*
 * Drives the menu and dungeon-select scenes with simulated input and clicks, then checks what the
 * game shows and what it stores in PlayerPrefs. Each test starts with Game.Start, which resets the
 * host, the preferences and the game state, so no test sees another's data. Time moves only
 * through Game.Run, so every input is followed by a run that lets scripts react before the
 * asserts. The Host collection keeps these tests from running in parallel with other tests that
 * share the same static host.
 */
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class MenuTests
{
    /// <summary>
    /// Presses the button, runs the given seconds of frames, then releases it; the release is seen
    /// only during the next Run.
    /// </summary>
    static void Hold(string button, float seconds)
    {
        Input.SetButton(button, true);
        Game.Run(seconds);
        Input.SetButton(button, false);
    }

    /// <summary>
    /// Holds the horizontal axis for the given time and then zeroes it, so later steps do not keep
    /// the player moving.
    /// </summary>
    static void Walk(float axis, float seconds)
    {
        Input.SetAxis("Horizontal", axis);
        Game.Run(seconds);
        Input.SetAxis("Horizontal", 0);
    }

    /// <summary>
    /// Runs 0.2 seconds after loading so the new scene's objects exist before any Find.
    /// </summary>
    static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Game.Run(0.2f);
    }

    /// <summary>A second run of the program reads the save that the first one wrote on its way to the menu.</summary>
    [Fact]
    public void SecondRunContinuesTheSavedGame()
    {
        // A unique temp file per run keeps runs from sharing a save; the finally block deletes it.
        string file = Path.Combine(Path.GetTempPath(), "menu-tests-" + System.Guid.NewGuid() + ".json");
        try
        {
            Game.Start("Menu");
            // Set after Game.Start, because Start clears FilePath to null.
            PlayerPrefs.FilePath = file;
            Game.Run(0.5f);
            Program.Click("Play.PlayGameMagician");
            Game.Run(0.5f);
            // Walking right for 1.15 seconds puts the player at a door, and holding Pickup enters
            // it, as the TheGame assert confirms.
            Walk(1, 1.15f);
            Hold("Pickup", 0.6f);
            Assert.Equal("TheGame", Application.loadedLevelName);
            Game.Run(0.5f);
            Assert.Null(Program.Click("ToMenu.GoToMenu"));
            Assert.Equal("Menu", Application.loadedLevelName);
            // Returning to the menu must have stored the played time, which is above 0.4 seconds
            // here.
            Assert.True(PlayerPrefs.GetFloat("TotalTime") > 0.4f);
            // The next Game.Start replaces myGameState, so the later IsCompleted check passes only
            // if this call persisted the state to the file.
            GameStateController.SetAchievementState(new AchievementState(Achievement.AchievementNameEnum.GoneGold) { IsCompleted = true });

            // The default Preloader scene is used here, and the same file is set again because
            // Start clears it.
            Game.Start();
            PlayerPrefs.FilePath = file;
            // Seven seconds covers the startup sequence, which reaches the menu after about 6.6
            // seconds in StartUpTests.
            Game.Run(7f);
            Assert.Equal("Menu", Application.loadedLevelName);
            // The loaded state holds 12 level states and 18 achievement states.
            Assert.Equal(12, GameStateController.myGameState.levelStates.Count);
            Assert.Equal(18, GameStateController.myGameState.achievementStates.Count);
            Assert.True(GameStateController.myGameState.GetLevelState(GameEnums.LevelEnum.Level_s01e01).IsEnabled);
            Assert.True(GameStateController.myGameState.GetAchievementState(Achievement.AchievementNameEnum.GoneGold).IsCompleted);
            Play play = Game.Find<Play>();
            Assert.True(play.myContinue.controlIsEnabled);
            // State 3 is what Continue shows with no save, so it must differ when a save exists.
            Assert.NotEqual(3, play.myContinue.state);
            play.ContinueGame();
            Game.Run(0.1f);
            Assert.Equal("TheGame", Application.loadedLevelName);
            // Continuing from the save enters level 1.
            Assert.Equal(1, PlayerPrefs.GetInt("level"));
        }
        finally { File.Delete(file); }
    }

    /// <summary>The menu greys Continue without a save, flips the controller and the music, and starts the Magician.</summary>
    [Fact]
    public void MenuStartsTheMagician()
    {
        // No FilePath is set, so there is no save to continue.
        Game.Start("Menu");
        Game.Run(1.5f);
        Play play = Game.Find<Play>();
        Assert.Equal(3, play.myContinue.state);
        Assert.False(play.myContinue.controlIsEnabled);
        // With Continue disabled, calling it leaves the game on the menu.
        play.ContinueGame();
        Game.Run(0.1f);
        Assert.Equal("Menu", Application.loadedLevelName);

        // SetController stores 1 and shows the controller button as Active.
        play.SetController();
        Assert.Equal(1, PlayerPrefs.GetInt("Controller"));
        Assert.Equal("Active", play.controllerButton.CurrentAnim);

        AudioSource music = SpawnController.ThisSpawnController.AudioControllerObject.audio;
        Assert.True(music.isPlaying);
        // The first toggle stops the music and stores MusicOn as 0; the second toggle starts it
        // again.
        Game.Find<SubMenuMusic>().SetMusicOnOff();
        Game.Run(0.1f);
        Assert.False(music.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
        Game.Find<SubMenuMusic>().SetMusicOnOff();
        Game.Run(0.1f);
        Assert.True(music.isPlaying);

        // The button reloads the menu, so Find returns a new Play instance.
        Game.Find<UIBtnLoadScene>().Click();
        Game.Run(0.1f);
        Assert.NotSame(play, Game.Find<Play>());
        Assert.Equal("Menu", Application.loadedLevelName);

        // Choosing the Magician stores character 1, 3 hearts and the BlueStaff weapon, then opens
        // SelectDungeon.
        Game.Find<Play>().PlayGameMagician();
        Game.Run(0.5f);
        Assert.Equal("SelectDungeon", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("Character"));
        Assert.Equal(3, PlayerPrefs.GetInt("heart"));
        Assert.Equal("BlueStaff", PlayerPrefs.GetString("weapon"));
        Assert.Equal(WeaponSelected.Weapon.BlueStaff, Game.Find<WeaponSelected>().myWeapon);

        // Where a weapon exists, SetController flips the setting back and tells the weapon.
        Game.Find<SetController>().Controller();
        // The setting was 1 from the earlier call, so here it goes back to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Controller"));
        Assert.False(Game.Find<WeaponSelected>().UseXboxController);
    }

    /// <summary>The player reads a book, then walks to the first dungeon's door and enters it.</summary>
    [Fact]
    public void PlayerReadsABookAndEntersTheFirstDungeon()
    {
        // Fresh preferences show TutorialDoneSign; the flags test sets level 5 and expects the
        // sign to be absent.
        Game.Start("Menu");
        Game.Run(0.5f);
        Program.Click("Play.PlayGameMagician");
        Game.Run(0.5f);
        Assert.NotNull(GameObject.Find("TutorialDoneSign"));
        PackedSprite book = Game.Find<BookStand00>().BookSprite;
        // Walking left for 0.6 seconds reaches the book stand.
        Walk(-1, 0.6f);
        Input.SetButton("Pickup", true);
        Game.Run(0.3f);
        Assert.Equal("Reading", book.CurrentAnim);
        Input.SetButton("Pickup", false);
        // Two seconds after Pickup is released, the book has moved from Reading to Unlocked.
        Game.Run(2f);
        Assert.Equal("Unlocked", book.CurrentAnim);

        // Walking right for 1.7 seconds reaches the first dungeon's door, and entering it stores
        // level 1.
        Walk(1, 1.7f);
        Hold("Pickup", 0.6f);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.Equal("TheGame", Application.loadedLevelName);
    }

    /// <summary>The tutorial door and Dungeon01 are always open; the others open only with their D flag, and a book with its secret.</summary>
    [Fact]
    public void DoorsAndBooksOpenByTheirFlags()
    {
        Game.Start("Menu");
        Game.Run(0.1f);
        // Set on the menu before entering SelectDungeon, so the doors read these flags when they
        // start.
        PlayerPrefs.SetInt("D02", 1);
        PlayerPrefs.SetInt("level", 5);
        Program.Click("Play.PlayGameMagician");
        Game.Run(0.2f);
        Player player = Game.Find<Player>();
        Assert.Null(GameObject.Find("TutorialDoneSign"));

        // The player is placed on Dungeon03, which has no D03 flag, so Pickup must neither load a
        // scene nor change level 5.
        player.transform.position = GameObject.Find("Dungeon03").transform.position;
        Hold("Pickup", 0.6f);
        player.transform.position = GameObject.Find("BookStand01").transform.position;
        Hold("Pickup", 0.2f);
        Assert.Equal("SelectDungeon", Application.loadedLevelName);
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Assert.False(Game.Find<Dungeon03>().Open);
        Assert.NotEqual("Reading", Game.Find<BookStand01>().BookSprite.CurrentAnim);

        // D02 is set, so this door opens and stores level 11.
        player.transform.position = GameObject.Find("Dungeon02").transform.position;
        Hold("Pickup", 0.6f);
        Assert.Equal("TheGame", Application.loadedLevelName);
        Assert.Equal(11, PlayerPrefs.GetInt("level"));

        // Because the tutorial door is always open, it stores level 0.
        Load("SelectDungeon");
        Game.Find<Player>().transform.position = GameObject.Find("TutorialDoor").transform.position;
        Hold("Pickup", 0.6f);
        Assert.Equal("TheGame", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
    }

    /// <summary>A bomb on a cage unlocks its character in the menu; the others stay locked; ResetGame locks it again.</summary>
    [Fact]
    public void BombedCageUnlocksItsCharacterUntilReset()
    {
        Game.Start("Menu");
        Game.Run(0.1f);
        // Controller mode is set before the scene loads, and the test then drives the player with
        // HorizontalR and Fire2.
        PlayerPrefs.SetInt("Controller", 1);
        Program.Click("Play.PlayGameMagician");
        Game.Run(0.2f);
        // The player throws a bomb right, at the Major's cage.
        Game.Find<Player>().transform.position = GameObject.Find("CageMajor").transform.position - new Vector3(10, 1, 0);
        Game.Run(0.2f);
        Program.Play("press HorizontalR=1");
        Program.Play("press Fire2");
        // The run of 4.5 seconds gives the bomb time to go off at the cage.
        Game.Run(4.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("SecretMajor"));
        Assert.Equal("Free", Game.Find<CageMajor>().CageSprite.CurrentAnim);
        Assert.Equal(0, PlayerPrefs.GetInt("SecretHunter"));

        // Only a stored 1 unlocks a character, so a value of 2 must leave the Dragon locked,
        // disabled and without a collider.
        PlayerPrefs.SetInt("SecretDragon", 2);
        Load("Menu");
        Play play = Game.Find<Play>();
        Assert.Equal("Unlocked", play.MajorSprite.CurrentAnim);
        Assert.NotNull(play.MajorPlay.collider);
        Assert.Equal("Locked", play.HunterSprite.CurrentAnim);
        Assert.Equal("Locked", play.DragonSprite.CurrentAnim);
        Assert.False(play.DragonPlay.enabled);
        Assert.Null(play.DragonPlay.collider);

        // ResetGame deletes the secret keys, sets Volume back to 1 and leaves the Major locked
        // after the menu reloads.
        Game.Find<SubMenuMusic>().ResetGame();
        Game.Run(0.2f);
        Assert.False(PlayerPrefs.HasKey("SecretMajor"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal("Locked", Game.Find<Play>().MajorSprite.CurrentAnim);
    }
}
