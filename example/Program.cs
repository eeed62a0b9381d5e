// The host's part: plays the engine's role for the game's scripts. It builds the scenes (Scenes.cs),
// starts at the Preloader as the engine would, plays the frames and prints each scene change and
// log line. Commands on standard input play the game as a player would, one a line:
//   wait 1.5                 play 1.5 s of game time
//   hold Horizontal=1 2      hold an axis at a value for 2 s (a button or key name holds it)
//   touch Moved 120 40       one finger at (120, 40) in a phase for a frame; it stays down until Ended
//   press Z                  press a key or button for one frame
//   click ResumeButton       click a button by its name, as a player would (while its panel is in)
//   click Play.PlayGameMagician   call a button's handler, as its EZ GUI button would
// With no commands it runs the start-up for a span of game time (the first argument, 6 s by default).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public const float Frame = 1f / 60f;

    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 6f;
        PlayerPrefs.FilePath = Path.Combine(Directory.GetCurrentDirectory(), "game.prefs.json");
        Host.SceneLoaded += name => Console.WriteLine("[scene] " + name);
        Scenes.Register();
        Host.Start("Preloader");
        string[] commands = Console.IsInputRedirected ? Console.In.ReadToEnd().Split('\n') : new string[0];
        commands = commands.Select(c => c.Trim()).Where(c => c.Length > 0 && !c.StartsWith("#")).ToArray();
        if (commands.Length == 0) Host.Run(seconds, Frame);
        foreach (string line in commands)
        {
            if (Host.QuitRequested) break;
            Console.WriteLine("> " + line);
            string error = Play(line);
            if (error != null) { Console.WriteLine("[host] " + error); return 1; }
        }
        return 0;
    }

    /// <summary>Plays one command; returns what is wrong with it, or null.</summary>
    public static string Play(string line)
    {
        string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "wait":
                Host.Run(Number(w, 1, 1), Frame);
                return null;
            case "touch":
                // One finger at x y in the given phase for a frame; it stays down, Stationary, until Ended or Canceled.
                TouchPhase phase;
                if (w.Length < 4 || !Enum.TryParse(w[1], out phase)) return "touch names a phase (Began, Moved, Stationary, Ended, Canceled) and x y";
                Touch touch = new Touch { phase = phase, position = new Vector2(Number(w, 2, 0), Number(w, 3, 0)) };
                Input.SetTouches(touch);
                Host.Step(Frame);
                touch.phase = TouchPhase.Stationary;
                if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) Input.SetTouches(); else Input.SetTouches(touch);
                return null;
            case "hold":
            case "press":
                if (w.Length < 2) return "hold and press name a key, button or axis";
                Hold(w[1], true);
                if (w[0] == "press") Host.Step(Frame); else Host.Run(Number(w, 2, 1), Frame);
                Hold(w[1], false);
                Host.Step(Frame);
                return null;
            case "click":
                return w.Length < 2 ? "click names a button or Component.Method" : Click(w[1]);
            default:
                return "unknown command: " + w[0];
        }
    }

    static float Number(string[] w, int i, float fallback)
    {
        return w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : fallback;
    }

    static void Hold(string name, bool down)
    {
        int eq = name.IndexOf('=');
        KeyCode key;
        if (eq > 0) Input.SetAxis(name.Substring(0, eq), down ? float.Parse(name.Substring(eq + 1), CultureInfo.InvariantCulture) : 0);
        else if (name.Length > 1 && Enum.TryParse(name, out key) || name.Length == 1 && Enum.TryParse(name.ToUpperInvariant(), out key)) Input.SetKey(key, down);
        else Input.SetButton(name, down);
    }

    /// <summary>
    /// Clicks the button of that name as a player's click reaches it (only while its panel is in),
    /// or calls a public handler (Component.Method) on the live component of that type; then plays a frame.
    /// </summary>
    public static string Click(string target)
    {
        int dot = target.LastIndexOf('.');
        if (dot < 0) return ClickButton(target);
        Type type = typeof(Player).Assembly.GetType(target.Substring(0, dot)) ?? typeof(UIButton).Assembly.GetType(target.Substring(0, dot));
        if (type == null) return "no component type " + target.Substring(0, dot);
        UnityEngine.Object c = UnityEngine.Object.FindObjectOfType(type);
        if (c == null) return "no live " + type.Name + " in " + Application.loadedLevelName;
        var method = type.GetMethod(target.Substring(dot + 1), Type.EmptyTypes);
        if (method == null) return "no public handler " + target;
        // As in the engine, a handler that throws is logged and play goes on.
        try { method.Invoke(c, null); }
        catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
        Host.Step(Frame);
        return null;
    }

    static string ClickButton(string name)
    {
        GameObject g = GameObject.Find(name);
        UIButton button = g != null ? g.GetComponent<UIButton>() : null;
        if (button == null) return "no live button " + name + " in " + Application.loadedLevelName;
        for (Transform t = g.transform; t != null; t = t.parent)
            if (t.GetComponent<UIPanel>() != null && !t.GetComponent<UIPanel>().IsShowing) return name + " is on a panel that is not in";
        var click = button.GetType().GetMethod("Click", Type.EmptyTypes);
        if (click == null) return name + " takes no clicks";
        try { click.Invoke(button, null); }
        catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
        Host.Step(Frame);
        return null;
    }
}
