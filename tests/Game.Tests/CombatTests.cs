using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Weapons, enemies and traps, and bosses: each played once in TheGame, then the rules they rest
/// on in a small arena with the host's player and prefabs.
/// </summary>
[Collection("Host")]
public class CombatTests
{
    // ---- set-up ----

    /// <summary>The saved character the scene loads with; the gamepad aims (1 = gamepad).</summary>
    static void Save(int level, string weapon, string symbol = "", float symbolCharge = 0)
    {
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("heart", 10);
        PlayerPrefs.SetInt("heartCap", 10);
        PlayerPrefs.SetInt("bombs", 3);
        PlayerPrefs.SetString("weapon", weapon);
        PlayerPrefs.SetInt("WeaponLevel", 1);
        PlayerPrefs.SetString("Symbol", symbol);
        PlayerPrefs.SetFloat("SymbolCharge", symbolCharge);
        PlayerPrefs.SetInt("Controller", 1);
    }

    /// <summary>TheGame at a level, run until the player has control.</summary>
    static Player TheGame(int level, string weapon, string symbol = "", float symbolCharge = 0, int extraDamage = 0)
    {
        Random.seed = 7;
        Game.Start("Preloader");
        Save(level, weapon, symbol, symbolCharge);
        PlayerPrefs.SetInt("ExtraDamage", extraDamage);
        Application.LoadLevel("TheGame");
        Game.Run(0.6f);
        return Game.Find<Player>();
    }

    /// <summary>A floor with the camera, the HUD and the player at (0, 3), and whatever the test adds.</summary>
    static Player Arena(string weapon, Action add = null)
    {
        Random.seed = 7;
        Game.Start("Preloader");
        Save(1, weapon);
        Host.Scene("Arena", () =>
        {
            Scenes.GameCamera();
            Scenes.Hud();
            Scenes.PlayerRig(0, 3);
            Scenes.Obj("Floor", 0, -5).Box(300, 10, false);
            if (add != null) add();
        });
        Application.LoadLevel("Arena");
        Game.Run(0.6f);
        return Game.Find<Player>();
    }

    static GameObject Put(string combatPrefab, float x, float y)
    {
        return (GameObject)Object.Instantiate(Scenes.CombatPrefab(combatPrefab), new Vector3(x, y, 0), Quaternion.identity);
    }

    static GameObject PutLevel(GameEnum.PrefabEnum type, float x, float y)
    {
        return (GameObject)Object.Instantiate(Resources.Load("Prefabs/LevelPrefabs/" + type), new Vector3(x, y, 0), Quaternion.identity);
    }

    /// <summary>Turns the gamepad's right stick; the gun keeps the aim when it is let go.</summary>
    static void Aim(float x, float y)
    {
        Input.SetAxis("HorizontalR", x);
        Input.SetAxis("VerticalR", y);
        Game.Run(0.05f);
        Input.SetAxis("HorizontalR", 0);
        Input.SetAxis("VerticalR", 0);
    }

    static void Press(string button)
    {
        Input.SetButton(button, true);
        Host.Step(Program.Frame);
        Input.SetButton(button, false);
    }

    /// <summary>Holds Fire1 for the time and counts the shots the gun fires.</summary>
    static int HoldFire(WeaponSelected gun, float seconds)
    {
        int shots = 0;
        WeaponDamage last = gun.cloneBulletScript;
        Input.SetButton("Fire1", true);
        float end = Time.time + seconds;
        while (Time.time < end - 1e-4f)
        {
            Host.Step(Program.Frame);
            if (gun.cloneBulletScript != last) { shots++; last = gun.cloneBulletScript; }
        }
        Input.SetButton("Fire1", false);
        return shots;
    }

    static T[] All<T>() where T : Object { return Object.FindObjectsOfType<T>(); }

    static void NothingThrew()
    {
        Assert.DoesNotContain(Game.Log, l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
    }

    // ---- weapons ----

    [Fact]
    public void TheGunShootsAlongTheAimBombsBreakWhatTheyReachAndTheSymbolHitsEveryEnemy()
    {
        Player player = TheGame(0, "BlueStaff", "Pentagram", 1);
        WeaponSelected gun = player.Weapon;
        GuiController hud = Game.Find<GuiController>();
        GameObject wall = PutLevel(GameEnum.PrefabEnum.Wall_Earth, -17, 5), rock = PutLevel(GameEnum.PrefabEnum.Wall_Rock, -12, 13);
        GameObject vessel = PutLevel(GameEnum.PrefabEnum.Pickup_Random, -9, 3);
        SimpleEnemy[] enemies = { Put("Walker", -30, 45).GetComponent<SimpleEnemy>(), Put("Walker", 80, 45).GetComponent<SimpleEnemy>() };

        // Shooting up: one bolt at once, the next only after the cool-down.
        Aim(0, 1);
        Assert.Equal(1, HoldFire(gun, 0.25f));
        WeaponDamage bolt = All<WeaponDamage>().Single();
        Assert.Equal("BlueStaff01(Clone)", bolt.name);
        Assert.Equal(new Vector3(0, 60, 0), bolt.rigidbody.velocity);
        Assert.Equal(1, HoldFire(gun, 0.1f));

        // A bomb thrown left: it breaks the vessel, which leaves its drop, and blows up the earth wall but not the rock.
        Aim(-1, 0);
        Press("Fire2");
        Assert.Equal("2", hud.GUI_Bombs.Text);
        Game.Run(2.2f);
        Assert.True(wall == null && vessel == null && rock != null);
        Assert.Contains(All<Consumable>(), g => Math.Abs(g.transform.position.x + 9) < 0.1f);

        // The charged Pentagram reaches both enemies, wherever they are; their deaths charge it again.
        Assert.True(gun.GotSymbol);
        Press("Symbol");
        Game.Run(0.1f);
        Assert.All(enemies, e => Assert.True(e == null));
        Assert.False(gun.GotSymbol);
        Assert.Equal("Pentagram", hud.Symbol.CurrentAnim);
        Assert.Equal(0.2f, hud.SymbolCharge.Value, 3);
        NothingThrew();
    }

    [Fact]
    public void CoolDownAndBombCountLimitTheGun()
    {
        WeaponSelected gun = Arena("BlueStaff").Weapon;
        GuiController hud = Game.Find<GuiController>();
        Aim(0, 1);
        // 0.3 s between BlueStaff shots.
        Assert.Equal(4, HoldFire(gun, 1f));

        // Bombs: one each 0.8 s at most, none when they run out; paying with bombs does not check.
        gun.UpdateBombs(-2);
        Assert.Equal("1", hud.GUI_Bombs.Text);
        Press("Fire2");
        Game.Run(1);
        Press("Fire2");
        Assert.Single(All<Bomb>());
        Assert.Equal(0, gun.Bombs);
        gun.UpdateBombs(2);
        Game.Run(2);
        Press("Fire2");
        Game.Run(0.4f);
        Press("Fire2");
        Assert.Single(All<Bomb>());
        Game.Run(0.5f);
        Press("Fire2");
        Assert.Equal(2, All<Bomb>().Length);
        gun.PayWithBombs();
        Assert.Equal("-1", hud.GUI_Bombs.Text);
        NothingThrew();
    }

    [Fact]
    public void UpgradesChangeTheShotAndShowOnTheHud()
    {
        WeaponSelected gun = Arena("BlueStaff").Weapon;
        GuiController hud = Game.Find<GuiController>();
        Assert.Equal("BlueStaff", hud.Gun.CurrentAnim);
        Assert.False(hud.BulletSize.renderer.enabled);

        gun.ChangeWeapon("IceStaff");
        gun.setLevelUp();
        gun.setBulletSize(1);
        gun.setBulletSize(2);
        gun.setDamageUp();
        gun.setRangeUp();
        Assert.Equal(new[] { "IceStaff02", "2", "1", "+5", "+10" },
            new[] { hud.Gun.CurrentAnim, hud.WeaponLevelText.Text, hud.BulletSizeText.Text, hud.BulletDmgText.Text, hud.BulletRangeText.Text });
        Assert.True(hud.BulletSize.renderer.enabled);
        Aim(0, 1);
        HoldFire(gun, 0.05f);
        WeaponDamage shot = gun.cloneBulletScript;
        Assert.Equal("IceStaff02(Clone)", shot.name);
        Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), shot.transform.localScale);
        Assert.Equal(40 + 10, shot.RangeDis);
        Assert.True(shot.Freezer);
        Assert.Equal("IceStaff02Fire", gun.WeaponSprite.CurrentAnim);

        // Size stops at 4; the Sniper's sight comes with level 2; a reset takes it all back.
        for (int i = 0; i < 5; i++) gun.setBulletSize(1);
        Assert.Equal(4, gun.bulletSize);
        gun.ChangeWeapon("Sniper");
        Assert.True(gun.Laser.active);
        gun.resetUpgrades();
        Assert.False(gun.Laser.active);
        Assert.Equal(new[] { "1", "Sniper01" }, new[] { hud.WeaponLevelText.Text, gun.Sniper.Bullet.name });
        Assert.False(hud.BulletDmg.renderer.enabled);
        gun.setLevelUp();
        Assert.True(gun.Laser.active);
        NothingThrew();
    }

    [Fact]
    public void ACriticalHitDoublesTheDamageWithItsUpgrade()
    {
        WeaponSelected gun = Arena("Sniper").Weapon;
        gun.setDamageUp();
        Aim(0, 1);
        // The roll is 0 to 9: a chance of 9 always doubles, -1 never does.
        Scenes.CombatPrefab("Sniper01").GetComponent<WeaponDamage>().ChangeOfCritDMg = 9;
        HoldFire(gun, 0.05f);
        Game.Run(0.05f);
        Assert.Equal((30 + 5) * 2, gun.cloneBulletScript.EnemyDamage);
        Game.Run(1);
        Scenes.CombatPrefab("Sniper01").GetComponent<WeaponDamage>().ChangeOfCritDMg = -1;
        HoldFire(gun, 0.05f);
        Game.Run(0.05f);
        Assert.Equal(30 + 5, gun.cloneBulletScript.EnemyDamage);
        NothingThrew();
    }

    // ---- enemies and traps ----

    [Fact]
    public void AnEnemyHurtsThePlayerOnContactAndDiesToItsShots()
    {
        Player player = TheGame(0, "BlueStaff");
        PutLevel(GameEnum.PrefabEnum.Enemy_Ran1, -12, 3);
        Game.Run(0.05f);
        SimpleEnemy walker = All<SimpleEnemy>().Single();
        Assert.Equal("Walker(Clone)", walker.name);

        // Walking into it costs a heart, and its push carries the player back away from it.
        Input.SetAxis("Horizontal", -1);
        Game.Run(0.6f);
        Input.SetAxis("Horizontal", 0);
        Assert.Equal(9, player.Heart);
        Assert.True(player.transform.position.x > walker.transform.position.x + 10);

        // Three bolts take its 20 health; its death charges the symbol.
        Aim(-1, 0);
        Assert.Equal(20, walker.Health);
        HoldFire(player.Weapon, 1.2f);
        Game.Run(0.3f);
        Assert.True(walker == null);
        Assert.Equal(1, PlayerPrefs.GetInt("SymbolEnemyCharge"));
        NothingThrew();
    }

    [Fact]
    public void ShotsFreezePoisonAndBubbleAnEnemyAsTheWeaponSays()
    {
        SimpleEnemy left = null, right = null, up = null;
        WeaponSelected gun = Arena("IceStaff", () =>
        {
            left = Put("Walker", -20, 3).GetComponent<SimpleEnemy>();
            right = Put("Brute", 25, 3).GetComponent<SimpleEnemy>();
            up = Put("Walker", 0, 22).GetComponent<SimpleEnemy>();
            foreach (SimpleEnemy e in new[] { left, right, up }) e.GetComponent<SimpleMoveScript>().LeftRight = false;
        }).Weapon;
        SimpleMoveScript leftMove = left.GetComponent<SimpleMoveScript>();
        left.GetComponent<SimpleMoveScript>().LeftRight = true;

        // Ice: stopped and blue for its 2 s, then on its way again.
        Aim(-1, 0);
        HoldFire(gun, 0.05f);
        Game.Run(0.4f);
        Assert.Equal(0, leftMove.Speed);
        Assert.Equal(Color.blue, left.renderer.material.color);
        Game.Run(2);
        Assert.Equal(8, leftMove.Speed);
        Assert.Equal(Color.white, left.renderer.material.color);

        // A level 2 crossbow bolt: its hit, then 8 poison at 2 a second.
        gun.ChangeWeapon("CrossBow");
        gun.setLevelUp();
        Aim(1, 0);
        HoldFire(gun, 0.05f);
        Game.Run(0.5f);
        int hit = right.Health;
        Assert.True(hit < 45);
        Assert.Equal(Color.green, right.renderer.material.color);
        Game.Run(1);
        Assert.Equal(hit - 2, right.Health);
        Game.Run(4);
        Assert.Equal(hit - 8, right.Health);
        Assert.Equal(Color.white, right.renderer.material.color);

        // A bubble lifts the enemy away.
        gun.ChangeWeapon("BubbleGun");
        Aim(0, 1);
        HoldFire(gun, 0.05f);
        Game.Run(0.6f);
        Assert.True(up.InBubble);
        float y = up.transform.position.y;
        Game.Run(0.5f);
        Assert.Equal(y + 10, up.transform.position.y, 0);
        NothingThrew();
    }

    [Fact]
    public void SpikesSpikeTrapAndTheDimensionTrapHurtThePlayer()
    {
        SpikeTrap trap = null;
        Player player = Arena("BlueStaff", () =>
        {
            Put("Spikes", 40, 1);
            trap = Put("SpikeTrap", 80, 0.5f).GetComponentInChildren<SpikeTrap>();
            Put("Trap_Diminsion", 160, 5);
            Scenes.Obj("Pit", 160, -5).Box(20, 10, false);
        });
        int hearts = player.Heart;
        foreach (float x in new[] { 40f, 80f })
        {
            player.transform.position = new Vector3(x, 3, 0);
            Game.Run(3.3f);
            Assert.Equal(--hearts, player.Heart);
        }
        Assert.True(trap.Spikes.isPlaying);

        // The dimension block, solid for 2 s of every 3 and now 1.2 s into them, holds the player, then drops it onto its spikes.
        player.transform.position = new Vector3(160, 13, 0);
        Game.Run(0.5f);
        Assert.Equal(hearts, player.Heart);
        Game.Run(1.6f);
        Assert.Equal(hearts - 1, player.Heart);
        NothingThrew();
    }

    [Fact]
    public void AWebSlowsThePlayerUntilItLeavesOrTheWebWithers()
    {
        Web web = null;
        Player player = Arena("BlueStaff", () => web = Put("Web", -10, 3).GetComponent<Web>());
        PlatformerController body = player.myPlatformerController;
        Input.SetAxis("Horizontal", -1);
        Game.Run(0.2f);
        Assert.Equal(10, body.movement.walkSpeed);
        Assert.True(body.onLadder);
        Game.Run(2);
        Input.SetAxis("Horizontal", 0);
        Assert.True(player.transform.position.x < -16);
        Assert.Equal(35, body.movement.walkSpeed);
        Game.Run(0.3f);
        Assert.False(body.onLadder);

        // Caught again, the player gets the speed back when the web is gone after five fadings.
        player.transform.position = new Vector3(-10, 3, 0);
        Game.Run(0.5f);
        Assert.Equal(10, body.movement.walkSpeed);
        Game.Run(8);
        Assert.True(web == null);
        Assert.Equal(35, body.movement.walkSpeed);
        NothingThrew();
    }

    [Fact]
    public void EnemiesMoveAlongTheirPaths()
    {
        Arena("BlueStaff");
        Transform bat = Put("Bat", 0, 30).transform.Find("BatBody");
        GameObject blade = Put("Blade", 50, 30);
        GameObject wisp = Put("Wisp", -50, 30);
        GameObject phantom = Put("Phantom", 100, 10);
        Transform flier = PutLevel(GameEnum.PrefabEnum.Enemy_Boss04, 200, 6).transform.Find("Flier");
        Game.Run(1);
        // The bat reaches its first mark in half of its 2 s (it starts halfway), then turns back.
        Assert.InRange(bat.position.x, -15.5f, -14.5f);
        Game.Run(1);
        Assert.InRange(bat.position.x, -2, 2);
        // The blade circles its pivot, the wisp its base, each at its radius.
        Transform bladeBody = blade.transform.Find("BladeBody");
        Assert.Equal(8, Vector3.Distance(bladeBody.position, blade.transform.position), 1);
        Assert.True(Math.Abs(bladeBody.position.y - 30) > 1);
        Transform wispBody = wisp.transform.Find("WispBody");
        Assert.Equal(6, Vector3.Distance(wispBody.position, wisp.transform.position), 1);
        // The flier flies its right leg, Path01 to Path03, in 4 s and rests at its end.
        Assert.InRange(flier.position.x, GameObject.Find("Path01").transform.position.x + 10, GameObject.Find("Path03").transform.position.x - 10);
        Game.Run(2.2f);
        Assert.Equal(GameObject.Find("Path03").transform.position.x, flier.position.x, 0);
        // The phantom's path takes 12 s; at its end it is gone.
        Assert.NotNull(phantom.transform.Find("PhantomBody"));
        Game.Run(8);
        Assert.Null(phantom.transform.Find("PhantomBody"));
        NothingThrew();
    }

    // ---- bosses ----

    [Fact]
    public void TheFirstBossFightsBackAndFallsOpeningTheWayOn()
    {
        Player player = TheGame(10, "RedStaff");
        BossScriptNoMovement boss = Game.Find<BossScriptNoMovement>();
        Collider[] ladders = All<Ladder>().Select(l => l.collider).ToArray();
        Assert.Equal("300", boss.HealthWrite.Text);

        // The player collects the gold in the way and opens fire to the right.
        Input.SetAxis("Horizontal", 1);
        Game.Run(0.7f);
        Input.SetAxis("Horizontal", 0);
        Input.SetButton("Fire1", true);
        Game.Run(2.5f);
        Assert.True(boss.Health < 300);
        Assert.Equal(boss.Health.ToString(), boss.HealthWrite.Text);
        Assert.Equal(boss.Health / 300f, boss.HealthBar.Value, 3);
        Assert.Equal("You shall not pass!", boss.Speak.Text);
        // After its taunt it has called its walkers, fired its gun and taken the ladders away.
        Game.Run(3.5f);
        Assert.True(boss != null);
        Assert.Equal("Come closer...", boss.Speak.Text);
        Assert.True(PlayerPrefs.GetInt("SymbolEnemyCharge") + All<SimpleEnemy>().Length >= 3);
        Assert.True(player.Heart < 10);
        Assert.All(ladders, l => Assert.False(l.enabled));

        // It falls in a slow frame of several physics steps, and drops and counts once.
        while (boss != null && Time.time < 25) Host.Step(boss.Dead ? 0.1f : Program.Frame);
        Input.SetButton("Fire1", false);
        Assert.True(boss == null);
        Assert.Equal(1, PlayerPrefs.GetInt("BossKilled"));
        Assert.Single(All<Key>());
        Assert.All(ladders, l => Assert.True(l.enabled));
        Game.Run(0.1f);
        Assert.Equal(0.5f, Time.timeScale);
        Game.Run(4.5f);
        Assert.Equal(1f, Time.timeScale);

        // The key it dropped opens the door on.
        Assert.False(Game.Find<LevelComplete>().Open);
        Input.SetAxis("Horizontal", 1);
        Game.Run(2f);
        Assert.True(Game.Find<LevelComplete>().Open);
        NothingThrew();
    }

    /// <summary>A player's shot from one point at another, as the gun would fire it.</summary>
    static WeaponDamage Shoot(string bullet, Vector3 from, Vector3 at)
    {
        GameObject shot = (GameObject)Object.Instantiate(Scenes.CombatPrefab(bullet), from, Quaternion.identity);
        shot.rigidbody.velocity = (at - from).normalized * 60;
        return shot.GetComponent<WeaponDamage>();
    }

    [Fact]
    public void AGunBossOpensUpOnlyWhenItsGunsAreDown()
    {
        Player player = Arena("BlueStaff");
        // Sniper shots always double here: 60, a gun's whole health.
        Scenes.CombatPrefab("Sniper01").GetComponent<WeaponDamage>().ChangeOfCritDMg = 9;
        BossScriptVersion02 boss = PutLevel(GameEnum.PrefabEnum.Enemy_Boss02, 60, 6).GetComponent<BossScriptVersion02>();
        ShootBoss[] guns = boss.GetComponentsInChildren(typeof(ShootBoss)).Cast<ShootBoss>().ToArray();
        Game.Run(0.1f);
        // One gun takes aim and can be hit until its shot leaves; the other cannot, nor can the boss.
        ShootBoss open = guns.Single(g => g.TakeDmg), shut = guns.Single(g => !g.TakeDmg);
        Shoot("Sniper01", shut.transform.position + new Vector3(0, 20, 0), shut.transform.position);
        Shoot("Sniper01", new Vector3(30, 6, 0), boss.transform.position);
        Game.Run(0.6f);
        Assert.Equal(60, shut.Health);
        Assert.Equal(500, boss.Health);
        // The open gun fires at the player 1.5 s after taking aim.
        Game.Run(1);
        Assert.Single(All<EnemyWeaponDamage>(), s => s.name == "BossShot(Clone)");
        foreach (ShootBoss gun in new[] { open, shut })
        {
            while (!gun.TakeDmg && Time.time < 20) Host.Step(Program.Frame);
            Shoot("Sniper01", gun.transform.position + new Vector3(0, 20, 0), gun.transform.position);
            Game.Run(0.5f);
            Assert.True(gun == null);
        }
        Assert.Equal(2, boss.DeadGuns);
        Assert.True(boss.canTakeDamage);
        Assert.True(boss.GetComponent<SimpleMoveScript>().enabled);
        Shoot("Sniper01", boss.transform.position + new Vector3(0, 30, 0), boss.transform.position);
        Game.Run(0.6f);
        Assert.Equal(440, boss.Health);
        Assert.Equal(440 / 500f, boss.HealthBar.Value, 3);
        Assert.Equal("440", boss.HealthWrite.Text);
        // Minions come in waves now, 3 s after the last gun fell.
        Game.Run(3);
        Assert.NotEmpty(All<SimpleEnemy>());

        // On both kinds of gun boss a gun shot down ends its turn: the others fire one at a time,
        // and once all are down two minions come every 4 s.
        GameObject last = boss.gameObject;
        foreach (GameEnum.PrefabEnum kind in new[] { GameEnum.PrefabEnum.Enemy_Boss08A, GameEnum.PrefabEnum.Enemy_Boss05 })
        {
            Object.Destroy(last);
            player.Heart = 50;
            Game.Run(0.1f);
            last = PutLevel(kind, 60, 6);
            ShootBoss[] row = last.GetComponentsInChildren(typeof(ShootBoss)).Cast<ShootBoss>().ToArray();
            foreach (ShootBoss gun in row)
            {
                for (; !gun.TakeDmg && Time.time < 300; Host.Step(Program.Frame))
                    Assert.True(row.Count(g => g != null && g.TakeDmg) <= 1);
                Shoot("Sniper01", gun.transform.position + new Vector3(0, 20, 0), gun.transform.position);
                Game.Run(0.5f);
                Assert.True(gun == null);
            }
            int minions = All<SimpleEnemy>().Length;
            Game.Run(8);
            Assert.Equal(4, All<SimpleEnemy>().Length - minions);
        }
        NothingThrew();
    }

    [Fact]
    public void ABossFreezesAndIsPoisonedForATenthOfTheShotsTime()
    {
        Arena("BlueStaff");
        Scenes.CombatPrefab("IceStaff01").GetComponent<WeaponDamage>().ChangeOfCritDMg = -1;
        Scenes.CombatPrefab("CrossBow02").GetComponent<WeaponDamage>().ChangeOfCritDMg = -1;
        BossScript boss = PutLevel(GameEnum.PrefabEnum.Enemy_Boss03, 60, 6).GetComponent<BossScript>();
        Game.Run(2.5f);
        // The ice shot's 2 s freeze lasts 0.2 s on a boss and takes a tenth of its speed.
        Shoot("IceStaff01", boss.transform.position + new Vector3(0, 20, 0), boss.transform.position);
        while (boss.Health == 700) Host.Step(Program.Frame);
        Assert.Equal(9, boss.Speed);
        Game.Run(0.25f);
        Assert.Equal(10, boss.Speed);
        // A poisoned bolt's 8 poison lasts 8 s on a boss, which loses 1 health a physics step for the
        // first 0.1 s of every 0.22 s: about 23 a second.
        Shoot("CrossBow02", boss.transform.position + new Vector3(0, 20, 0), boss.transform.position);
        int before = boss.Health;
        while (boss.Health == before) Host.Step(Program.Frame);
        int hit = boss.Health;
        Game.Run(1.1f);
        Assert.InRange(hit - boss.Health, 20, 28);
        Game.Run(7.5f);
        int after = boss.Health;
        Game.Run(1);
        Assert.Equal(after, boss.Health);
        NothingThrew();
    }

    [Fact]
    public void TheDevilStompsSweepsAndComesDownUntilItsEndMusic()
    {
        Player player = Arena("BlueStaff");
        Scenes.CombatPrefab("Sniper01").GetComponent<WeaponDamage>().ChangeOfCritDMg = 9;
        GameObject fight = PutLevel(GameEnum.PrefabEnum.Enemy_Boss10, 60, 6);
        BossScriptNoMovement devil = fight.GetComponentInChildren<BossScriptNoMovement>();
        DevilControl control = fight.GetComponentInChildren<DevilControl>();
        AudioController music = Game.Find<AudioController>();
        player.transform.position = new Vector3(20, 3, 0);
        player.Heart = 50;
        Foot[] feet = fight.GetComponentsInChildren(typeof(Foot)).Cast<Foot>().ToArray();
        Hand[] hands = fight.GetComponentsInChildren(typeof(Hand)).Cast<Hand>().ToArray();
        var seen = new System.Collections.Generic.HashSet<string>();
        float lowestFoot = 220, nearestHand = 150;
        Vector3 devilStart = devil.transform.position;
        bool devilFlew = false;
        // Each phase has its music; the run goes on 12 s after the last one has started. A phase
        // picked again stomps or sweeps no faster, and a landed foot hurts the player under it and
        // pushes him nowhere.
        float end = 120;
        int stomps = 0, sweeps = 0;
        bool hurtUnderFoot = false;
        float lowestPlayer = 3;
        while (Time.time < end)
        {
            if (seen.Count == 3 && end == 120) end = Time.time + 12;
            int heart = player.Heart;
            Host.Step(Program.Frame);
            hurtUnderFoot |= feet[0].myCollider.enabled && player.Heart < heart;
            lowestPlayer = Math.Min(lowestPlayer, player.transform.position.y);
            stomps = Math.Max(stomps, control.FootCount);
            sweeps = Math.Max(sweeps, control.HandCount);
            if (music.audio.clip != null && music.audio.clip.name.StartsWith("Satan")) seen.Add(music.audio.clip.name);
            lowestFoot = Math.Min(lowestFoot, feet.Min(f => f.transform.position.y));
            nearestHand = Math.Min(nearestHand, hands.Min(h => Math.Abs(h.transform.position.x - 30)));
            devilFlew |= (devil.transform.position - devilStart).magnitude > 5;
        }
        Assert.Equal(new[] { "Satan14", "Satan30", "Satan6" }, seen.OrderBy(n => n));
        Assert.Equal(8, lowestFoot, 1);
        Assert.InRange(nearestHand, 0, 11);
        Assert.True(devilFlew);
        Assert.InRange(stomps, 6, 7);
        Assert.InRange(sweeps, 5, 6);
        Assert.True(hurtUnderFoot);
        Assert.InRange(lowestPlayer, 2, 4);
        Assert.Equal("Arena", Application.loadedLevelName);

        // It can be hurt while it rests at the ends of its flight; below 1500 health its end music
        // starts, once, and stays.
        while (!devil.CanTakeDammage && Time.time < 200) Host.Step(Program.Frame);
        devil.Health = 1510;
        Shoot("Sniper01", devil.transform.position + new Vector3(0, -3, 0), devil.transform.position);
        Game.Run(1);
        Assert.Equal(1450, devil.Health);
        Assert.False(control.ShouldChangeMusic);
        Assert.Equal("ThemeBossFight10", music.audio.clip.name);
        Game.Run(15);
        Assert.Equal("ThemeBossFight10", music.audio.clip.name);
        NothingThrew();
    }

    [Fact]
    public void APathBossFliesFasterAtOrBelow3000Health()
    {
        Arena("BlueStaff");
        SimpleMoveOnPathScript strong = PutLevel(GameEnum.PrefabEnum.Enemy_Boss04, 200, 6).GetComponentInChildren<SimpleMoveOnPathScript>();
        SimpleMoveOnPathScript weak = PutLevel(GameEnum.PrefabEnum.Enemy_Boss04, 300, 6).GetComponentInChildren<SimpleMoveOnPathScript>();
        weak.GetComponent<BossScriptNoMovement>().Health = 3000;
        strong.GetComponent<BossScriptNoMovement>().Health = 3001;
        // Two trips to the sides and one to the middle, each 4 s with 2 s rests, before it counts again.
        Game.Run(17);
        Assert.Equal(4, weak.animTime);
        Game.Run(2);
        Assert.Equal(2, weak.animTime);
        Assert.Equal(4, strong.animTime);
        NothingThrew();
    }
}

