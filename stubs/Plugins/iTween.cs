// Stand-in for the iTween plug-in: tweens that move, shake, rotate and fade an object over frames.
// Each tween is an iTween component on its target whose Update advances in scaled time after its
// delay, applies the eased value, and at the end calls its "oncomplete" method and removes itself,
// or loops for ever. Hash keys match whatever their case. Only what the game calls.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutExpo }
    public enum LoopType { none, loop }

    enum Kind { Move, Shake, Rotate, Audio }

    // ---- what the game calls ----

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    /// <summary>Keys: position (Vector3 or Transform) and/or x, y, z; time, delay, easetype, looptype, oncomplete...</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, Kind.Move, Hash("position", position, "time", time)); }
    /// <summary>Shakes the position randomly within amount, less and less, and puts it back at the end.</summary>
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Kind.Shake, Hash("amount", amount, "time", time)); }
    /// <summary>Adds x, y, z degrees (or "amount") to the rotation over time.</summary>
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
    /// <summary>Fades the target's AudioSource volume and pitch to the given values over time.</summary>
    public static void AudioTo(GameObject target, float volume, float pitch, float time)
    {
        Launch(target, Kind.Audio, Hash("volume", volume, "pitch", pitch, "time", time, "easetype", EaseType.linear));
    }

    /// <summary>Places the object at percent (0..1) along a Catmull-Rom spline through the path's positions.</summary>
    public static void PutOnPath(GameObject target, Transform[] path, float percent)
    {
        if (target == null || path == null || path.Length == 0) return;
        target.transform.position = PointOnPath(path, percent);
    }
    public static void DrawPath(Transform[] path, Color color) { }

    // ---- the tween component ----

    Kind kind;
    Hashtable args;
    float time, delayLeft, elapsed;
    EaseType ease;
    LoopType loopType;
    bool begun, done;
    float lastEased;          // Rotate: eased share already added
    Vector3 from, to;         // Move: positions; Shake, Rotate: "to" is the amount
    Vector3 offset;           // Shake: offset applied now
    AudioSource source;
    float fromVolume, fromPitch;

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        if (target == null) return;
        Hashtable clean = new Hashtable();
        foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
        // A new tween replaces the object's earlier ones of the same kind.
        foreach (Component c in target.GetComponents(typeof(iTween)))
        {
            iTween old = (iTween)c;
            if (old.kind == kind && !old.done) old.Halt();
        }
        iTween tw = (iTween)target.AddComponent(typeof(iTween));
        tw.kind = kind;
        tw.args = clean;
        tw.time = clean.ContainsKey("time") ? Float(clean["time"]) : 1;
        tw.delayLeft = clean.ContainsKey("delay") ? Float(clean["delay"]) : 0;
        tw.ease = clean.ContainsKey("easetype") ? (EaseType)clean["easetype"] : EaseType.easeOutExpo;
        tw.loopType = clean.ContainsKey("looptype") ? (LoopType)clean["looptype"] : LoopType.none;
    }

    void Update()
    {
        if (done) return;
        float dt = Time.deltaTime;
        if (delayLeft > 0)
        {
            delayLeft -= dt;
            if (delayLeft > 0) return;
            dt = -delayLeft;
            delayLeft = 0;
        }
        if (!begun) { begun = true; Begin(); if (done) return; }
        elapsed += dt;
        // Summed frame times fall a hair short of the time: the tween ends within the tolerance
        // that WaitForSeconds allows, so it ends in the frame that a wait of its time ends.
        float raw = time > 0 && elapsed < time - 1e-5f ? elapsed / time : 1f;
        Apply(raw, raw >= 1);
        if (raw < 1) return;

        if (loopType == LoopType.none) { Finish(); return; }
        elapsed = time > 0 ? elapsed - time : 0;
        if (kind == Kind.Rotate) lastEased = 0;   // each loop adds the amount again
    }

    /// <summary>Reads the starting values when the tween starts, after its delay.</summary>
    void Begin()
    {
        Transform t = transform;
        switch (kind)
        {
            case Kind.Move:
                from = t.position;
                to = from;
                if (args.ContainsKey("position"))
                {
                    object p = args["position"];
                    to = p is Transform ? ((Transform)p).position : (Vector3)p;
                }
                to = Axes(to);
                break;
            case Kind.Shake:
            case Kind.Rotate:
                to = args.ContainsKey("amount") ? (Vector3)args["amount"] : Vector3.zero;
                to = Axes(to);
                break;
            case Kind.Audio:
                source = (AudioSource)GetComponent(typeof(AudioSource));
                if (source == null) { Debug.LogWarning("iTween.AudioTo: " + name + " has no AudioSource"); Halt(); return; }
                fromVolume = source.volume;
                fromPitch = source.pitch;
                break;
        }
    }

    Vector3 Axes(Vector3 v)
    {
        if (args.ContainsKey("x")) v.x = Float(args["x"]);
        if (args.ContainsKey("y")) v.y = Float(args["y"]);
        if (args.ContainsKey("z")) v.z = Float(args["z"]);
        return v;
    }

    /// <summary>Sets the object at fraction t (0..1) of the tween.</summary>
    void Apply(float t, bool cycleEnd)
    {
        // linear, or iTween's default easeOutExpo
        float e = ease == EaseType.linear || t >= 1 ? t : 1 - (float)Math.Pow(2, -10 * t);
        switch (kind)
        {
            case Kind.Move:
                transform.position = from + (to - from) * e;
                break;
            case Kind.Rotate:
                transform.Rotate(to * (e - lastEased));
                lastEased = e;
                break;
            case Kind.Shake:
                float left = loopType == LoopType.none ? 1 - t : 1;
                Vector3 next = cycleEnd && loopType == LoopType.none ? Vector3.zero : new Vector3(
                    UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z)) * left;
                transform.position += next - offset;
                offset = next;
                break;
            case Kind.Audio:
                if (source == null) return;
                source.volume = fromVolume + (Float(args["volume"]) - fromVolume) * e;
                source.pitch = fromPitch + (Float(args["pitch"]) - fromPitch) * e;
                break;
        }
    }

    void Finish()
    {
        Halt();
        if (!args.ContainsKey("oncomplete") || args["oncomplete"] == null) return;
        SendMessage(args["oncomplete"].ToString(), null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Stops the tween where it is (a shake puts the object back) and removes the component.</summary>
    void Halt()
    {
        done = true;
        if (kind == Kind.Shake && this && gameObject) { transform.position -= offset; offset = Vector3.zero; }
        Destroy(this);
    }

    // ---- helpers ----

    static float Float(object o) { return Convert.ToSingle(o, CultureInfo.InvariantCulture); }

    /// <summary>Catmull-Rom through the points, the ends doubled, each segment an equal share of percent.</summary>
    static Vector3 PointOnPath(Transform[] path, float percent)
    {
        int n = path.Length;
        if (n == 1) return path[0].position;
        float u = Math.Max(0f, Math.Min(1f, percent)) * (n - 1);
        int i = Math.Min((int)u, n - 2);
        float t = u - i;
        Vector3 p0 = path[Math.Max(i - 1, 0)].position, p1 = path[i].position;
        Vector3 p2 = path[i + 1].position, p3 = path[Math.Min(i + 2, n - 1)].position;
        float t2 = t * t, t3 = t2 * t;
        return 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t2 + (3 * p1 - p0 - 3 * p2 + p3) * t3);
    }
}
