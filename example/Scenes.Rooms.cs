// The host's rooms for TheGame: the RoomLoader with its background, materials and the room JSON
// (src/Rooms, copied beside the program into Rooms/), the shop's far end that a ShopDoor leads to,
// and the level prefabs that RoomLoader instantiates from Prefabs/LevelPrefabs/<PrefabEnum name>,
// with the trap and treasure prefabs that the random spawners pick from (the enemies, the other
// traps with their spawner, and the bosses are in Scenes.Combat.cs).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using static GameEnum;
using static ItemPickUp;

public static partial class Scenes
{
    /// <summary>The folder beside the program that holds the rooms' JSON.</summary>
    public static string RoomsFolder { get { return Path.Combine(AppContext.BaseDirectory, "Rooms"); } }

    /// <summary>A room's JSON as the TextAsset the editor would hold, named after its file.</summary>
    public static TextAsset RoomAsset(string name)
    {
        return new TextAsset(name, File.ReadAllText(Path.Combine(RoomsFolder, name + ".json")));
    }

    public const int OrdinaryRooms = 9, BossRooms = 10;

    /// <summary>Tileset animations, one a floor (index 0 the tutorial), that RoomLoader picks by floor.</summary>
    public static readonly string[] FloorAnims = Enumerable.Range(0, 10).Select(i => "Floor" + i.ToString("00")).ToArray();

    public const float Tile = 10;

    static partial void Room(Player player)
    {
        GameObject bg = Obj("Background", 30, 30);
        bg.transform.position = new Vector3(30, 30, 50);
        bg.Add<Renderer>().sharedMaterial = new Material { name = "Background" };

        RoomLoader loader = Obj("RoomLoader").Add<RoomLoader>();
        loader.backGround = bg.renderer;
        for (int i = 1; i <= 10; i++)
            typeof(RoomLoader).GetField("Mat" + i.ToString("00")).SetValue(loader, new Material { name = "Mat" + i.ToString("00") });
        loader.Tutorial = RoomAsset("Tutorial");
        loader.Rooms = new RoomLoader.Rooms1_10
        {
            Room = Enumerable.Range(1, OrdinaryRooms).Select(i => RoomAsset("Room" + i.ToString("00"))).ToArray()
        };
        loader.BossFights = new RoomLoader.BossFight1_10
        {
            Bossfight = Enumerable.Range(1, BossRooms).Select(i => RoomAsset("Boss" + i.ToString("00"))).ToArray()
        };

        ShopEnd();
    }

    /// <summary>
    /// The far end of a ShopDoor, off to the side of the room: the exit tagged Shop that the door
    /// finds, a floor to stand on, and the ShopItem_Random that fills the shop.
    /// </summary>
    static void ShopEnd()
    {
        const float x = 300, y = 5;
        GameObject exit = Obj("ShopExit", x, y);
        exit.tag = "Shop";
        RootSprite(exit, "Idle", "Open", "Closed");
        exit.Add<AudioSource>();
        exit.Box(8, 10, true);
        exit.Add<ShopDoorExit>().Blank();
        for (float fx = x - 40; fx <= x + 40; fx += Tile)
            Obj("ShopFloor", fx, -5).Box(Tile, Tile, false);
        Obj("ShopItems", x + 20, y).Add<ShopItem_Random>().Blank();
    }

    // ---- level prefabs ----

    static string LevelPath(PrefabEnum type) { return "Prefabs/LevelPrefabs/" + type; }

    static GameObject Level(PrefabEnum type, Action<GameObject> build) { return Host.Prefab(LevelPath(type), build); }

    /// <summary>Adds the game's component for a level piece and records its PrefabType when it is a LevelPrefab.</summary>
    static T Piece<T>(this GameObject g, PrefabEnum type) where T : Component
    {
        T c = g.Add<T>();
        LevelPrefab piece = c as LevelPrefab;
        if (piece != null) piece.PrefabType = type;
        return c;
    }

    /// <summary>A heart, bomb, weapon or upgrade the player walks into; a shop's good has its price.</summary>
    static ItemPickUp Item(GameObject g, ItemEnum item, int amount = 1, int price = 0)
    {
        g.layer = LayerMask.NameToLayer("NoCollision");
        g.Box(4, 4, true);
        RootSprite(g, "Idle");
        ItemPickUp i = g.Add<ItemPickUp>();
        i.Item = item;
        i.Amount = amount;
        i.Price = price;
        return i;
    }

    /// <summary>A sprite on the object itself, as RoomLoader restyles with GetComponent.</summary>
    static PackedSprite RootSprite(GameObject g, params string[] animations)
    {
        g.Add<Renderer>().sharedMaterial = new Material { name = g.name };
        PackedSprite s = g.Add<PackedSprite>();
        s.animations = animations.Select(a => new SpriteAnimation(a)).ToArray();
        return s;
    }

    /// <summary>A child light; flickering ones (windows, chandeliers) carry the animation that RoomLoader stops.</summary>
    static Light ChildLight(GameObject g, Color color, bool flicker)
    {
        GameObject l = Obj(g.name + "Light", 0, 0, g.transform);
        Light light = l.Add<Light>();
        light.color = color;
        light.intensity = 1.5f;
        if (flicker) l.Add<Animation>().clip = "Flicker";
        return light;
    }

    /// <summary>Points the component's unset GameAudio fields at its object's GameAudio.</summary>
    static T WithAudio<T>(T c) where T : Component
    {
        foreach (var f in c.GetType().GetFields().Where(f => f.FieldType == typeof(GameAudio) && f.GetValue(c) == null))
            f.SetValue(c, c.GetComponent<GameAudio>());
        return c;
    }

    static readonly Color FlameOrange = new Color(1f, 0.6f, 0.2f, 1f);

    static void RegisterLevelPrefabs()
    {
        // The things the random spawners pick from.
        Host.Prefab("Prefabs/Traps/Spikes", g =>
        {
            g.tag = "Enemy";
            g.Box(8, 4, true);
            RootSprite(g, "Idle");
            g.Add<Spikes>().Blank();
        });
        // What chests hold: a weapon or an upgrade.
        GameObject[] weapons = WeaponNames.Select(w => Host.Prefab("Prefabs/Pickups/" + w, g => Item(g, ItemEnum.Weapon).WeaponName = w)).ToArray();
        GameObject[] upgrades = new[] { ItemEnum.BulletSize, ItemEnum.DamageUp, ItemEnum.RangeUp, ItemEnum.LevelUp }
            .Select(u => Host.Prefab("Prefabs/Pickups/" + u, g => Item(g, u))).ToArray();

        // A wall's crumble: eight bits of rubble flung out round it (the spray is turned a quarter
        // round, so they fly across the room), with the pointer drawn for the moment it lasts.
        GameObject rubble = Host.Prefab("Prefabs/Effects/Rubble", g =>
        {
            g.Add<Rigidbody>();
            RootSprite(g, "Idle");
            g.Add<DestroyOverTime>().myTime = 1;
        });
        GameObject crumble = Host.Prefab("Prefabs/Effects/Crumble", g =>
        {
            g.Add<DestroyOverTime>().myTime = 1;
            g.Add<Curser>().cursorImage = new Texture2D { name = "Cursor" };
            GameObject spray = Obj("Spray", 0, 0, g.transform);
            spray.transform.localRotation = Quaternion.Euler(0, 90, 0);
            DebriExplosion debris = spray.Add<DebriExplosion>();
            debris.TheExtraBullet = rubble.rigidbody;
            debris.bulletforce = 20;
        });

        // Tiles and walls: solid ten-unit blocks.
        Level(PrefabEnum.Wall_Casttle, g =>
        {
            g.tag = "outerwall";
            g.layer = LayerMask.NameToLayer("Wall");
            g.Box(Tile, Tile, false);
            RootSprite(g, FloorAnims);
        });
        Level(PrefabEnum.Wall_Earth, g =>
        {
            g.tag = "wall";
            g.layer = LayerMask.NameToLayer("Wall");
            g.Box(Tile, Tile, false);
            RootSprite(g, FloorAnims);
            g.Add<GameAudio>().Blank();
            WithAudio(g.Piece<Earth>(PrefabEnum.Wall_Earth)).Explosion = crumble;
        });
        Level(PrefabEnum.Wall_Rock, g =>
        {
            g.tag = "wall";
            g.layer = LayerMask.NameToLayer("Wall");
            g.Box(Tile, Tile, false);
            RootSprite(g, FloorAnims);
            g.Add<GameAudio>().Blank();
            WithAudio(g.Piece<Rock>(PrefabEnum.Wall_Rock)).Explosion = crumble;
        });
        Level(PrefabEnum.Wall_DisW, g =>
        {
            g.tag = "wall";
            g.layer = LayerMask.NameToLayer("Wall");
            g.Box(Tile, Tile, false);
            RootSprite(g, FloorAnims);
            DisWall wall = g.Piece<DisWall>(PrefabEnum.Wall_DisW);
            wall.MyGameAudio = g.Add<GameAudio>().Blank();
            wall.Explosion = crumble;
            wall.Blank();
        });

        // Doors, key and ladder: triggers the player walks into.
        Level(PrefabEnum.StartDoor, g => RootSprite(g, "Idle", "Open"));
        Level(PrefabEnum.EndDoor, g =>
        {
            g.layer = LayerMask.NameToLayer("NoCollision");
            g.Box(8, Tile, true);
            LevelComplete door = g.Piece<LevelComplete>(PrefabEnum.EndDoor);
            door.DoorSprite = RootSprite(g, "Idle", "Free", "Close");
            door.Open = false;
            door.AnimTime = 1;
            door.Blank();
        });
        Level(PrefabEnum.Key, g =>
        {
            g.layer = LayerMask.NameToLayer("NoCollision");
            g.tag = "Key";
            g.Box(4, 4, true);
            Key k = g.Piece<Key>(PrefabEnum.Key);
            k.KeySprite = RootSprite(g, "Idle");
            k.AnimTime = 1;
            k.Blank();
        });
        Level(PrefabEnum.Ladder, g =>
        {
            g.layer = LayerMask.NameToLayer("NoCollision");
            g.tag = "Ladder";
            g.Box(4, Tile, true);
            RootSprite(g, FloorAnims);
            g.Piece<Ladder>(PrefabEnum.Ladder);
        });
        Level(PrefabEnum.ShopDoor, g =>
        {
            g.layer = LayerMask.NameToLayer("NoCollision");
            g.tag = "ShopDoor";
            g.Box(8, Tile, true);
            g.Add<AudioSource>();
            ShopDoor door = g.Piece<ShopDoor>(PrefabEnum.ShopDoor);
            door.DoorSprite = RootSprite(g, "Idle", "Casino", "Elevator", "SecretRoom", "Closed");
            door.AnimTime = 1;
            door.FadeInTime = 1;
            door.FadeOutTime = 1;
            door.Blank();
        });

        // Lights and decoration, restyled by floor.
        Level(PrefabEnum.Torch, g =>
        {
            g.Piece<Torch>(PrefabEnum.Torch);
            RootSprite(g, FloorAnims);
            ChildLight(g, FlameOrange, false);
        });
        Level(PrefabEnum.Window, g =>
        {
            g.Piece<Window>(PrefabEnum.Window);
            RootSprite(g, FloorAnims);
            g.Add<AudioSource>().loop = true;
            ChildLight(g, new Color(0.7f, 0.8f, 1f, 1f), true);
        });
        Level(PrefabEnum.Chandelier, g =>
        {
            g.Piece<Chandelier>(PrefabEnum.Chandelier);
            RootSprite(g, FloorAnims);
            g.Add<AudioSource>().loop = true;
            ChildLight(g, FlameOrange, true);
        });
        Level(PrefabEnum.FirePlace, g =>
        {
            g.Piece<FirePlace>(PrefabEnum.FirePlace);
            RootSprite(g, FloorAnims);
            ChildLight(g, FlameOrange, false);
            // Its crackle fades in while the player is by it; what comes near has its sounds and
            // sparks turned on.
            g.Box(10, 10, true);
            GameAudio audio = g.Add<GameAudio>().Blank();
            audio.IsInitiallyActive = false;
            SoundArea area = g.Add<SoundArea>();
            area.myGameAudio = audio;
            area.Sound = MusicEnum.CasinoInferno;
            area.FadeInTime = 1;
            area.FadeOutTime = 1;
            g.Add<SoundTriggerCollider>();
        });
        Level(PrefabEnum.Cell, g => { g.Piece<Cell>(PrefabEnum.Cell); RootSprite(g, FloorAnims); });
        Level(PrefabEnum.PilarTop, g => { g.Piece<PilarTop>(PrefabEnum.PilarTop); RootSprite(g, FloorAnims); });
        Level(PrefabEnum.PilarMiddle, g => { g.Piece<PilarMiddle>(PrefabEnum.PilarMiddle); RootSprite(g, FloorAnims); });
        Level(PrefabEnum.PilarButtom, g => { g.Piece<PilarButtom>(PrefabEnum.PilarButtom); RootSprite(g, FloorAnims); });
        Level(PrefabEnum.PilarDestroyed, g => { g.Piece<PilarDestroyed>(PrefabEnum.PilarDestroyed); RootSprite(g, FloorAnims); });

        // Gold, and the random spawners that replace themselves with one of their prefabs.
        GameObject gold = Level(PrefabEnum.Pickup_Gold, g =>
        {
            g.layer = LayerMask.NameToLayer("NoCollision");
            g.Box(4, 4, true);
            RootSprite(g, "Idle");
            g.Piece<GoldPickUp>(PrefabEnum.Pickup_Gold).Blank().Nuggets = 1;
        });
        GameObject heart = Level(PrefabEnum.Pickup_Heart, g => Item(g, ItemEnum.Heart).PrefabType = PrefabEnum.Pickup_Heart);
        GameObject bomb = Level(PrefabEnum.Pickup_Bomb, g => Item(g, ItemEnum.Bomb).PrefabType = PrefabEnum.Pickup_Bomb);
        Level(PrefabEnum.Chest_Random, g =>
        {
            Chest_Random c = g.Piece<Chest_Random>(PrefabEnum.Chest_Random);
            c.Chance = 1;
            c.SpawnWeapon = new Chest_Random.WeaponsPickUp { Chests = weapons.Concat(upgrades).ToArray() };
        });
        Level(PrefabEnum.Pickup_Random, g =>
        {
            g.Box(4, 6, true);
            Pickup_Random p = g.Piece<Pickup_Random>(PrefabEnum.Pickup_Random);
            p.Vessel = RootSprite(g, "Vase", "Pot", "Jar");
            p.Gold = gold;
            p.SpawnPickup = new Pickup_Random.PickupPickUp { Pickup = new[] { heart, bomb } };
            p.Blank();
        });

    }
}
