/*
 * Wraps the static Host so each test starts from the same clean state and shares one way of
 * advancing time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Starts the example's scenes afresh, with empty preferences, and keeps the log.</summary>
public static class Game
{
    public static readonly List<string> Log = new List<string>();

    public static void Start(string scene = "Preloader")
    {
        Host.Reset();
        // A null path means the preferences start empty and are not written to disk.
        PlayerPrefs.FilePath = null;
        GameStateController.myGameState = new GameState();
        Log.Clear();
        // Removing the handler before adding it keeps repeated Start calls from logging each line
        // twice.
        Debug.Logged -= Keep;
        Debug.Logged += Keep;
        Scenes.Register();
        Host.Start(scene);
    }
    static void Keep(string line) { Log.Add(line); }

    /// <summary>
    /// Every frame of the run calls Program.Frame.
    /// </summary>
    public static void Run(float seconds) { Host.Run(seconds, Program.Frame); }

    public static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
}
