// The shop and casino, the cheat codes, the HUD and pause menu, the
// triggers and spawners, overtime and the story; each played from the example's scenes and commands.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class ShopCheatHudTests
{
    /// <summary>
    /// Starts the Magician and loads TheGame at the level; a floor's second room (level x2) is
    /// Room05, the one with the shop door. The seed makes the room's draws repeat.
    /// </summary>
    static Player Play(int level, int seed = 0, System.Action saved = null)
    {
        // A new program starts with no player listening for cheats; those of earlier tests are gone.
        typeof(CheatCodeListner).GetField("CheatCodeHandlerEvent", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Game.Start("Menu");
        Game.Find<Play>().PlayGameMagician();
        if (saved != null) saved();
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("level002", 4);
        Random.seed = seed;
        Application.LoadLevel("TheGame");
        Game.Run(1.5f);
        return Game.Find<Player>();
    }

    static void Do(params string[] commands)
    {
        foreach (string c in commands) Assert.Null(Program.Play(c));
    }

    static string Music { get { return SpawnController.ThisSpawnController.AudioControllerObject.audio.clip.name; } }

    static GameObject At(Vector3 position)
    {
        return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
            .FirstOrDefault(g => g.name.EndsWith("(Clone)") && Vector3.Distance(g.transform.position, position) < 0.01f);
    }

    static void NothingThrew()
    {
        string thrown = Game.Log.FirstOrDefault(l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
        Assert.True(thrown == null, thrown);
    }

    /// <summary>Pickup at the shop door takes the player into the filled shop, and the exit brings him back to the level's music.</summary>
    [Fact]
    public void ShopDoorTakesThePlayerIntoTheShopAndBack()
    {
        Player player = Play(12);
        // The room's walker patrols by the door; away, so that its push does not carry the player off it.
        Object.Destroy(Game.Find<SimpleEnemy>().gameObject);
        ShopDoor door = Game.Find<ShopDoor>();
        Assert.Equal(ShopDoor.RoomEnum.Shop, door.ChosenRoom);
        Assert.Equal("ThemeDungeon02", Music);
        Transform shop = GameObject.FindWithTag("Shop").transform;
        Transform cam = Camera.main.transform;

        player.transform.position = door.transform.position;
        Do("wait 0.1", "hold Pickup 0.1", "wait 1.2");
        Assert.Equal(shop.position.x, player.transform.position.x);
        Assert.Equal(shop.position.x, cam.position.x, 0);
        Assert.Equal("ShopTheme", Music);
        ShopItem_Random items = Game.Find<ShopItem_Random>();
        for (int i = 0; i < items.NumberOfItems; i++)
            Assert.NotNull(At(shop.position + items.ItemOffset + Vector3.right * items.ItemSpacing * i));

        Do("wait 0.5", "hold Pickup 0.1", "wait 0.2");
        Assert.Equal(door.transform.position.x, player.transform.position.x);
        Assert.Equal(door.transform.position.x, cam.position.x, 0);
        Assert.Equal("ThemeDungeon02", Music);
        NothingThrew();
    }

    /// <summary>The door's roll: a casino, an elevator or a secret room each gets its one thing, its door sprite and its music; only the shop keeps its ShopItem_Random.</summary>
    [Fact]
    public void EachRolledRoomGetsItsThingAndMusic()
    {
        foreach (var (seed, room, music, thing) in new[] { (12, "Casino", "CasinoInferno", "Casino(Clone)"), (4, "Elevator", "Elevator", "Elevator(Clone)"), (3, "SecretRoom", "SecretRoom", "Canon(Clone)") })
        {
            Player player = Play(12, seed);
            ShopDoor door = Game.Find<ShopDoor>();
            Assert.Equal(room, door.ChosenRoom.ToString());
            Assert.Equal(room, door.DoorSprite.CurrentAnim);
            Assert.Null(Game.Find<ShopItem_Random>());
            Assert.Equal(thing, At(GameObject.FindWithTag("Shop").transform.position + new Vector3(8, 0, 0)).name);
            player.transform.position = door.transform.position;
            Do("wait 0.1", "hold Pickup 0.1", "wait 1.2");
            Assert.Equal(music, Music);
        }
        NothingThrew();
    }

    static CasinoMachine Casino(int seed, float x)
    {
        Random.seed = seed;
        GameObject machine = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Shop/Casino"), new Vector3(x, 3, 0), Quaternion.identity);
        Host.Step(Program.Frame);
        return machine.GetComponent<CasinoMachine>();
    }

    /// <summary>
    /// The casino takes gold, a heart or a bomb by the cost it drew, once a roll, and only when the
    /// player has it; a roll of 1 pays out at its spawn point. Seeds 0, 14, 1 draw gold, heart and
    /// bomb costs; a roll seeded 18 wins, 0 loses.
    /// </summary>
    [Fact]
    public void CasinoTakesItsCostAndPaysOut()
    {
        Player player = Play(0, saved: () => PlayerPrefs.SetInt("gold", 1));
        ScoreController score = Game.Find<ScoreController>();
        Assert.Equal(1, score.consumablesCollected);

        CasinoMachine gold = Casino(0, 0);
        Assert.Equal(CasinoMachine.CostEnum.Gold, gold.ChosenCost);
        Random.seed = 18;
        Do("hold Pickup 0.5");
        Assert.Equal(0, score.consumablesCollected);
        Assert.Equal("rolling", gold.Roll.CurrentAnim);
        Do("wait 1.6");
        Assert.Equal("win", gold.Roll.CurrentAnim);
        Assert.NotNull(At(gold.Spawn.position).GetComponent<GoldPickUp>());
        Do("hold Pickup 0.5");
        Assert.Equal(0, score.consumablesCollected);
        Assert.Equal("win", gold.Roll.CurrentAnim);
        gold.DestroyMachine();

        CasinoMachine heart = Casino(14, -10);
        Assert.Equal(CasinoMachine.CostEnum.Hearts, heart.ChosenCost);
        player.transform.position = new Vector3(-10, 3, 0);
        Random.seed = 0;
        Do("wait 0.1", "hold Pickup 0.1", "wait 2.1");
        Assert.Equal(2, player.Heart);
        Assert.Equal("2/3", player.thisGuiController.GUI_Lives.Text);
        Assert.Equal("lose", heart.Roll.CurrentAnim);

        CasinoMachine bombs = Casino(1, 10);
        Assert.Equal(CasinoMachine.CostEnum.Bombs, bombs.ChosenCost);
        player.transform.position = new Vector3(10, 3, 0);
        Random.seed = 18;
        Do("wait 0.1", "hold Pickup 0.1", "wait 2.1");
        Assert.Equal(2, player.Weapon.Bombs);
        Assert.Equal("Pickup_Bomb(Clone)", At(bombs.Spawn.position).name);
        NothingThrew();
    }

    /// <summary>The chest's IceStaff changes the gun; 5 gold buy the shop's bombs (price 5) but not its heart container (20).</summary>
    [Fact]
    public void AChestGivesAWeaponAndTheShopSellsOnlyForEnoughGold()
    {
        Player player = Play(12, saved: () => PlayerPrefs.SetInt("gold", 5));
        GuiController gui = player.thisGuiController;
        player.transform.position = new Vector3(-45, 5, 0);
        Do("wait 0.1");
        Assert.Equal(WeaponSelected.Weapon.IceStaff, player.Weapon.myWeapon);
        Assert.Equal("IceStaff", gui.Gun.CurrentAnim);

        Vector3 shop = GameObject.FindWithTag("Shop").transform.position;
        player.transform.position = shop + new Vector3(8, 0, 0);
        Do("wait 0.1");
        Assert.Equal(6, player.Weapon.Bombs);
        Assert.Equal("0", gui.GUI_Collected.Text);
        player.transform.position = shop + new Vector3(16, 0, 0);
        Do("wait 0.1");
        Assert.Equal("HeartPlus(Clone)", At(shop + new Vector3(16, 0, 0)).name);
        Assert.Equal("3/3", gui.GUI_Lives.Text);
        NothingThrew();
    }

    static void Type(string keys)
    {
        foreach (char key in keys) Do("press " + key);
    }

    /// <summary>Z B G O D fills the hearts and Z B K A B O O M gives ten bombs, each counted as a cheat.</summary>
    [Fact]
    public void CheatCodesFillHeartsAndGiveBombs()
    {
        Player player = Play(0, saved: () => PlayerPrefs.SetInt("heart", 1));
        Assert.Equal("1/3", player.thisGuiController.GUI_Lives.Text);
        Type("ZBGOD");
        Assert.Equal(3, player.Heart);
        Assert.Equal("3/3", player.thisGuiController.GUI_Lives.Text);
        Assert.Equal(1, PlayerPrefs.GetInt("Cheat"));
        Type("ZBKABOOM");
        Assert.Equal(13, player.Weapon.Bombs);
        Assert.Equal("13", player.thisGuiController.GUI_Bombs.Text);
        Assert.Equal(2, PlayerPrefs.GetInt("Cheat"));
        NothingThrew();
    }

    /// <summary>A wrong key drops the code; Z B R R wins (a draw of 2, seed 0) invulnerability with blur and the bubble gun, or else (seed 1) kills.</summary>
    [Fact]
    public void WrongKeysDropTheCodeAndTheRouletteWinsOrKills()
    {
        Player player = Play(0);
        Type("ZBKAXOOM");
        Type("ZBGXD");
        Assert.Equal(3, player.Weapon.Bombs);
        Assert.Equal(0, PlayerPrefs.GetInt("Cheat"));

        Type("ZBR");
        Random.seed = 0;
        Type("R");
        Assert.True(player.Mario);
        Assert.True(Camera.main.GetComponent<MotionBlur>().enabled);
        Assert.Equal(WeaponSelected.Weapon.BubbleGun, player.Weapon.myWeapon);
        Assert.Equal(2, player.Weapon.WeaponLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("Cheat"));

        player = Play(0);
        Type("ZBR");
        Random.seed = 1;
        Type("R");
        Assert.Equal(0, player.Heart);
        Assert.Equal(0, PlayerPrefs.GetInt("Cheat"));
        Do("wait 1.1");
        Assert.Equal("QuickStart", Application.loadedLevelName);
        NothingThrew();
    }

    /// <summary>The HUD shows the saved stats and what changes them; Escape stops time under the pause panel, and resume gives it back.</summary>
    [Fact]
    public void HudShowsTheStatsAndPauseStopsTime()
    {
        Player player = Play(12, saved: () =>
        {
            PlayerPrefs.SetInt("heart", 2); PlayerPrefs.SetInt("bombs", 4); PlayerPrefs.SetInt("gold", 5);
            PlayerPrefs.SetInt("WeaponLevel", 2); PlayerPrefs.SetInt("bulletSize", 1); PlayerPrefs.SetInt("ExtraDamage", 2); PlayerPrefs.SetInt("ExtraRange", 1);
            PlayerPrefs.SetString("Protector", "Orb"); PlayerPrefs.SetString("Symbol", "Eye"); PlayerPrefs.SetFloat("SymbolCharge", 0.5f);
        });
        GuiController gui = player.thisGuiController;
        Assert.Equal(new[] { "2/3", "4", "5", "1", "+2", "+1", "2" },
            new[] { gui.GUI_Lives, gui.GUI_Bombs, gui.GUI_Collected, gui.BulletSizeText, gui.BulletDmgText, gui.BulletRangeText, gui.WeaponLevelText }.Select(t => t.Text));
        Assert.Equal(new[] { "Orb", "Eye", "BlueStaff02" }, new[] { gui.Orb, gui.Symbol, gui.Gun }.Select(s => s.CurrentAnim));
        Assert.Equal(0.5f, gui.SymbolCharge.Value);
        Assert.NotEqual("0", gui.GUI_Time.Text);

        player.transform.position = new Vector3(15, 3, 0);
        Do("wait 0.1");
        Assert.Equal("6", gui.GUI_Collected.Text);

        Do("press Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(gui.PausePanel.IsShowing);
        string time = gui.GUI_Time.Text;
        Do("wait 1");
        Assert.Equal(time, gui.GUI_Time.Text);
        Do("click GuiController.BtnResumePressed", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(time, gui.GUI_Time.Text);
        NothingThrew();
    }

    /// <summary>The pause menu's Restart starts the saved character afresh.</summary>
    [Fact]
    public void RestartStartsTheSavedCharacterAfresh()
    {
        Play(12);
        PlayerPrefs.SetInt("Character", 2);
        Do("click Restart.PlayGame");
        Assert.Equal("SelectDungeon", Application.loadedLevelName);
        Assert.Equal(4, PlayerPrefs.GetInt("heart"));
        Assert.Equal("RedStaff", PlayerPrefs.GetString("weapon"));
        NothingThrew();
    }

    /// <summary>The level's name and bar, the level reached, the frame rate, a rising hit number, and the tutorial's sign, whose message pauses the game.</summary>
    [Fact]
    public void HudTextsShowWhatTheirCodeComputes()
    {
        Play(12, saved: () => PlayerPrefs.SetInt("LevelReached", 5));
        LevelNameWriter levelName = Game.Find<LevelNameWriter>();
        Assert.Equal("关卡 - 12", levelName.ThisSpriteText.Text);
        Assert.Equal(0.12f, levelName.HellBar.Value);
        Assert.Equal("你到达关卡12", Game.Find<YouReachedLevel>().myText.Text);
        Assert.Equal(12, PlayerPrefs.GetInt("LevelReached"));
        Assert.Equal("60.00 FPS", Game.Find<HUDFPS>().ThisSpriteText.Text);

        GameObject hit = (GameObject)Object.Instantiate(Resources.Load("Prefabs/General/HitText"), new Vector3(-10, 10, 0), Quaternion.identity);
        Do("wait 0.25");
        Assert.Equal(15, hit.transform.position.y, 0);
        Do("wait 0.3");
        Assert.True(hit == null);

        Player player = Play(0);
        GuiController gui = player.thisGuiController;
        player.transform.position = GameObject.Find("MessageBox").transform.position;
        Do("wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(gui.MessagePanel.IsShowing);
        Assert.Equal("Gems", gui.MessageHeadline.Text);
        Assert.Equal("Take the gems, then walk into the box:\nit opens the door and stops the gems.", gui.MessageText.Text);
        // The message's own button takes it out and gives time back.
        Do("click MessageOkButton");
        Assert.True(Time.timeScale == 1 && !gui.MessagePanel.IsShowing);
        NothingThrew();
    }

    /// <summary>In the tutorial, the key switch that the box brings out starts the lava rising and sends a runner along its path, which goes back to the pool at the end.</summary>
    [Fact]
    public void KeySwitchStartsTheLavaAndARunner()
    {
        Player player = Play(0);
        LavaTriggerTarget lava = Game.Find<LavaTriggerTarget>();
        Do("wait 1");
        Assert.Equal(-10, lava.transform.position.y);
        Assert.Null(Game.Find<MenuPlayer>());
        Assert.Null(Game.Find<TriggerKey>());

        player.transform.position = GameObject.Find("DoorBox").transform.position;
        Do("wait 0.1");
        TriggerKey key = Game.Find<TriggerKey>();
        // A shot through the switch leaves it to the player.
        GameObject shot = Scenes.Obj("Shot", key.transform.position.x, key.transform.position.y);
        shot.Add<Rigidbody>().useGravity = false;
        shot.Box(1, 1, true);
        Do("wait 0.1");
        Assert.True(key != null);
        Object.Destroy(shot);
        player.transform.position = key.transform.position;
        Do("wait 0.1");
        Assert.True(key == null);
        Do("wait 0.9");
        Assert.InRange(lava.transform.position.y, -9, -3);
        Assert.InRange(Game.Find<MenuPlayer>().transform.position.x, 41, 75);
        Do("wait 2");
        Assert.Null(Game.Find<MenuPlayer>());

        // A gem sent along a path goes back to the pool at its end too.
        ObjectSpawnerOnPathTriggerTarget gems = Scenes.Spawner<ObjectSpawnerOnPathTriggerTarget>(null, "Gem", 0, 20, 1, 0.1f);
        gems.IsActiveAtStart = true;
        gems.NumToSpawn = 1;
        gems.AnimTime = 1;
        gems.SplineControlPoints = new[] { Scenes.Obj("GemFrom", 0, 20).transform, Scenes.Obj("GemTo", 10, 20).transform };
        Do("wait 0.5");
        Assert.NotNull(Game.Find<Collectable>());
        Do("wait 1");
        Assert.Null(Game.Find<Collectable>());
        NothingThrew();
    }

    /// <summary>In the tutorial the sign starts the gems; the box opens the door, stops the gems, puts their spawner away and brings out the key switch; a gem the player takes goes back to the pool.</summary>
    [Fact]
    public void ABoxStopsASpawnerAndTakenGemsReturnToThePool()
    {
        Player player = Play(0);
        GameObject gems = GameObject.Find("GemSpawner"), door = GameObject.Find("Door");
        Assert.Null(Game.Find<Collectable>());
        player.transform.position = GameObject.Find("MessageBox").transform.position;
        Do("wait 0.1", "click GuiController.BtnResumePressed", "wait 0.6");
        Transform gem = Game.Find<Collectable>().transform;

        player.transform.position = GameObject.Find("DoorBox").transform.position;
        Do("wait 0.1");
        Assert.False(gems.active);
        Assert.NotNull(Game.Find<TriggerKey>());
        player.transform.position = gem.position;
        Do("wait 0.1");
        Assert.Null(Game.Find<Collectable>());
        Assert.Equal(-100, gem.position.z);
        Do("wait 0.5");
        Assert.Null(Game.Find<Collectable>());
        Assert.True(door == null);

        // A spawner with a custom spawn location launches a taken gem there again.
        ObjectSpawnerTriggerTarget spot = Scenes.Spawner<ObjectSpawnerTriggerTarget>(null, "Gem", 20, 3, 1, 0.5f);
        spot.ShouldUseCustomSpawnLocation = spot.IsActiveAtStart = true;
        spot.CustomSpawnPos = Scenes.Obj("GemSpot", 30, 8).transform;
        Do("wait 0.6");
        player.transform.position = Game.Find<Collectable>().transform.position;
        Do("wait 0.1");
        player.transform.position = new Vector3(10, 3, 0);
        Do("wait 0.5");
        Assert.Equal(new Vector3(30, 8, 0), Game.Find<Collectable>().transform.position);
        NothingThrew();
    }

    /// <summary>Once TimeTillOverTime has run out, the get-out panel shows, the music turns, the enemies speed up, ghosts come, the shop closes and its casino goes.</summary>
    [Fact]
    public void OverTimeSpeedsTheEnemiesAndChangesTheMusic()
    {
        Player player = Play(12, 12);
        // The inspector's minute, shortened so that the test need not play it.
        player.TimeTillOverTime = 2;
        SimpleMoveScript[] moves = Object.FindObjectsOfType<SimpleEnemy>().Select(e => e.GetComponent<SimpleMoveScript>()).Where(m => m != null).ToArray();
        int[] speeds = moves.Select(m => m.Speed).ToArray();
        Assert.NotEmpty(moves);
        Assert.NotNull(Game.Find<CasinoMachine>());
        GuiController gui = player.thisGuiController;
        Do("wait 1.2");
        Assert.True(gui.OverTimePanel.IsShowing);
        Assert.Equal("OverTime", Music);
        Assert.Equal(speeds.Select(s => s + s / 2), moves.Select(m => m.Speed));
        Assert.Equal(4, Object.FindObjectsOfType<SimpleEnemy>().Count(e => e.name == "Ghost(Clone)"));
        Assert.True(Game.Find<StartOverTime>().GetComponent<ParticleEmitter>().emit);
        Assert.Equal("Closed", Game.Find<ShopDoor>().DoorSprite.CurrentAnim);
        Assert.Null(Game.Find<CasinoMachine>());
        Do("wait 3.5");
        Assert.False(gui.OverTimePanel.IsShowing);
        // Every 20 s another round, for two more rounds.
        Do("wait 16.6");
        Assert.Equal(speeds.Select(s => s + s * 2 / 2), moves.Select(m => m.Speed));
        NothingThrew();
    }

    /// <summary>GameComplete plays the story: the epilogue, the ending, the Magician's shadow, the camera pulling back for 17 s.</summary>
    [Fact]
    public void GameCompletePlaysTheStory()
    {
        Game.Start("Menu");
        Game.Find<Play>().PlayGameMagician();
        Application.LoadLevel("GameComplete");
        Game.Run(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Completed"));
        Assert.Equal(1, PlayerPrefs.GetInt("SecretDun11"));
        Assert.Equal("Epilog", Music);
        StartStory story = Game.Find<StartStory>();
        Do("wait 4.1");
        Assert.Equal("ending", story.Ending.CurrentAnim);
        Assert.NotEqual("Mag", story.Shadow.CurrentAnim);
        Do("wait 2");
        Assert.Equal("Mag", story.Shadow.CurrentAnim);
        Do("wait 10");
        float z = story.transform.position.z;
        Assert.Equal(-10 - 5 * 17, z, 0);
        Do("wait 1");
        Assert.Equal(z, story.transform.position.z);
        NothingThrew();
    }
}
