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

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool mute;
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
        public void Play() { playing = true; startedAt = Time.unscaledTime; startedClip = clip; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { PlayClipAtPoint(c, position, 1); }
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
        public static bool pause;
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
        public void Pause() { playing = false; }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = Vector2.one;
        public Shader shader;
        readonly System.Collections.Generic.Dictionary<string, Color> colors = new System.Collections.Generic.Dictionary<string, Color>();
        readonly System.Collections.Generic.Dictionary<string, Vector2> offsets = new System.Collections.Generic.Dictionary<string, Vector2>();
        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; name = source.name; }
        public void SetColor(string property, Color c) { if (property == "_Color") color = c; else colors[property] = c; }
        public Color GetColor(string property) { Color c; return property == "_Color" ? color : colors.TryGetValue(property, out c) ? c : Color.black; }
        public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; else offsets[property] = offset; }
        public Vector2 GetTextureOffset(string property) { Vector2 o; return property == "_MainTex" ? mainTextureOffset : offsets.TryGetValue(property, out o) ? o : Vector2.zero; }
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
        public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }
    }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 p) { positions[index] = p; }
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public bool enabled = true;
        public float minEmission, maxEmission;
        public int particleCount;
        public void Emit() { particleCount++; }
        public void Emit(int count) { particleCount += count; }
        public void ClearParticles() { particleCount = 0; }
    }

    public class ParticleAnimator : Component
    {
        public Color[] colorAnimation = new Color[5];
        public bool autodestruct;
    }

    public class ParticleRenderer : Renderer { }

    public enum LightShadows { None, Hard, Soft }
    public enum LightType { Spot, Directional, Point }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
        public float range = 10;
        public LightShadows shadows;
        public LightType type = LightType.Point;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public bool orthographic = true;
        public float fieldOfView = 60;
        public Color backgroundColor;
        public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g != null ? g.camera : null; } }

        /// <summary>Orthographic mapping of a screen pixel onto the world around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
        }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
        public bool enabled;
    }

    /// <summary>Keeps which clip plays; with playAutomatically it plays its clip as it awakes.</summary>
    public class Animation : Behaviour
    {
        public string clip;
        public bool playAutomatically = true;
        [NonSerialized] string playing;
        public bool isPlaying { get { return playing != null; } }
        public string playingClip { get { return playing; } }
        internal override void Awoken() { if (playAutomatically && enabled && clip != null) Play(); }
        public bool Play() { playing = clip ?? ""; return true; }
        public bool Play(string name) { playing = name; return true; }
        public void CrossFade(string name) { playing = name; }
        public void Stop() { playing = null; }
        public void Stop(string name) { if (playing == name) playing = null; }
        public bool IsPlaying(string name) { return playing == name; }
        public AnimationState this[string name] { get { return new AnimationState { name = name, enabled = playing == name }; } }
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;
        public static bool showCursor = true;
    }

    public class GUIContent
    {
        public string text; public Texture image;
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, Texture image) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void Box(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    /// <summary>A download handed on to HttpClient; a coroutine that yields it waits until it ends.</summary>
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> task;
        public readonly string url;
        public WWW(string url)
        {
            this.url = url;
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
