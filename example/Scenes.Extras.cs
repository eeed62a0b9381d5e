// The host's other pieces of the running game: the HUD's frame counter, level name and level
// reached, the pause menu's buttons, overtime with its ghosts, what the shop's ShopItem_Random
// fills the side room with (goods, the casino machine, the elevator, the secret treasure), the
// story that GameComplete plays, and the trigger pieces of the tutorial (TutorialStuff).
using UnityEngine;
using static GameEnum;
using static ItemPickUp;

public static partial class Scenes
{
    static string ShopPath(string name) { return "Prefabs/Shop/" + name; }

    static GameObject ShopThing(string name) { return (GameObject)Resources.Load(ShopPath(name)); }

    /// <summary>Where StartOverTime sends its four ghosts, inside the room's walls.</summary>
    static readonly Vector2[] GhostSpawns = { new Vector2(-35, 55), new Vector2(95, 55), new Vector2(-35, 15), new Vector2(95, 15) };

    static void RegisterExtras()
    {
        // Goods of the shop, each with its price in gold.
        Host.Prefab(ShopPath("Heart"), g => Item(g, ItemEnum.Heart, 1, 5));
        Host.Prefab(ShopPath("Bombs"), g => Item(g, ItemEnum.Bomb, 3, 5));
        Host.Prefab(ShopPath("HeartPlus"), g => Item(g, ItemEnum.HeartPlus, 1, 20));
        Host.Prefab(ShopPath("Casino"), g =>
        {
            g.Box(6, 8, true);
            CasinoMachine c = g.Add<CasinoMachine>();
            c.Cost = Sprite("Cost", g.transform, "Gold", "Heart", "Bomb");
            c.Roll = Sprite("Roll", g.transform, "Idle", "rolling", "win", "lose");
            c.myAudio = g.Add<AudioSource>();
            c.Spawn = Obj("Payout", 0, 6, g.transform).transform;
            c.SpawnGoldItem = new CasinoMachine.GoldItems { GoldItem = new[] { (GameObject)Resources.Load(LevelPath(PrefabEnum.Pickup_Gold)) } };
            c.SpawnHeartItem = new CasinoMachine.HeartItems { HeartItem = new[] { (GameObject)Resources.Load(LevelPath(PrefabEnum.Pickup_Heart)) } };
            c.SpawnBombItem = new CasinoMachine.BombItems { BombItem = new[] { (GameObject)Resources.Load(LevelPath(PrefabEnum.Pickup_Bomb)) } };
            c.Blank();
        });
        Host.Prefab(ShopPath("Elevator"), g =>
        {
            g.Box(6, 10, true);
            Elevator e = g.Add<Elevator>();
            e.ElevatorSprite = RootSprite(g, "Idle", "up", "down");
            e.myAudioSource = g.Add<AudioSource>();
            e.Blank();
        });
        // The overtime ghost: an enemy floating up, down and across, sped up with the others.
        Host.Prefab("Prefabs/OverTime/Ghost", g =>
        {
            g.tag = "Enemy";
            g.Box(5, 5, true);
            RootSprite(g, "Idle", "Hurt", "Death");
            SimpleMoveScript drift = g.Add<SimpleMoveScript>();
            drift.LeftRight = true;
            drift.UpDown = true;
            drift.Speed = 6;
            g.Add<SimpleEnemy>().Blank().Health = 10;
        });
        // What the spawners launch: a runner that follows a path, and a gem the player collects.
        Host.Prefab("Prefabs/General/Runner", g =>
        {
            g.Add<Rigidbody>().isKinematic = true;
            RootSprite(g, "RunR");
            g.Add<MenuPlayer>();
        });
        Host.Prefab("Prefabs/General/Gem", g =>
        {
            g.Box(2, 2, true);
            g.Add<Rigidbody>().useGravity = false;
            RootSprite(g, "Idle");
            g.Add<Collectable>();
        });
        // The tutorial's lesson, under its ledge: a sign that starts the gems, a box that opens the
        // door and stops them, and behind the door the key switch that starts the lava and a runner.
        Level(PrefabEnum.TutorialStuff, g =>
        {
            Transform t = g.transform;
            ObjectSpawnerTriggerTarget gems = Spawner<ObjectSpawnerTriggerTarget>(t, "Gem", 54, 3, 3, 0.5f);
            MessageBox(t, 46, 5, "Gems", "Take the gems, then walk into the box:", "it opens the door and stops the gems.")
                .ActivateTriggerTargets = new TriggerTarget[] { gems };
            GameObject door = Obj("Door", 68, 10, t);
            door.Box(4, 20, false);
            RootSprite(door, "Idle", "open");
            GameObject box = Obj("DoorBox", 62, 5, t);
            box.Box(4, 10, true);
            TriggerBoxTrigger open = box.Add<TriggerBoxTrigger>();
            open.ActivateTriggerTargets = new TriggerTarget[] { door.Add<DoorTriggerTarget>() };
            open.DeactivateTriggerTargets = new TriggerTarget[] { gems };
            // The spawner is put away and the key switch comes out, so the switch (which takes
            // every target there is when it comes) does not start the gems again.
            open.ObjectsToDestroy = new[] { gems.gameObject };
            GameObject key = KeySwitch(t, 74, 3).gameObject;
            key.active = false;
            open.ObjectsToEnable = new[] { key };
            RisingLava(t, 60, -10, 8, 2);
            ObjectSpawnerOnPathTriggerTarget runners = Spawner<ObjectSpawnerOnPathTriggerTarget>(t, "Runner", 76, 5, 1, 0.5f);
            runners.NumToSpawn = 1;
            runners.AnimTime = 2;
            runners.SplineControlPoints = new[] { Obj("RunnerFrom", 76, 5, t).transform, Obj("RunnerOver", 58, 12, t).transform, Obj("RunnerTo", 40, 5, t).transform };
        });
        // GameComplete, as Scenes.Game builds it, with the story added.
        Host.Scene("GameComplete", () => { GameComplete(); Story(); });
    }

    static partial void GameExtras(Player player, GuiController gui)
    {
        Transform hud = gui.transform;
        Obj("FPS", 0, 0, hud).Add<HUDFPS>().Blank();
        GameObject levelName = Obj("LevelName", 0, 0, hud);
        levelName.Add<Renderer>();
        levelName.Add<LevelNameWriter>().Blank();
        Obj("LevelReached", 0, 0, gui.GameOverPanel.transform).Add<YouReachedLevel>().Blank();

        // The pause menu's buttons call these scripts.
        Transform pause = gui.PausePanel.transform;
        Obj("ToMenu", 0, 0, pause).Add<ToMenu>();
        Obj("Restart", 0, 0, pause).Add<Restart>().Blank().CharacterStats();
        Obj("SetController", 0, 0, pause).Add<SetController>().Blank();

        GameObject overTime = Obj("OverTime");
        overTime.Add<ParticleEmitter>();
        StartOverTime over = overTime.Add<StartOverTime>();
        over.Ghost = (GameObject)Resources.Load("Prefabs/OverTime/Ghost");
        Transform[] spawns = new Transform[GhostSpawns.Length];
        for (int i = 0; i < spawns.Length; i++) spawns[i] = Obj("GhostSpawn0" + (i + 1), GhostSpawns[i].x, GhostSpawns[i].y, overTime.transform).transform;
        foreach (Transform spawn in spawns) spawn.gameObject.Add<Disable>();
        over.SpawnPoint01 = spawns[0]; over.SpawnPoint02 = spawns[1]; over.SpawnPoint03 = spawns[2]; over.SpawnPoint04 = spawns[3];

        // The ShopItem_Random at the shop's end (built with the room) picks from these.
        ShopItem_Random shop = Object.FindObjectOfType<ShopItem_Random>();
        shop.SpawnShopItem = new ShopItem_Random.ShopPickUp { Items = new[] { ShopThing("Heart"), ShopThing("Bombs"), ShopThing("HeartPlus") } };
        shop.SpawnCasino = new ShopItem_Random.ShopPickUp { Items = new[] { ShopThing("Casino") } };
        shop.SpawnElevator = new ShopItem_Random.ShopPickUp { Items = new[] { ShopThing("Elevator") } };
        shop.SpawnSecret = new ShopItem_Random.ShopPickUp { Items = new[] { (GameObject)Resources.Load(LevelPath(PrefabEnum.Chest_Random)) } };
    }

    /// <summary>GameComplete's story: the camera pulls back from the ending and the hero's shadow while the epilogue plays.</summary>
    static void Story()
    {
        StartStory story = UnityEngine.Camera.main.gameObject.Add<StartStory>();
        story.Ending = Sprite("Ending", null, "Idle", "ending");
        story.Shadow = Sprite("Shadow", null, "Idle", "Mag", "Maj", "Hunt", "Drag");
    }

    // ---- trigger pieces, under the parent that holds them ----

    /// <summary>A sign that shows its message, pausing the game, when the player walks in.</summary>
    public static TriggerBoxTrigger MessageBox(Transform parent, float x, float y, string headline, params string[] lines)
    {
        GameObject g = Obj("MessageBox", x, y, parent);
        g.Box(6, 10, true);
        TriggerBoxTrigger box = g.Add<TriggerBoxTrigger>();
        box.ShouldShowMessage = true;
        box.MyGameMessage = new GameMessage { Headline = headline, MessageTextLines = lines };
        box.Image = "";
        return box;
    }

    /// <summary>A key switch that fires every TriggerTarget there is when it is made, once touched.</summary>
    public static TriggerKey KeySwitch(Transform parent, float x, float y)
    {
        GameObject g = Obj("KeySwitch", x, y, parent);
        g.Box(4, 4, true);
        RootSprite(g, "up", "down");
        TriggerKey key = g.Add<TriggerKey>();
        key.MyGameAudio = g.Add<GameAudio>().Blank();
        return key;
    }

    /// <summary>Lava that, once triggered, rises by height in the time and sinks back, over and over.</summary>
    public static LavaTriggerTarget RisingLava(Transform parent, float x, float y, float height, float time)
    {
        GameObject g = Obj("Lava", x, y, parent);
        g.Box(40, 10, true);
        RootSprite(g, "Idle");
        LinearMovement move = g.Add<LinearMovement>();
        move.GotoFirst = Obj("LavaTop", x, y + height, parent);
        move.GotoSecond = Obj("LavaBottom", x, y, parent);
        move.TimeToFirst = move.TimeToSecond = time;
        move.IsMoving = false;
        move.AudioClips = new[] { new MoveAudioClip { Audio = MoveAudioClip.AudioEnum.AudioAtPos1 }, new MoveAudioClip { Audio = MoveAudioClip.AudioEnum.AudioAtPos2 } };
        return g.Add<LavaTriggerTarget>();
    }

    /// <summary>A spawner of count pooled objects (a Gem or a Runner), launched every rate seconds once triggered.</summary>
    public static T Spawner<T>(Transform parent, string prefab, float x, float y, int count, float rate) where T : ObjectSpawnerTriggerTarget
    {
        T s = Obj(prefab + "Spawner", x, y, parent).Add<T>();
        s.ObjectTypeToSpawn = Resources.Load("Prefabs/General/" + prefab);
        s.PoolNum = count;
        s.InitialSpawnTime = s.SpawnRate = rate;
        return s;
    }
}
