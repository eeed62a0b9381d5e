// The player: it spawns, walks, jumps and climbs under input, takes hits and dies back into
// QuickStart, and keeps its stats in PlayerPrefs. Pickups and the way out: gold, the key, the end
// door and the elevator. An achievement earned by dying. All in the host's TheGame scene with the
// Magician's stats.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class PlayerTests
{
    /// <summary>From the menu, the Magician's starting stats as Play saves them.</summary>
    static void NewMagician()
    {
        Game.Start("Menu");
        Game.Find<Play>().PlayGameMagician();
    }

    /// <summary>Saves the level and loads TheGame, up to the moment the player gets control.</summary>
    static Player Enter(int level)
    {
        PlayerPrefs.SetInt("level", level);
        Application.LoadLevel("TheGame");
        Game.Run(1f);
        return Game.Find<Player>();
    }

    /// <summary>Holds an axis until the condition holds (five seconds at most).</summary>
    static void HoldUntil(string axis, float value, Func<bool> done)
    {
        Input.SetAxis(axis, value);
        for (float t = 0; t < 5 && !done(); t += Program.Frame) Game.Run(Program.Frame);
        Input.SetAxis(axis, 0);
    }

    static void PressPickup(float seconds)
    {
        Input.SetButton("Pickup", true);
        Game.Run(seconds);
        Input.SetButton("Pickup", false);
    }

    static Vector3 At(Component c) { return c.transform.position; }

    static void NothingThrew()
    {
        Assert.DoesNotContain(Game.Log, l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
    }

    // ---- the player ----

    [Fact]
    public void ThePlayerSpawnsWalksJumpsAndClimbsTheLadder()
    {
        NewMagician();
        PlayerPrefs.SetInt("level", 0);
        Application.LoadLevel("TheGame");
        Game.Run(0.3f);
        Player player = Game.Find<Player>();
        Assert.False(player.myPlatformerController.canControl);
        Game.Run(0.5f);
        Assert.True(player.myPlatformerController.canControl);
        float standY = At(player).y;
        Assert.Equal("Idle", player.AniCon.SpriteBody.CurrentAnim);

        HoldUntil("Horizontal", 1, () => At(player).x > 5);
        Assert.Equal("RunR", player.AniCon.SpriteBody.CurrentAnim);

        Input.SetButton("Jump", true);
        Game.Run(0.3f);
        Input.SetButton("Jump", false);
        Assert.True(At(player).y > standY + 4);
        Assert.Equal("Jump", player.AniCon.SpriteBody.CurrentAnim);
        Game.Run(1.7f);
        Assert.Equal(standY, At(player).y, 1);

        Ladder ladder = UnityEngine.Object.FindObjectsOfType<Ladder>().OrderBy(l => At(l).x).First();
        HoldUntil("Horizontal", 1, () => At(player).x >= At(ladder).x);
        HoldUntil("Vertical", 1, () => At(player).y > standY + 15);
        Assert.True(player.myPlatformerController.onLadder);
        Assert.True(At(player).y > standY + 15);
        Assert.Equal("Ladder", player.AniCon.SpriteBody.CurrentAnim);
        NothingThrew();
    }

    /// <summary>Spikes out of the way; each call brings them onto the player and takes them away again.</summary>
    static Action Spikes(Player player)
    {
        GameObject spikes = Scenes.Obj("Spikes", -500, -500);
        spikes.Box(2, 2, true);
        spikes.AddComponent<Spikes>();
        return () =>
        {
            spikes.transform.position = At(player);
            Game.Run(0.05f);
            spikes.transform.position = new Vector3(-500, -500, 0);
            Game.Run(0.05f);
        };
    }

    [Fact]
    public void AHitCostsAHeartAndTwoSecondsOfSafetyAndTheLastOneSendsToQuickStart()
    {
        NewMagician();
        PlayerPrefs.SetInt("heart", 1);
        PlayerPrefs.SetInt("SaveGame", 1);
        Player player = Enter(0);
        Action hit = Spikes(player);
        int invulnerable = LayerMask.NameToLayer("PlayerInvulnerable");

        hit();
        Assert.Equal(0, player.Heart);
        Assert.Equal("0/3", player.thisGuiController.GUI_Lives.Text);
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
        Assert.Equal(invulnerable, player.gameObject.layer);
        hit();
        Assert.Equal(0, player.Heart);
        Assert.Equal(invulnerable, player.gameObject.layer);
        Game.Run(2f);
        Assert.Equal(LayerMask.NameToLayer("Player"), player.gameObject.layer);

        // At no hearts the next hit kills: death, the bang, the gun gone, the save cleared.
        hit();
        Assert.Equal("Death", player.AniCon.SpriteBody.CurrentAnim);
        Assert.NotNull(GameObject.Find("Bang(Clone)"));
        Assert.True(player.Weapon == null);
        Assert.False(player.myPlatformerController.canControl);
        Assert.Equal(0, PlayerPrefs.GetInt("SaveGame"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalDeaths"));
        Assert.Equal(0, PlayerPrefs.GetInt("retry"));

        // A second later QuickStart plays the room again with the saved stats; deaths in a row count up.
        Game.Run(1f);
        Assert.Equal("QuickStart", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("retry"));
        Game.Run(1f);
        player = Game.Find<Player>();
        Assert.Equal("1/3", player.thisGuiController.GUI_Lives.Text);
        hit = Spikes(player);
        hit();
        Game.Run(2f);
        hit();
        Game.Run(1.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("retry"));
        NothingThrew();
    }

    [Fact]
    public void FlashlightProtectorAndSymbolComeFromTheSave()
    {
        NewMagician();
        PlayerPrefs.SetInt("FlashLight", 1);
        PlayerPrefs.SetString("Protector", "Orb");
        PlayerPrefs.SetString("Symbol", "Ghost");
        PlayerPrefs.SetFloat("SymbolCharge", 0.5f);
        Player player = Enter(3);
        GuiController gui = player.thisGuiController;
        Assert.True(player.FlashLight.enabled);
        Assert.Equal(LightShadows.None, player.ShadowLight.shadows);
        Assert.NotNull(GameObject.Find("Orb(Clone)"));
        Assert.Equal("Orb", gui.Orb.CurrentAnim);
        Assert.Equal("Ghost", gui.Symbol.CurrentAnim);
        Assert.Equal(0.5f, gui.SymbolCharge.Value, 3);

        // In the tutorial the saved protector stays away; without the flashlight the shadows are hard.
        PlayerPrefs.SetInt("FlashLight", 0);
        player = Enter(0);
        Assert.False(player.FlashLight.enabled);
        Assert.Equal(LightShadows.Hard, player.ShadowLight.shadows);
        Assert.Null(GameObject.Find("Orb(Clone)"));
        Assert.Equal("Ghost", player.thisGuiController.Symbol.CurrentAnim);
        NothingThrew();
    }

    // ---- pickups and the way out ----

    [Fact]
    public void GoldAndTheKeyOpenTheDoorToTheNextRoomWithTheStatsSaved()
    {
        NewMagician();
        Player player = Enter(0);
        GuiController gui = player.thisGuiController;
        LevelComplete door = Game.Find<LevelComplete>();
        Key key = Game.Find<Key>();
        Vector3 keyAt = At(key);
        Assert.False(gui.GUIKey.enabled);

        // A shot through the key leaves it to the player.
        GameObject shot = Scenes.Obj("Shot", keyAt.x, keyAt.y);
        shot.Add<Rigidbody>().useGravity = false;
        shot.Box(1, 1, true);
        Game.Run(0.1f);
        Assert.True(key != null);
        UnityEngine.Object.Destroy(shot);

        // The first gold lies on the way to the ladder.
        Ladder ladder = UnityEngine.Object.FindObjectsOfType<Ladder>().OrderBy(l => At(l).x).First();
        int onTheWay = UnityEngine.Object.FindObjectsOfType<GoldPickUp>().Where(g => At(g).x < At(ladder).x).Sum(g => g.Nuggets);
        HoldUntil("Horizontal", 1, () => At(player).x >= At(ladder).x);
        Assert.True(onTheWay > 0);
        Assert.Equal(onTheWay.ToString(), gui.GUI_Collected.Text);
        Assert.Equal(onTheWay, PlayerPrefs.GetInt("GoldCollected"));

        // Up the ladder and along the ledge to the key.
        HoldUntil("Vertical", 1, () => At(player).y > keyAt.y + 1);
        HoldUntil("Horizontal", 1, () => key == null);
        Assert.True(gui.GUIKey.enabled);
        Assert.True(door.Open);
        Assert.Equal("Free", door.DoorSprite.CurrentAnim);

        // Down to the door; Pickup saves, raises the level and loads the next room.
        HoldUntil("Horizontal", 1, () => At(player).x >= At(door).x);
        Game.Run(1.5f);
        string gold = gui.GUI_Collected.Text;
        PressPickup(0.1f);
        Assert.Equal("Close", door.DoorSprite.CurrentAnim);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.Equal(gold, PlayerPrefs.GetInt("gold").ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("TotalLevels"));
        Game.Run(1f);
        Player next = Game.Find<Player>();
        Assert.NotSame(player, next);
        Assert.NotEqual("Tutorial", Game.Find<RoomLoader>().RoomToLoad.name);
        Assert.Equal(gold, next.thisGuiController.GUI_Collected.Text);
        Assert.Equal("3/3", next.thisGuiController.GUI_Lives.Text);
        NothingThrew();
    }

    [Fact]
    public void TheDoorOfEachTenthLevelOpensTheNextDungeon()
    {
        NewMagician();
        string[] flags = Enumerable.Range(2, 9).Select(i => "D" + i.ToString("00")).ToArray();
        Func<string[]> set = () => flags.Where(f => PlayerPrefs.GetInt(f) == 1).ToArray();

        // The tutorial's door, as left at the given level.
        Action<int, bool> leave = (level, open) =>
        {
            Player player = Enter(0);
            PlayerPrefs.SetInt("level", level);
            LevelComplete door = Game.Find<LevelComplete>();
            if (open) door.OpenDoor();
            player.transform.position = At(door);
            PressPickup(0.1f);
        };

        leave(15, false);
        Assert.Equal(15, PlayerPrefs.GetInt("level"));
        leave(15, true);
        Assert.Equal(16, PlayerPrefs.GetInt("level"));
        Assert.Empty(set());
        leave(10, true);
        Assert.Equal(11, PlayerPrefs.GetInt("level"));
        Assert.Equal(new[] { "D02" }, set());
        leave(90, true);
        Assert.Equal(91, PlayerPrefs.GetInt("level"));
        Assert.Equal(new[] { "D02", "D10" }, set());
        NothingThrew();
    }

    [Fact]
    public void GoldAddsToTheSavedCountAndTheLifetimeTotalForThePlayerOnly()
    {
        NewMagician();
        PlayerPrefs.SetInt("gold", 5);
        PlayerPrefs.SetInt("GoldCollected", 100);
        Player player = Enter(0);
        GuiController gui = player.thisGuiController;
        Assert.Equal("5", gui.GUI_Collected.Text);
        GoldPickUp[] gold = UnityEngine.Object.FindObjectsOfType<GoldPickUp>().OrderBy(g => At(g).x).ToArray();

        // A falling crate lands on the last coin and leaves it.
        GameObject crate = Scenes.Obj("Crate", At(gold.Last()).x, At(gold.Last()).y + 4);
        crate.AddComponent<Rigidbody>();
        crate.Box(2, 2, false);
        Game.Run(0.5f);
        Assert.True(gold.Last() != null);

        HoldUntil("Horizontal", 1, () => gold[0] == null);
        Assert.Equal("6", gui.GUI_Collected.Text);
        Assert.Equal(101, PlayerPrefs.GetInt("GoldCollected"));
        Assert.True(gold.Last() != null);
        NothingThrew();
    }

    [Fact]
    public void TheElevatorTakesThePlayerToAFloorOfTheSameTens()
    {
        NewMagician();
        UnityEngine.Random.seed = 7;
        Player player = Enter(37);
        Game.Find<ShopItem_Random>().RunElevator();
        Game.Run(0.1f);
        Elevator elevator = Game.Find<Elevator>();
        player.transform.position = At(elevator);
        Game.Run(0.3f);
        Assert.Equal(37, PlayerPrefs.GetInt("level"));

        player.PayWithHeart();
        PressPickup(0.1f);
        int level = PlayerPrefs.GetInt("level");
        Assert.InRange(level, 31, 40);
        Assert.Equal(level > 37 ? "down" : "up", elevator.ElevatorSprite.CurrentAnim);
        Assert.False(player.AniCon.SpriteBody.renderer.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalLevels"));
        Assert.Equal(2, PlayerPrefs.GetInt("heart"));
        Game.Run(0.7f);
        Assert.Same(player, Game.Find<Player>());
        Game.Run(0.3f);
        Assert.NotSame(player, Game.Find<Player>());
        NothingThrew();
    }

    // ---- achievements ----

    [Fact]
    public void TenthDeathInARowCompletesWatchYourStepsSavedAndShown()
    {
        NewMagician();
        PlayerPrefs.SetInt("heart", 0);
        PlayerPrefs.SetInt("retry", 10);
        Player player = Enter(0);
        GuiController gui = player.thisGuiController;
        Spikes(player)();
        Assert.Equal("Death", player.AniCon.SpriteBody.CurrentAnim);
        // ScoreController.HitTaken read the 10 retries and GameCenterController completed and saved the achievement.
        Assert.Equal("True;WatchYourSteps", PlayerPrefs.GetString("WatchYourSteps"));
        Assert.True(GameStateController.myGameState.GetAchievementState(Achievement.AchievementNameEnum.WatchYourSteps).IsCompleted);
        Assert.NotEqual("True;CuriosityKills", PlayerPrefs.GetString("CuriosityKills"));

        // A second later, in the frame the player respawns, the panel comes in with its name.
        Game.Run(1f);
        Assert.Equal("QuickStart", Application.loadedLevelName);
        Assert.Equal("WATCH YOUR STEPS", gui.AchievementText.Text);
        Assert.True(gui.AchievementPanel.IsShowing);
        Assert.Same(gui.AchievementPanel, gui.AchievementPanelManager.CurrentPanel);
        NothingThrew();
    }
}
