// Rooms: TheGame's RoomLoader picks the room by the saved level, spawns its JSON from the
// level prefabs, restyles it by floor, and the random spawners replace themselves.
using System.Linq;
using JsonFx.Json;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class RoomTests
{
    /// <summary>Starts the game in TheGame (level 0, empty preferences) with its first frame played.</summary>
    static void Begin()
    {
        Game.Start("TheGame");
        Host.Step(Program.Frame);
    }

    /// <summary>Saves the level and loads TheGame: the scene is built at the end of the first frame, the room in the second.</summary>
    static RoomLoader Enter(int level)
    {
        PlayerPrefs.SetInt("level", level);
        Application.LoadLevel("TheGame");
        Host.Step(Program.Frame);
        Host.Step(Program.Frame);
        return Game.Find<RoomLoader>();
    }

    static int[] SavedPicks()
    {
        return Enumerable.Range(1, 9).Select(i => PlayerPrefs.GetInt("level00" + i, -1)).ToArray();
    }

    static void NothingThrew()
    {
        string thrown = Game.Log.FirstOrDefault(l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
        Assert.True(thrown == null, thrown);
    }

    [Fact]
    public void TheSavedLevelChoosesTheRoomAndSpawnsItsObjects()
    {
        Begin();

        Assert.Equal("Tutorial", Enter(0).RoomToLoad.name);

        RoomLoader room = Enter(11);
        int[] picks = SavedPicks();
        Assert.Equal(Enumerable.Range(0, 9), picks.OrderBy(i => i));
        Assert.Equal(room.Rooms.Room[picks[0]].name, room.RoomToLoad.name);

        room = Enter(15);
        Assert.Equal(room.Rooms.Room[picks[4]].name, room.RoomToLoad.name);
        // Each object of the room's JSON is a clone of its level prefab, at its position.
        RoomData data = JsonReader.Deserialize<RoomData>(room.RoomToLoad.text);
        var listed = data.ObjectsToSpawn.Select(o => o.PrefabType + " " + o.GetVector3()).OrderBy(s => s);
        var spawned = GameObject.Find("Walls").transform.Cast<Transform>().Select(t => t.name.Replace("(Clone)", "") + " " + t.position).OrderBy(s => s);
        Assert.Equal(listed, spawned);

        // The last boss keeps the floor's picks; a floor's own boss forgets them.
        Assert.Equal("Boss10", Enter(100).RoomToLoad.name);
        Assert.Equal(picks, SavedPicks());
        Assert.Equal("Boss02", Enter(20).RoomToLoad.name);
        Assert.NotNull(GameObject.Find("Enemy_Boss02(Clone)"));
        Assert.All(SavedPicks(), p => Assert.Equal(-1, p));

        // Floor 7 draws a tileset for each piece, so its walls differ.
        Enter(71);
        Assert.True(GameObject.Find("Walls").transform.Cast<Transform>().Where(t => t.name == "Wall_Casttle(Clone)")
            .Select(t => t.GetComponent<PackedSprite>().defaultAnim).Distinct().Count() > 1);

        Enter(101);
        Assert.Equal("GameComplete", Application.loadedLevelName);
        NothingThrew();
    }

    [Theory]
    // A boss room keeps the look of the floor it closes.
    [InlineData(20, "Mat02", 0.4f, 0.7f, 0.99f, 1)]
    [InlineData(21, "Mat03", 1f, 0.92f, 0.016f, 2)]
    // The last boss keeps floor 9's tiles.
    [InlineData(100, "Mat10", 1f, 0.6f, 0.2f, 9)]
    public void TheFloorRestylesBackgroundTorchesAndTiles(int level, string background, float r, float g, float b, int frame)
    {
        Begin();

        RoomLoader room = Enter(level);

        Assert.Equal(background, room.backGround.sharedMaterial.name);
        Torch[] torches = Object.FindObjectsOfType<Torch>();
        Assert.NotEmpty(torches);
        foreach (Torch torch in torches)
        {
            Assert.Equal(new Color(r, g, b, 1), torch.GetComponentInChildren<Light>().color);
            Assert.Equal(Scenes.FloorAnims[frame], torch.GetComponent<PackedSprite>().CurrentAnim);
        }
        Assert.All(GameObject.Find("Walls").transform.Cast<Transform>().Where(t => t.name == "Wall_Casttle(Clone)"),
            t => Assert.Equal(frame, t.GetComponent<PackedSprite>().defaultAnim));
    }

    static T Spawner<T>(GameEnum.PrefabEnum type) where T : Component
    {
        return ((GameObject)Resources.Load("Prefabs/LevelPrefabs/" + type)).GetComponent<T>();
    }

    /// <summary>A clone of one of the pool's prefabs stands (near) where its spawner was.</summary>
    static void PlacedOneOf(GameObject[] pool, Vector3 at)
    {
        string[] names = pool.Select(p => p.name + "(Clone)").ToArray();
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.parent == null && names.Contains(t.name) && (t.position - at).magnitude < 3);
    }

    [Fact]
    public void RandomSpawnersPlaceOneOfTheirPrefabs()
    {
        Begin();
        PlayerPrefs.SetInt("level005", 0);
        Enter(15);
        Game.Run(0.1f);

        // Room01 on floor 1: an enemy spawner at (85, 5), a trap at (-25, 3), a chest at (-40, 5), a vessel at (15, 3).
        Assert.Empty(Object.FindObjectsOfType<Enemy1_10_Random>());
        Assert.Empty(Object.FindObjectsOfType<Trap>());
        Assert.Empty(Object.FindObjectsOfType<Chest_Random>());
        PlacedOneOf(Spawner<Enemy1_10_Random>(GameEnum.PrefabEnum.Enemy_Ran1).SpawnEnemyD02.Enemy02, new Vector3(85, 5, 0));
        PlacedOneOf(Spawner<Trap>(GameEnum.PrefabEnum.Wall_Trap).SpawnTrapD02.Trap02, new Vector3(-25, 3, 0));
        PlacedOneOf(Spawner<Chest_Random>(GameEnum.PrefabEnum.Chest_Random).SpawnWeapon.Chests, new Vector3(-40, 5, 0));

        Pickup_Random vessel = Assert.Single(Object.FindObjectsOfType<Pickup_Random>());
        Assert.Contains(vessel.Vessel.CurrentAnim, vessel.Vessel.animations.Select(a => a.name));
        GameObject bullet = Scenes.Obj("Bullet", 15, 3);
        bullet.tag = "bullet";
        bullet.Add<Rigidbody>().useGravity = false;
        bullet.Box(1, 1, true);
        Game.Run(0.1f);

        Assert.Empty(Object.FindObjectsOfType<Pickup_Random>());
        Pickup_Random drops = Spawner<Pickup_Random>(GameEnum.PrefabEnum.Pickup_Random);
        PlacedOneOf(drops.SpawnPickup.Pickup.Concat(new[] { drops.Gold }).ToArray(), new Vector3(15, 3, 0));
        NothingThrew();
    }
}
