// Stand-in for the engine's audio, rendering, lights, cameras, particles, movies, GUI and the web
// download (UnityEngine). They hold their values and state; nothing is drawn or heard.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds the clip plays; the host's blank clips last one second unless it says otherwise.</summary>
        public float length = 1;
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }

    public enum AudioRolloffMode { Linear }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool playOnAwake = true;
        public float minDistance = 1, maxDistance = 500;
        public AudioRolloffMode rolloffMode;
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;
        [NonSerialized] AudioClip startedClip;

        /// <summary>Plays until stopped when looping, else for the clip's length.</summary>
        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null || clip != startedClip) return false;
                if (!loop && Time.unscaledTime - startedAt >= clip.length / Math.Max(Math.Abs(pitch), 0.01f)) playing = false;
                return playing;
            }
        }
        /// <summary>A play-on-awake source plays the clip it has as it awakes.</summary>
        internal override void Awoken() { if (playOnAwake && enabled && clip != null) Play(); }
        internal override void Disabled() { Stop(); }
        public void Play() { playing = true; startedAt = Time.unscaledTime; startedClip = clip; }
        public void Stop() { playing = false; }
        /// <summary>Plays the clip on a new "One shot audio" object at the position, removed when the clip ends.</summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume)
        {
            GameObject g = new GameObject("One shot audio");
            g.transform.position = position;
            AudioSource s = g.AddComponent<AudioSource>();
            s.clip = c; s.volume = volume; s.Play();
            Destroy(g, c.length);
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class Texture : Object
    {
        public int width = 32, height = 32;
    }
    public class Texture2D : Texture { }

    /// <summary>A movie that plays for its duration, or round and round when looping.</summary>
    public class MovieTexture : Texture
    {
        public bool loop;
        public float duration = 2;
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;
        public bool isPlaying
        {
            get
            {
                if (playing && !loop && Time.unscaledTime - startedAt >= duration) playing = false;
                return playing;
            }
        }
        public void Play() { playing = true; startedAt = Time.unscaledTime; }
        public void Stop() { playing = false; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = Vector2.one;
        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; name = source.name; }
        public void SetColor(string property, Color c) { if (property == "_Color") color = c; }
        public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized] bool ownMaterial;
        /// <summary>The renderer's own copy of its material, made on first use, as in the engine.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); }
                ownMaterial = true;
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = true; }
        }
    }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 p) { positions[index] = p; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class ParticleAnimator : Component
    {
        public Color[] colorAnimation = new Color[5];
    }

    public class ParticleRenderer : Renderer { }

    public enum LightShadows { None, Hard }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
        public LightShadows shadows;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g != null ? g.camera : null; } }

        /// <summary>Orthographic mapping of a screen pixel onto the world around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    /// <summary>Keeps which clip plays; with playAutomatically it plays its clip as it awakes.</summary>
    public class Animation : Behaviour
    {
        public string clip;
        public bool playAutomatically = true;
        [NonSerialized] string playing;
        public bool isPlaying { get { return playing != null; } }
        internal override void Awoken() { if (playAutomatically && enabled && clip != null) Play(); }
        public bool Play() { playing = clip ?? ""; return true; }
        public void Stop() { playing = null; }
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;
        public static bool showCursor = true;
    }

    public static class GUI
    {
        public static void Label(Rect position, Texture image) { }
    }

    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name) { }
    }

    /// <summary>A download handed on to HttpClient; a coroutine that yields it waits until it ends.</summary>
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> task;
        public WWW(string url)
        {
            // As in the engine, a url that cannot be asked for (none set) is a failed download.
            try { task = client.GetStringAsync(url); }
            catch (Exception e) { task = Task.FromException<string>(e); }
        }
        public bool isDone { get { return task.IsCompleted; } }
        public string text { get { return task.IsCompletedSuccessfully ? task.Result : ""; } }
        public string error
        {
            get
            {
                if (!task.IsCompleted || task.IsCompletedSuccessfully) return null;
                Exception e = task.Exception?.GetBaseException();
                return e != null ? e.Message : "download cancelled";
            }
        }
        public void Dispose() { }
    }
}
