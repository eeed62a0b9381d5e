// The host's combat pieces for the playing scenes, with the values their inspector fields would
// hold: the player's gun (WeaponSelected) with each weapon's bullets by level, the bomb and its
// explosion, the symbols; the enemies that Enemy_Ran1 (on foot) and Enemy_Ran2 (in the air) pick
// from by floor; the traps; and the ten bosses of the boss rooms, Enemy_Boss01..Enemy_Boss10 (the
// last one the devil with its feet, hands, head and path). These registrations replace the room
// part's Enemy_Ran1 and Enemy_BossNN.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static GameEnum;

public static partial class Scenes
{
    /// <summary>
    /// The player's shots and orbs: they pass through the player, through each other and through
    /// what is on the NoCollision layer.
    /// </summary>
    public const int BulletLayer = 12;

    public static readonly string[] WeaponNames = Enum.GetNames(typeof(WeaponSelected.Weapon));

    /// <summary>A prefab of the combat part, by name.</summary>
    public static GameObject CombatPrefab(string name) { return (GameObject)Resources.Load(CombatPath(name)); }

    static string CombatPath(string name) { return "Prefabs/Combat/" + name; }

    static GameObject CombatThing(string name, Action<GameObject> build) { return Host.Prefab(CombatPath(name), build); }

    /// <summary>A sprite with these animations on the object itself, with its own material.</summary>
    static PackedSprite Look(GameObject g, params string[] animations)
    {
        g.Add<Renderer>().sharedMaterial = new Material { name = g.name };
        PackedSprite s = g.Add<PackedSprite>();
        s.animations = animations.Select(a => new SpriteAnimation(a)).ToArray();
        return s;
    }

    /// <summary>An effect that shows for a moment and goes.</summary>
    static GameObject Effect(string name, float life)
    {
        return CombatThing(name, g =>
        {
            Look(g, "Idle");
            g.Add<DestroyOverTime>().myTime = life;
        });
    }

    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        return Obj(name, parent.transform.position.x + x, parent.transform.position.y + y, parent.transform);
    }

    // ---- the gun ----

    static partial void Weapons(WeaponSelected weapon)
    {
        GameObject gun = weapon.gameObject;
        Vector3 at = gun.transform.position;

        foreach (string name in WeaponNames)
        {
            object slot = typeof(WeaponSelected).GetField(name).GetValue(weapon);
            if (slot == null)
            {
                slot = Activator.CreateInstance(typeof(WeaponSelected).GetField(name).FieldType);
                typeof(WeaponSelected).GetField(name).SetValue(weapon, slot);
            }
            WeaponStats stats = Stats[name];
            Type t = slot.GetType();
            for (int level = 1; level <= 3; level++)
                t.GetField("Bullet0" + level).SetValue(slot, CombatPrefab(name + "0" + level).rigidbody);
            t.GetField("Bullet").SetValue(slot, CombatPrefab(name + "01").rigidbody);
            t.GetField("BulletForce").SetValue(slot, stats.Force);
            t.GetField("CoolDown").SetValue(slot, stats.CoolDown);
            t.GetField("Sound").SetValue(slot, CombatPrefab("GunSound"));
            if (t.GetField("GunFire") != null)
            {
                t.GetField("GunFire").SetValue(slot, CombatPrefab("GunFire"));
                t.GetField("GunSmoke").SetValue(slot, CombatPrefab("GunSmoke"));
            }
        }

        // The two weapon sprites (front and back arm) play "<weapon>", "<weapon>02" or "<weapon>03",
        // and their "Fire" versions.
        string[] anims = WeaponNames.SelectMany(w => new[] { "", "02", "03" }.SelectMany(l => new[] { w + l, w + l + "Fire" })).ToArray();
        weapon.WeaponSprite = Sprite("WeaponSprite", gun.transform, anims);
        weapon.WeaponSprite02 = Sprite("WeaponSprite02", gun.transform, anims);
        weapon.Aim = Sprite("Aim", gun.transform).renderer;
        weapon.Aim02 = Sprite("Aim02", gun.transform).renderer;

        GameObject barrel = Obj("Barrel", at.x, at.y, gun.transform);
        barrel.transform.localPosition = new Vector3(0, 0, 2);
        weapon.Barrel = barrel.transform;
        weapon.Bomber = Obj("Bomber", at.x, at.y, gun.transform);
        weapon.Bomb = CombatPrefab("Bomb").rigidbody;
        weapon.BombForce = 10;

        GameObject particles = Obj("StaffParticles", at.x, at.y, gun.transform);
        weapon.particleEmitter = particles.Add<ParticleEmitter>();
        weapon.particleAnimator = particles.Add<ParticleAnimator>();
        particles.Add<ParticleRenderer>();

        // The sniper's sight: a beam along the aim, off until the Sniper reaches level 2.
        GameObject laser = Obj("Laser", at.x, at.y, gun.transform);
        Laser beam = laser.Add<Laser>();
        beam.thisLaser = laser.Add<LineRenderer>();
        beam.myParent = gun.transform;
        beam.thisTransform = laser.transform;
        weapon.Laser = laser;

        weapon.cursorImage = new Texture2D { name = "Cursor" };
        weapon.Pentagram = CombatPrefab("Pentagram");
        weapon.Satanic = CombatPrefab("Satanic");
        weapon.Ghost = CombatPrefab("Ghost");
        weapon.Eye = CombatPrefab("Eye");
        weapon.SHeart = CombatPrefab("SHeart");
        weapon.Skull = CombatPrefab("Skull");
        weapon.STime = CombatPrefab("STime");
    }

    /// <summary>A weapon's inspector values: force and cool-down of the gun, and its bullets by level.</summary>
    public class WeaponStats
    {
        public float Force, CoolDown;
        public int Range;
        public int[] Damage;
        /// <summary>Sets the flags of the bullet of a level (1 to 3).</summary>
        public Action<WeaponDamage, int> Extra = (d, level) => { };
    }

    public static readonly Dictionary<string, WeaponStats> Stats = new Dictionary<string, WeaponStats>
    {
        ["RedStaff"] = new WeaponStats
        {
            Force = 60, CoolDown = 0.3f, Range = 40, Damage = new[] { 10, 15, 20 },
            // The fire staff's last level sets its target burning.
            Extra = (d, level) => { if (level == 3) { d.Posion = true; d.PosionDMG = 6; d.myDMGprSec = 2; } }
        },
        ["BlueStaff"] = new WeaponStats
        {
            Force = 60, CoolDown = 0.3f, Range = 40, Damage = new[] { 8, 12, 16 },
            // The last level splits off a second, rising bolt when it is fired.
            Extra = (d, level) =>
            {
                if (level == 3)
                {
                    d.ExtraBullet = true; d.OnStart = true; d.NumberOfBullets = 1;
                    d.TheExtraBullet = CombatPrefab("BlueStaff02").rigidbody;
                    d.Angle = new Vector3(0, 0.2f, 1);
                }
            }
        },
        ["PickAxe"] = new WeaponStats
        {
            Force = 40, CoolDown = 0.6f, Range = 25, Damage = new[] { 10, 14, 18 },
            Extra = (d, level) => { d.Earth = true; d.Rock = true; }
        },
        ["Sniper"] = new WeaponStats
        {
            Force = 120, CoolDown = 1f, Range = 100, Damage = new[] { 30, 45, 60 },
            Extra = (d, level) => { d.ChangeOfCritDMg = 2; }
        },
        ["Canon"] = new WeaponStats
        {
            Force = 40, CoolDown = 1f, Range = 50, Damage = new[] { 25, 35, 50 },
            Extra = (d, level) => { d.Earth = true; d.Rock = level == 3; }
        },
        ["MCGun"] = new WeaponStats { Force = 80, CoolDown = 0.1f, Range = 50, Damage = new[] { 3, 4, 6 } },
        ["BubbleGun"] = new WeaponStats
        {
            Force = 30, CoolDown = 0.5f, Range = 20, Damage = new[] { 2, 3, 4 },
            // Bubbles lift what they catch; spent ones drift up and burst.
            Extra = (d, level) =>
            {
                d.bubbleGunBullet = true;
                d.BubbleSprite = CombatPrefab("Bubble");
                d.DestroyAfterTime = true;
                d.TimeToDestroy = 3;
                if (level == 3) { d.Posion = true; d.PosionDMG = 4; d.myDMGprSec = 1; }
            }
        },
        ["IceStaff"] = new WeaponStats
        {
            Force = 60, CoolDown = 0.4f, Range = 40, Damage = new[] { 6, 9, 12 },
            Extra = (d, level) => { d.Freezer = true; d.Freezetime = 1 + level; }
        },
        ["CrossBow"] = new WeaponStats
        {
            Force = 70, CoolDown = 0.5f, Range = 60, Damage = new[] { 12, 18, 24 },
            // Poisoned bolts from level 2.
            Extra = (d, level) => { if (level >= 2) { d.Posion = true; d.PosionDMG = 4 * level; d.myDMGprSec = 2; } }
        },
    };

    static GameObject BulletPrefab(string name, string weapon, int level)
    {
        WeaponStats stats = Stats[weapon];
        return CombatThing(name, g =>
        {
            g.tag = "bullet";
            g.layer = BulletLayer;
            g.Add<Rigidbody>().useGravity = false;
            g.Box(1.5f, 1.5f, true);
            Look(g, "Idle");
            WeaponDamage d = g.Add<WeaponDamage>();
            d.EnemyDamage = stats.Damage[level - 1];
            d.Range = true;
            d.RangeDis = stats.Range;
            d.DestroyOnImpact = true;
            d.Bang = CombatPrefab("Bang");
            d.SelfDestruct = CombatPrefab("Bang");
            stats.Extra(d, level);
        });
    }

    // ---- prefabs ----

    static void RegisterCombatPrefabs()
    {
        LayerMask.names[BulletLayer] = "Bullet";
        foreach (string layer in new[] { "Player", "PlayerInvulnerable", "PlayerDead", "NoCollision", "Bullet" })
            Physics.IgnoreLayerCollision(BulletLayer, LayerMask.NameToLayer(layer));

        // Effects.
        Effect("Bang", 0.3f);
        Effect("GunFire", 0.1f);
        Effect("GunSmoke", 0.5f);
        Effect("Smoke", 1f);
        Effect("Puff", 0.5f);
        Effect("Stomp", 0.5f);
        CombatThing("GunSound", g =>
        {
            AudioSource a = g.Add<AudioSource>();
            a.clip = new AudioClip("Shot") { length = 0.3f };
            a.playOnAwake = true;
            g.Add<GunSound>().thisAudioSource = a;
        });
        CombatThing("Bubble", g => { Look(g, "Idle"); g.Add<BubbleSprite>(); });
        CombatThing("ExplosionAni", g => { Look(g, "Idle"); g.Add<DestroyOverTime>().myTime = 1; });

        // Bullets: three levels a weapon (BlueStaff's second level first: its third splits into it).
        foreach (string weapon in WeaponNames.OrderBy(w => w == "BlueStaff" ? 0 : 1))
            foreach (int level in new[] { 2, 1, 3 })
                BulletPrefab(weapon + "0" + level, weapon, level);

        // The bomb: thrown along the aim, it blows up after two seconds in a blast that breaks
        // earth, vessels and cages, and hurts whoever stands in it.
        CombatThing("BombExplosion", g =>
        {
            g.tag = "bomb";
            // A body that is not kinematic, so the engine sends the blast its collisions with walls
            // and enemies; it reaches as deep as it is wide.
            g.Add<Rigidbody>().useGravity = false;
            g.Add<BoxCollider>().size = new Vector3(16, 16, 16);
            Explosion e = g.Add<Explosion>();
            e.Earth = true;
            e.ExplosioAni = CombatPrefab("ExplosionAni").GetComponent<PackedSprite>();
        });
        CombatThing("Bomb", g =>
        {
            g.tag = "bomb";
            Rigidbody body = g.Add<Rigidbody>();
            body.drag = 1;
            body.freezeRotation = true;
            g.Box(2, 2, false);
            Look(g, "Idle");
            Bomb b = g.Add<Bomb>();
            b.Explosion = CombatPrefab("BombExplosion");
            b.Smoke = CombatPrefab("Smoke");
            b.waitfor = 2;
        });

        // The symbols, used with the Symbol button once ten kills have charged them; each reaches
        // every enemy in the room.
        Symbol("Pentagram", s => { s.Damage = true; s.DmgPoints = 50; });
        Symbol("Satanic", s => { s.Posion = true; s.PosionDmg = 30; s.PosionTime = 5; });
        Symbol("Ghost", s => { s.Fear = true; s.Damage = true; s.DmgPoints = 20; });
        Symbol("Eye", s => { s.Freeze = true; s.FreezeTime = 6; });
        Symbol("SHeart", s => { s.Damage = true; s.DmgPoints = 10; s.Posion = true; s.PosionDmg = 10; s.PosionTime = 2; });
        Symbol("Skull", s => { s.Damage = true; s.DmgPoints = 100; });
        Symbol("STime", s => { s.MoreTime = true; });

        // The protector orb: it follows the player and shoots with the player's fire button.
        GameObject orbShot = CombatThing("OrbShot", g =>
        {
            g.tag = "Protector";
            g.layer = BulletLayer;
            g.Add<Rigidbody>().useGravity = false;
            g.Box(1, 1, true);
            WeaponDamage d = g.Add<WeaponDamage>();
            d.EnemyDamage = 5;
            d.protector = true;
            d.Bang = CombatPrefab("Bang");
            d.DestroyOnImpact = true;
            d.Range = true;
            d.RangeDis = 30;
        });
        Host.Prefab("Prefabs/Protector/Orb", g =>
        {
            Look(g, "Idle");
            OrbShoter orb = g.Add<OrbShoter>();
            orb.Bullet = orbShot.rigidbody;
            orb.Sound = CombatPrefab("GunSound");
        });

        RegisterEnemies();
        RegisterTraps();
        RegisterBosses();
    }

    static void Symbol(string name, Action<Symbol> values)
    {
        CombatThing(name, g =>
        {
            Look(g, "Idle");
            g.Add<DestroyOverTime>().myTime = 2;
            Symbol s = g.Add<Symbol>();
            s.distance = 500;
            values(s);
        });
    }

    // ---- enemies ----

    /// <summary>An enemy's trigger box, which shots and the player's touch meet, on the layer the sniper's sight sees.</summary>
    static void EnemyBox(GameObject g, float size)
    {
        g.tag = "Enemy";
        g.layer = LayerMask.NameToLayer("Enemy");
        g.Box(size, size, true);
    }

    /// <summary>
    /// An enemy's boxes: its trigger box, and the solid box that the bomb's blast collides with.
    /// The solid box lies behind the trigger box, past the depth of the shots and the player
    /// (z = 0), which so meet the trigger box alone.
    /// </summary>
    static void EnemyBoxes(GameObject g, float size)
    {
        EnemyBox(g, size);
        g.Box(size, size, false).center = new Vector3(0, 0, 2);
    }

    /// <summary>A plain enemy body: its boxes carried by a weightless rigidbody, tagged Enemy.</summary>
    static SimpleEnemy EnemyBody(GameObject g, float size, int health)
    {
        Rigidbody body = g.Add<Rigidbody>();
        body.useGravity = false;
        body.freezeRotation = true;
        EnemyBoxes(g, size);
        Look(g, "Idle", "Walk", "Hurt", "Death");
        SimpleEnemy e = g.Add<SimpleEnemy>();
        e.Health = health;
        e.DeathSpawn = CombatPrefab("Puff");
        return e;
    }

    static void RegisterEnemies()
    {
        // On foot: they patrol left and right, turning at whatever is ahead.
        GameObject walker = CombatThing("Walker", g =>
        {
            EnemyBody(g, 5, 20);
            SimpleMoveScript patrol = g.Add<SimpleMoveScript>();
            patrol.LeftRight = true;
            patrol.Speed = 8;
        });
        GameObject brute = CombatThing("Brute", g =>
        {
            EnemyBody(g, 7, 45).TrapImune = true;
            SimpleMoveScript patrol = g.Add<SimpleMoveScript>();
            patrol.LeftRight = true;
            patrol.Speed = 5;
        });
        // In the air: a bat flying between two marks, a blade circling its pivot, a wisp
        // orbiting its base and a phantom on a path that vanishes at the end of it.
        GameObject bat = CombatThing("Bat", g =>
        {
            GameObject first = Child(g, "BatMarkA", -15, 8);
            GameObject second = Child(g, "BatMarkB", 15, 8);
            GameObject body = Child(g, "BatBody", 0, 8);
            EnemyBody(body, 4, 12);
            LinearMovement move = body.Add<LinearMovement>();
            move.GotoFirst = first;
            move.GotoSecond = second;
            move.TimeToFirst = 2;
            move.TimeToSecond = 2;
            move.AudioClips = new[]
            {
                new MoveAudioClip { Audio = MoveAudioClip.AudioEnum.AudioAtPos1 },
                new MoveAudioClip { Audio = MoveAudioClip.AudioEnum.AudioAtPos2 }
            };
        });
        GameObject blade = CombatThing("Blade", g =>
        {
            GameObject body = Child(g, "BladeBody", 8, 0);
            EnemyBody(body, 3, 15).TrapImune = true;
            CircularMovement spin = body.Add<CircularMovement>();
            spin.RotatesAroundSelf = false;
            spin.RotateAngleZ = 360;
            spin.Time = 3;
            spin.LoopType = iTween.LoopType.loop;
            spin.EaseType = iTween.EaseType.linear;
        });
        GameObject wisp = CombatThing("Wisp", g =>
        {
            GameObject body = Child(g, "WispBody", 6, 6);
            EnemyBody(body, 3, 10);
            Rotator orbit = body.Add<Rotator>();
            orbit.BaseTransform = g.transform;
            orbit.speed = 1.5f;
            orbit.radius = new Vector3(6, 0, 0);
        });
        GameObject phantom = CombatThing("Phantom", g =>
        {
            Transform[] points =
            {
                Child(g, "PhantomPoint1", 0, 5).transform, Child(g, "PhantomPoint2", -20, 20).transform,
                Child(g, "PhantomPoint3", 0, 35).transform, Child(g, "PhantomPoint4", 20, 20).transform,
                Child(g, "PhantomPoint5", 0, 5).transform
            };
            GameObject body = Child(g, "PhantomBody", 0, 5);
            EnemyBody(body, 5, 25);
            PathMovement path = body.Add<PathMovement>();
            path.IsMoving = true;
            path.SplineControlPoints = points;
            path.animTime = 12;
            path.DestroyWhenPathComplete = true;
        });

        // Tougher kinds join the pools on the deeper floors.
        GameObject[][] ground = Enumerable.Range(0, 10).Select(f => f < 3 ? new[] { walker } : new[] { walker, brute }).ToArray();
        GameObject[][] air = Enumerable.Range(0, 10).Select(f => f < 2 ? new[] { bat } : f < 5 ? new[] { bat, wisp, blade } : new[] { bat, wisp, blade, phantom }).ToArray();
        RandomEnemies(PrefabEnum.Enemy_Ran1, ground);
        RandomEnemies(PrefabEnum.Enemy_Ran2, air);
    }

    static void RandomEnemies(PrefabEnum type, GameObject[][] pools)
    {
        Host.Prefab(LevelPath(type), g =>
        {
            Enemy1_10_Random s = g.Add<Enemy1_10_Random>();
            s.PrefabType = type;
            s.SpawnEnemyD01 = new Enemy1_10_Random.Enemies01 { Enemy01 = pools[0] };
            s.SpawnEnemyD02 = new Enemy1_10_Random.Enemies02 { Enemy02 = pools[1] };
            s.SpawnEnemyD03 = new Enemy1_10_Random.Enemies03 { Enemy03 = pools[2] };
            s.SpawnEnemyD04 = new Enemy1_10_Random.Enemies04 { Enemy04 = pools[3] };
            s.SpawnEnemyD05 = new Enemy1_10_Random.Enemies05 { Enemy05 = pools[4] };
            s.SpawnEnemyD06 = new Enemy1_10_Random.Enemies06 { Enemy06 = pools[5] };
            s.SpawnEnemyD07 = new Enemy1_10_Random.Enemies07 { Enemy07 = pools[6] };
            s.SpawnEnemyD08 = new Enemy1_10_Random.Enemies08 { Enemy08 = pools[7] };
            s.SpawnEnemyD09 = new Enemy1_10_Random.Enemies09 { Enemy09 = pools[8] };
            s.SpawnEnemyD10 = new Enemy1_10_Random.Enemies10 { Enemy10 = pools[9] };
        });
    }

    /// <summary>An enemy shot: a solid, weightless body that hurts the player it hits and breaks on anything.</summary>
    static GameObject EnemyShot(string name, int range)
    {
        return CombatThing(name, g =>
        {
            Rigidbody body = g.Add<Rigidbody>();
            body.useGravity = false;
            body.freezeRotation = true;
            g.Box(1.5f, 1.5f, false);
            Look(g, "Idle");
            EnemyWeaponDamage d = g.Add<EnemyWeaponDamage>();
            d.DestroyOnImpact = true;
            d.Range = true;
            d.RangeDis = range;
            d.Bang = CombatPrefab("Puff");
            d.BangSprite = true;
        });
    }

    // ---- traps ----

    static void RegisterTraps()
    {
        CombatThing("Spikes", g =>
        {
            g.tag = "Enemy";
            g.Box(8, 2, true);
            Look(g, "Idle");
            g.Add<Spikes>();
        });
        CombatThing("Lava", g =>
        {
            g.Box(10, 4, true);
            Look(g, "Idle");
            g.Add<Lava>();
        });
        // A plate that springs the spikes beside it.
        CombatThing("SpikeTrap", g =>
        {
            GameObject spikes = Child(g, "TrapSpikes", 3, 0);
            spikes.tag = "Enemy";
            spikes.Box(4, 2, true);
            Look(spikes, "Idle");
            SpikeTrap trap = spikes.Add<SpikeTrap>();
            trap.trapDmg = 10;
            trap.TriggerByTouch = true;
            trap.Time = 3;
            Animation pop = spikes.Add<Animation>();
            pop.clip = "SpikesUp";
            pop.playAutomatically = false;
            trap.Spikes = pop;
            trap.myAudio = spikes.Add<AudioSource>();
            trap.myAudio.clip = new AudioClip("SpikesUp");

            GameObject plate = Child(g, "TrapPlate", 0, 0);
            plate.Box(4, 1, true);
            Look(plate, "Idle");
            TrapTrigger trigger = plate.Add<TrapTrigger>();
            trigger.myTrap = trap;
            trigger.Smoke = CombatPrefab("Smoke");
        });
        // A floor block that comes and goes: two seconds solid, one second gone, with spikes
        // inside it for whoever falls in.
        CombatThing("Trap_Diminsion", g =>
        {
            Trap_Diminsion trap = g.Add<Trap_Diminsion>();
            trap.SolidCollider = g.Box(Tile, Tile, false);
            Look(g, "Idle");
            trap.thisRendere = g.renderer;
            GameObject cube = Child(g, "DiminsionCube", 0, 0);
            trap.CubeRendere = cube.Add<Renderer>();
            cube.renderer.sharedMaterial = new Material { name = "DiminsionCube" };
            GameObject spikes = Child(g, "DiminsionSpikes", 0, -1);
            trap.TriggerCollider = spikes.Box(Tile - 2, Tile - 4, true);
            spikes.Add<Spikes>();
        });
        // A web: it slows whoever is caught in it and holds them as a ladder does, fading away in
        // ten seconds.
        CombatThing("Web", g =>
        {
            g.Box(8, 8, true);
            Look(g, "Idle");
            Web web = g.Add<Web>();
            web.slowSpeed = 10;
        });

        // The trap spawner of the rooms: spikes and spike traps from the first floor, webs from the
        // second, lava from the third and the vanishing block from the fifth.
        GameObject[] traps = { (GameObject)Resources.Load("Prefabs/Traps/Spikes"), CombatPrefab("SpikeTrap"), CombatPrefab("Web"), CombatPrefab("Lava"), CombatPrefab("Trap_Diminsion") };
        GameObject[][] pools = Enumerable.Range(0, 10).Select(f => traps.Take(f < 1 ? 2 : f < 2 ? 3 : f < 4 ? 4 : 5).ToArray()).ToArray();
        Level(PrefabEnum.Wall_Trap, g =>
        {
            Trap t = g.Piece<Trap>(PrefabEnum.Wall_Trap);
            t.SpawnTrapD01 = new Trap.Traps01 { Trap01 = pools[0] };
            t.SpawnTrapD02 = new Trap.Traps02 { Trap02 = pools[1] };
            t.SpawnTrapD03 = new Trap.Traps03 { Trap03 = pools[2] };
            t.SpawnTrapD04 = new Trap.Traps04 { Trap04 = pools[3] };
            t.SpawnTrapD05 = new Trap.Traps05 { Trap05 = pools[4] };
            t.SpawnTrapD06 = new Trap.Traps06 { Trap06 = pools[5] };
            t.SpawnTrapD07 = new Trap.Traps07 { Trap07 = pools[6] };
            t.SpawnTrapD08 = new Trap.Traps08 { Trap08 = pools[7] };
            t.SpawnTrapD09 = new Trap.Traps09 { Trap09 = pools[8] };
            t.SpawnTrapD10 = new Trap.Traps10 { Trap10 = pools[9] };
        });
    }

    // ---- bosses ----

    static GameObject KeyPrefab { get { return (GameObject)Resources.Load(LevelPath(PrefabEnum.Key)); } }
    static GameObject GoldPrefab { get { return (GameObject)Resources.Load(LevelPath(PrefabEnum.Pickup_Gold)); } }
    /// <summary>The camera size that the zooming bosses pull TheGame's camera back to.</summary>
    public const int BossZoom = 60;
    static GameObject HitTextPrefab { get { return (GameObject)Resources.Load("Prefabs/General/HitText"); } }

    /// <summary>A boss's body: an enemy's boxes, sprite and the bar and text of its health.</summary>
    static void BossBody(GameObject g, float size)
    {
        EnemyBoxes(g, size);
        Look(g, "Idle", "Attack", "attack", "Hurt", "left", "right", "stop");
    }

    static Shooter BossGun(GameObject boss, string name, float x, float y, float fireRate)
    {
        GameObject g = Child(boss, name, x, y);
        Shooter gun = g.Add<Shooter>();
        gun.thisSprite = Look(g, "Wait", "Shoot", "left", "right");
        gun.myAudioSource = g.Add<AudioSource>();
        gun.myAudioSource.clip = new AudioClip("BossGun");
        gun.Bullet = CombatPrefab("BossShot").rigidbody;
        gun.BulletForce = 30;
        gun.WaitToShot = 0.3f;
        gun.FireRate = fireRate;
        GameObject barrel = Child(g, name + "Barrel", 0, 0);
        barrel.transform.localPosition = new Vector3(0, 0, 2);
        gun.Barrel = barrel.transform;
        return gun;
    }

    /// <summary>A gun that fights on its own: it can be shot down while it takes aim.</summary>
    static GameObject ShootingGun(GameObject boss, string name, float x, float y, bool version05)
    {
        GameObject g = Child(boss, name, x, y);
        // It turns to aim, which would swing a box behind it into its own shots: the trigger box alone.
        EnemyBox(g, 5);
        ShootBoss gun = g.Add<ShootBoss>();
        gun.thisSprite = Look(g, "Wait", "Shoot");
        gun.myAudioSource = g.Add<AudioSource>();
        gun.myAudioSource.clip = new AudioClip("BossGun");
        gun.Health = 60;
        gun.HitSpawn = CombatPrefab("Puff");
        gun.DeathSpawn = CombatPrefab("Smoke");
        gun.Bullet = CombatPrefab("BossShot").rigidbody;
        gun.BulletForce = 30;
        gun.WaitToShot = 1.5f;
        gun.WaitToShotNext = 1;
        gun.BossGun = true;
        gun.BossScript05 = version05;
        GameObject barrel = Child(g, name + "Barrel", 0, 0);
        barrel.transform.localPosition = new Vector3(0, 0, 3);
        gun.Barrel = barrel.transform;
        gun.Blank();
        return g;
    }

    static void RegisterBosses()
    {
        EnemyShot("BossShot", 80);
        // A boss's hit shows a number that rises and goes.
        Host.Prefab("Prefabs/General/HitText", g =>
        {
            g.Add<SpriteText>().Text = "1";
            g.Add<HitText>();
        });
        // A boss's end: time runs at half speed for a moment, with the music's pitch lowered.
        GameObject bossDeath = CombatThing("BossDeath", g =>
        {
            Look(g, "Idle");
            g.Box(12, 12, true);
            g.Add<BossKill>();
            g.Add<DestroyOverTime>().myTime = 3;
        });
        GameObject walker = CombatPrefab("Walker");
        GameObject bat = CombatPrefab("Bat");
        GameObject wisp = CombatPrefab("Wisp");

        // Floor 1: a stationary boss with a gun that aims at the player. After its taunt it calls
        // three walkers and takes the ladders away until it dies.
        Host.Prefab(LevelPath(PrefabEnum.Enemy_Boss01), g =>
        {
            BossBody(g, 12);
            BossScriptNoMovement b = g.Add<BossScriptNoMovement>();
            b.Health = 300;
            b.Wait = true;
            b.StartPauseWait = 2;
            b.TimeToWait = 4;
            b.ShakeOnMove = true;
            b.Minions = 3;
            b.Spawn = walker;
            b.Gun = BossGun(g, "BossGun", 0, 9, 2);
            b.Taunt01 = "You shall not pass!";
            b.Taunt02 = "Come closer...";
            NoMovementDrops(b, bossDeath);
        });

        // Floor 2: two guns fire in turn; once both are shot down the boss walks and can be hurt.
        Host.Prefab(LevelPath(PrefabEnum.Enemy_Boss02), g => GunBoss02(g, bossDeath, walker, 500, 2));
        // Floor 8: the same with four guns.
        Host.Prefab(LevelPath(PrefabEnum.Enemy_Boss08A), g => GunBoss02(g, bossDeath, walker, 1200, 4));

        // Floor 3: a walker boss; freezing slows it and poison drains it.
        Host.Prefab(LevelPath(PrefabEnum.Enemy_Boss03), g =>
        {
            BossBody(g, 12);
            BossScript b = g.Add<BossScript>();
            b.Health = 700;
            b.Speed = 10;
            b.StartPauseWait = 2;
            b.Minions = 2;
            b.Spawn = walker;
            b.SpawnTime = 10;
            b.RayDis = 10;
            b.KeyDrop = KeyPrefab;
            b.OneUpDrop = GoldPrefab;
            b.DeathSpawn = bossDeath;
            b.HitSpawn = HitTextPrefab;
            b.Blank();
        });

        // Floor 4: a flier on the four points of its path, resting at each end while bats come out.
        Host.Prefab(LevelPath(PrefabEnum.Enemy_Boss04), g =>
        {
            Transform[] points = PathPoints(g, new Vector2(-50, 20), new Vector2(-10, 40), new Vector2(30, 20), new Vector2(-10, 10));
            GameObject body = Child(g, "Flier", 0, 20);
            BossBody(body, 10);
            BossScriptNoMovement b = body.Add<BossScriptNoMovement>();
            b.Health = 3500;
            SimpleMoveOnPathScript move = body.Add<SimpleMoveOnPathScript>();
            move.animTime = 4;
            move.WaitAndShoot = 2;
            move.TripsBeforeGoingMiddle = 2;
            move.SplineControlPointsRight = new Transform[3];
            move.SplineControlPointsLeft = new Transform[3];
            move.SplineControlPointsMiddleRight = new Transform[2];
            move.SplineControlPointsMiddleLeft = new Transform[2];
            move.WaitSpawn = bat;
            move.EnemySpawn = walker;
            NoMovementDrops(b, bossDeath);
        });

        // Floors 5 and 9: guns in a row that fire in random turns.
        Host.Prefab(LevelPath(PrefabEnum.Enemy_Boss05), g => GunBoss05(g, bossDeath, walker, 800, 3));
        Host.Prefab(LevelPath(PrefabEnum.Enemy_Boss09), g => GunBoss05(g, bossDeath, wisp, 1500, 4));

        // Floor 6: a boss behind two guns that fire together, with waves of bats.
        Host.Prefab(LevelPath(PrefabEnum.Enemy_Boss06), g =>
        {
            BossBody(g, 12);
            BossScriptVersion03 b = g.Add<BossScriptVersion03>();
            b.Health = 1000;
            b.StartPauseWait = 2;
            b.Guns = new[] { BossGun(g, "LeftGun", -8, 10, 2), BossGun(g, "RightGun", 8, 10, 2.5f) };
            b.Minions = 2;
            b.Spawn = bat;
            b.SpawnTime = 10;
            b.Taunt01 = "Burn!";
            b.KeyDrop = KeyPrefab;
            b.OneUpDrop = GoldPrefab;
            b.DeathSpawn = bossDeath;
            b.HitSpawn = HitTextPrefab;
            b.Blank();
        });

        // Floor 7: a boss that leaps at the player and lets walkers loose where it lands.
        Host.Prefab(LevelPath(PrefabEnum.Enemy_Boss07), g =>
        {
            BossBody(g, 12);
            BossScriptVersion04 b = g.Add<BossScriptVersion04>();
            b.Health = 1200;
            b.StartPauseWait = 2;
            b.TimeToWait = 2;
            b.JumpTime = 1;
            b.JumpHeight = 15;
            b.JumpDistance = 30;
            b.Minions = 1;
            b.Spawn = walker;
            b.KeyDrop = KeyPrefab;
            b.OneUpDrop = GoldPrefab;
            b.DeathSpawn = bossDeath;
            b.HitSpawn = HitTextPrefab;
            b.Blank();
        });

        // Floor 10: the devil, flying its loop over the room while his feet stomp, his hands
        // sweep the floor, or his head comes down.
        Host.Prefab(LevelPath(PrefabEnum.Enemy_Boss10), Devil);
    }

    static void NoMovementDrops(BossScriptNoMovement b, GameObject bossDeath)
    {
        b.Zoom = true;
        b.ZoomValue = BossZoom;
        b.KeyDrop = KeyPrefab;
        b.OneUpDrop = GoldPrefab;
        b.DeathSpawn = bossDeath;
        b.HitSpawn = HitTextPrefab;
        b.Blank();
    }

    /// <summary>Path01, Path02, ... under the prefab, at these offsets from it, as the path scripts find them by name.</summary>
    static Transform[] PathPoints(GameObject g, params Vector2[] at)
    {
        return at.Select((p, i) => Child(g, "Path0" + (i + 1), p.x, p.y).Add<GizmoDraw>().transform).ToArray();
    }

    static void GunBoss02(GameObject g, GameObject bossDeath, GameObject minion, int health, int guns)
    {
        BossBody(g, 12);
        SimpleMoveScript walk = g.Add<SimpleMoveScript>();
        walk.LeftRight = true;
        walk.Speed = 10;
        walk.enabled = false;
        BossScriptVersion02 b = g.Add<BossScriptVersion02>();
        b.Zoom = true;
        b.ZoomValue = BossZoom;
        b.Health = health;
        b.Speed = 10;
        b.Minions = 2;
        b.Spawn = minion;
        b.ChosenGun = new BossScriptVersion02.Guns
        {
            Gun = Enumerable.Range(0, guns).Select(i => ShootingGun(g, "Gun" + (i + 1), -15 + 30f * i / Math.Max(1, guns - 1), 14, false)).ToArray()
        };
        b.KeyDrop = KeyPrefab;
        b.OneUpDrop = GoldPrefab;
        b.DeathSpawn = bossDeath;
        b.HitSpawn = HitTextPrefab;
        b.Blank();
    }

    static void GunBoss05(GameObject g, GameObject bossDeath, GameObject minion, int health, int guns)
    {
        BossBody(g, 12);
        BossScriptVersion05 b = g.Add<BossScriptVersion05>();
        b.Zoom = true;
        b.ZoomValue = BossZoom;
        b.Health = health;
        b.Speed = 10;
        b.Minions = 2;
        b.Spawn = minion;
        b.ChosenGun = new BossScriptVersion05.Guns
        {
            Gun = Enumerable.Range(0, guns).Select(i => ShootingGun(g, "Gun" + (i + 1), -20 + 40f * i / Math.Max(1, guns - 1), 16, true)).ToArray()
        };
        b.KeyDrop = KeyPrefab;
        b.OneUpDrop = GoldPrefab;
        b.DeathSpawn = bossDeath;
        b.HitSpawn = HitTextPrefab;
        b.Blank();
    }

    /// <summary>Where Boss10's room puts the devil's prefab; its hands wait outside the room's walls.</summary>
    const float DevilRoomX = 60;

    static void Devil(GameObject g)
    {
        PathPoints(g, new Vector2(-30, 40), new Vector2(0, 50), new Vector2(30, 40), new Vector2(30, 15), new Vector2(-60, 15), new Vector2(-60, 40));

        GameObject devil = Child(g, "Devil", -30, 40);
        BossBody(devil, 14);
        BossScriptNoMovement b = devil.Add<BossScriptNoMovement>();
        b.ImTheDevil = true;
        b.Health = 5000;
        SimpleMoveOnPathDevilScript move = devil.Add<SimpleMoveOnPathDevilScript>();
        move.animTime = 4;
        move.WaitAndShoot = 2;
        move.TripsBeforeGoingMiddle = 2;
        move.SplineControlPointsRight = new Transform[7];
        move.SplineControlPointsLeft = new Transform[7];
        move.SplineControlPointsMiddleRight = new Transform[2];
        move.SplineControlPointsMiddleLeft = new Transform[2];
        move.WaitSpawn = CombatPrefab("Bat");
        move.EnemySpawn = CombatPrefab("Walker");
        move.StartAniTime = 1;
        GameObject head = Child(devil, "Head", 0, 9);
        Look(head, "Idle");
        head.Add<Head>();
        NoMovementDrops(b, CombatPrefab("BossDeath"));

        // The feet wait high above the room and stomp down to the floor; the hands wait outside
        // the walls and sweep in along the floor.
        Foot[] feet = new[] { -40f, 20f }.Select((x, i) =>
        {
            GameObject f = Child(g, "Foot" + (i + 1), x, 214);
            // It hurts through myCollider, its trigger box, which is only switched on while it
            // rests on the floor.
            Foot foot = f.Add<Foot>();
            foot.myCollider = f.Box(14, 16, true);
            foot.mySprite = Look(f, "Idle", "1");
            foot.DownVal = 8;
            foot.timeDown = 0.5f;
            foot.timeUp = 1;
            foot.ShakeOnMove = true;
            foot.Stomp = CombatPrefab("Stomp");
            return foot;
        }).ToArray();
        Hand[] hands = new[] { new { Out = -90, In = 40 }, new { Out = 150, In = 20 } }.Select((h, i) =>
        {
            GameObject o = Child(g, "Hand" + (i + 1), h.Out - DevilRoomX, -2);
            Look(o, "Idle");
            o.Box(10, 6, true);
            Hand hand = o.Add<Hand>();
            hand.inVal = h.In;
            hand.outVal = h.Out;
            hand.timeUp = 1.5f;
            hand.timeDown = 1;
            hand.ShakeOnMove = true;
            return hand;
        }).ToArray();

        DevilControl control = Child(g, "DevilControl", 0, 0).Add<DevilControl>();
        control.PrefabType = PrefabEnum.DevilControl;
        control.ThisFoot = new DevilControl.Feet { Foot = feet };
        control.ThisHand = new DevilControl.Hands { Hand = hands };
        control.HowManyStomps = 3;
        control.HowManySweeps = 3;
        control.headTime = 10;
        b.myControl = control;
    }
}
