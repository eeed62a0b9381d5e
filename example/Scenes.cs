// The host's scenes and prefabs: just the objects whose scripts each scene runs, with the values
// their inspector fields would hold. Missing art is a blank placeholder (a sprite with empty
// animations, a material with no texture, a one-second silent clip).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        // The sniper's sight (Laser) sees layers 9 and 11: the walls and the enemies.
        LayerMask.names[8] = "Player"; LayerMask.names[9] = "Wall"; LayerMask.names[10] = "PlayerInvulnerable";
        LayerMask.names[11] = "Enemy"; LayerMask.names[13] = "PlayerDead"; LayerMask.names[14] = "NoCollision";
        Host.Scene("Preloader", Preloader);
        Host.Scene("Logos", Logos);
        Host.Scene("Menu", Menu);
        RegisterGeneralPrefabs();
        RegisterLevelPrefabs();
        RegisterCombatPrefabs();
        RegisterGameScenes();
        RegisterExtras();
    }

    // ---- helpers ----

    public static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    public static T Add<T>(this GameObject g) where T : Component { return g.AddComponent<T>(); }

    /// <summary>A solid or trigger box of the given size.</summary>
    public static BoxCollider Box(this GameObject g, float w, float h, bool trigger)
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.size = new Vector3(w, h, 1);
        b.isTrigger = trigger;
        return b;
    }

    static readonly Type[] artTypes =
    {
        typeof(Renderer), typeof(PackedSprite), typeof(SpriteText), typeof(UIProgressBar), typeof(UISlider),
        typeof(UIPanel), typeof(UIPanelManager), typeof(UIBtnChangePanel), typeof(Light), typeof(AudioSource), typeof(ParticleEmitter)
    };

    /// <summary>
    /// Fills the component's unset art fields with blank placeholders, as the editor's references
    /// would: sprites, texts, bars, panels and lights become children of its object; clips,
    /// materials and textures are blank assets.
    /// </summary>
    public static T Blank<T>(this T c) where T : Component
    {
        BlankFields(c, c.transform);
        return c;
    }

    static void BlankFields(object o, Transform parent)
    {
        foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            object v = f.GetValue(o);
            if (v != null && !f.FieldType.IsArray && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && !f.FieldType.IsValueType) BlankFields(v, parent);
            if (v != null) continue;
            v = Placeholder(f.FieldType, f.Name, parent);
            if (v != null) f.SetValue(o, v);
        }
    }

    static object Placeholder(Type t, string name, Transform parent)
    {
        if (t == typeof(GameObject) && name == "S") return Resources.Load("Prefabs/General/S");
        if (t == typeof(GameObject)) return Host.Prefab("Placeholders/" + name, g => { });
        if (t == typeof(Rigidbody)) return Host.Prefab("Placeholders/" + name, g => g.Add<Rigidbody>().useGravity = false).rigidbody;
        if (!t.IsValueType && !t.IsArray && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
        {
            object made = Activator.CreateInstance(t);
            BlankFields(made, parent);
            return made;
        }
        if (t == typeof(AudioClip)) return new AudioClip(name);
        if (t == typeof(Material)) return new Material { name = name };
        if (t == typeof(MovieTexture)) return new MovieTexture { name = name };
        if (t == typeof(Texture) || t == typeof(Texture2D)) return new Texture2D { name = name };
        if (t == typeof(TextAsset)) return null;
        if (artTypes.Contains(t))
        {
            GameObject g = Obj(name, parent.position.x, parent.position.y, parent);
            if (typeof(Renderer).IsAssignableFrom(t) || typeof(SpriteRoot).IsAssignableFrom(t))
                g.Add<Renderer>().sharedMaterial = new Material { name = name };
            Component made = t == typeof(Renderer) ? g.renderer : g.AddComponent(t);
            return made;
        }
        return null;
    }

    public static PackedSprite Sprite(string name, Transform parent, params string[] animations)
    {
        GameObject g = Obj(name, parent != null ? parent.position.x : 0, parent != null ? parent.position.y : 0, parent);
        g.Add<Renderer>().sharedMaterial = new Material { name = name };
        PackedSprite s = g.Add<PackedSprite>();
        s.animations = animations.Select(a => new SpriteAnimation(a)).ToArray();
        return s;
    }

    static GameObject Camera(float x = 0, float y = 0)
    {
        GameObject cam = Obj("Main Camera", x, y);
        cam.transform.position = new Vector3(x, y, -10);
        cam.tag = "MainCamera";
        cam.Add<Camera>();
        cam.Add<AudioListener>();
        return cam;
    }

    // ---- prefabs ----

    static void RegisterGeneralPrefabs()
    {
        Host.Prefab("Prefabs/General/PersistentSpawnController", g => g.Add<SpawnController>());
        Host.Prefab("Prefabs/General/PersistentController", g =>
        {
            g.Add<AudioSource>();
            g.Add<GameStateController>();
            AudioController audio = g.Add<AudioController>();
            audio.MusicClips = Enum.GetValues(typeof(MusicEnum)).Cast<MusicEnum>()
                .Select(m => new MusicClip { ClipType = m, Clip = new AudioClip(m.ToString()) { length = 60 } }).ToArray();
            g.Add<LevelContainer>();
            g.Add<SoundController>();
            g.Add<AudioSourceSuspendHack>();
        });
        // The prompt that a door, book or cage shows over itself: the Pickup button's letter, E on
        // the keyboard or A on the pad, in particles that go after a moment.
        Host.Prefab("Prefabs/General/S", g =>
        {
            g.Add<ParticleEmitter>();
            g.Add<ParticleRenderer>().sharedMaterial = new Material { name = "S" };
            EorA prompt = g.Add<EorA>();
            prompt.Ematerial = new Material { name = "E" };
            prompt.Amaterial = new Material { name = "A" };
            g.Add<DestroyOverTime>().myTime = 1;
        });
    }

    // ---- scenes ----

    static void Preloader()
    {
        Obj("Preloader").Add<Preloader>();
    }

    static void Logos()
    {
        Camera();
        GameObject logo = Obj("Logo");
        logo.Add<Logos>().mySprite = Sprite("LogoSprite", logo.transform, "zaxis", "evil");
        GameObject movie = Obj("LogoMovie");
        movie.Add<Renderer>().sharedMaterial = new Material { name = "intro" };
        movie.Add<PlaylogoMovie>().Blank();
    }
}
