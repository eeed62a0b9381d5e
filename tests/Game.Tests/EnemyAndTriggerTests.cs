using System;
using UnityEngine;
using Xunit;

/// <summary>Enemies, hazards, triggers and breakable walls, each in a small scene of its own.</summary>
[Collection("Host")]
public class EnemyAndTriggerTests
{
    /// <summary>Starts scene "T" built by the given code, with empty preferences and the example's prefabs.</summary>
    static readonly System.Collections.Generic.List<string> Log = new System.Collections.Generic.List<string>();
    static void Keep(string line) { Log.Add(line); }

    static void Begin(Action build)
    {
        Log.Clear();
        Debug.Logged -= Keep;
        Debug.Logged += Keep;
        Host.Reset();
        PlayerPrefs.FilePath = null;
        GameStateController.myGameState = new GameState();
        Scenes.Register();
        Host.Scene("T", build);
        Host.Start("T");
    }

    static void NothingThrew()
    {
        Assert.DoesNotContain(Log, l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
    }

    static GameObject Body(string name, float x, float y, float w, float h, bool trigger)
    {
        GameObject g = Scenes.Obj(name, x, y);
        g.Box(w, h, trigger);
        return g;
    }

    [Fact]
    public void BulletsKillASimpleEnemy()
    {
        Begin(() =>
        {
            Body("Enemy", 0, 0, 4, 4, true).Add<SimpleEnemy>().Health = 10;
            for (int i = 0; i < 2; i++)
            {
                GameObject bullet = Body("Bullet", -6 - 4 * i, 0, 1, 1, false);
                bullet.tag = "bullet";
                Rigidbody body = bullet.Add<Rigidbody>();
                body.useGravity = false;
                body.velocity = new Vector3(40, 0, 0);
                WeaponDamage damage = bullet.Add<WeaponDamage>();
                damage.EnemyDamage = 5;
                damage.DestroyOnImpact = true;
                // No critical doubling, so it takes both bullets.
                damage.ChangeOfCritDMg = -1;
            }
        });
        Host.Run(1f);
        Assert.Null(GameObject.Find("Enemy"));
        Assert.Null(GameObject.Find("Bullet"));
        NothingThrew();
    }

    [Fact]
    public void SpikesHurtThePlayerOnContact()
    {
        Player player = null;
        Begin(() =>
        {
            PlayerPrefs.SetInt("heart", 3);
            PlayerPrefs.SetInt("heartCap", 3);
            Scenes.GameCamera();
            Scenes.Hud();
            // The player spawns above the spikes and lands on them after the spawn wait.
            player = Scenes.PlayerRig(0, 12);
            Body("Floor", 0, -1, 40, 2, false);
            Body("Spikes", 0, 0.5f, 10, 1, true).Add<Spikes>();
        });
        Host.Run(0.4f);
        Assert.Equal(3, player.Heart);
        Host.Run(1.5f);
        Assert.Equal(2, player.Heart);
        NothingThrew();
    }

    [Fact]
    public void ATriggerOpensADoorAndLaunchesAPool()
    {
        Begin(() =>
        {
            GameObject door = Body("Door", 10, 0, 2, 6, false);
            door.Add<PackedSprite>();
            DoorTriggerTarget doorTarget = door.Add<DoorTriggerTarget>();
            ObjectSpawnerTriggerTarget spawner = Scenes.Obj("Spawner", 30, 0).Add<ObjectSpawnerTriggerTarget>();
            spawner.ObjectTypeToSpawn = Host.Prefab("Gem", g =>
            {
                g.Box(1, 1, true);
                g.Add<Rigidbody>().useGravity = false;
                g.Add<Collectable>();
            });
            spawner.PoolNum = 2;
            spawner.NumToSpawn = 2;
            spawner.InitialSpawnTime = 0.1f;
            spawner.SpawnRate = 0.1f;
            TriggerBoxTrigger box = Body("TriggerBox", 0, 0, 2, 6, true).Add<TriggerBoxTrigger>();
            box.ActivateTriggerTargets = new TriggerTarget[] { doorTarget, spawner };
            GameObject walker = Body("Walker", -6, 0, 1, 2, false);
            walker.tag = "Player";
            Rigidbody body = walker.Add<Rigidbody>();
            body.useGravity = false;
            body.velocity = new Vector3(10, 0, 0);
        });
        Host.Run(0.2f);
        Assert.NotNull(GameObject.Find("Door"));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Collectable>());
        Host.Run(1.5f);
        Assert.Null(GameObject.Find("Door"));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Collectable>().Length);
        NothingThrew();
    }

    [Fact]
    public void AnEarthExplosionRemovesAnEarthWall()
    {
        Begin(() =>
        {
            Body("EarthWall", 0, 0, 4, 4, false).Add<Earth>();
            Body("RockWall", 6, 0, 4, 4, false).Add<Rock>();
            GameObject blast = Body("Blast", 3, 3, 8, 4, false);
            blast.Add<Rigidbody>().useGravity = false;
            Explosion explosion = blast.Add<Explosion>();
            explosion.Earth = true;
            explosion.ExplosioAni = Host.Prefab("Boom", g => g.Add<PackedSprite>()).GetComponent<PackedSprite>();
        });
        Host.Run(0.2f);
        Assert.Null(GameObject.Find("EarthWall"));
        Assert.NotNull(GameObject.Find("RockWall"));
        NothingThrew();
    }
}
