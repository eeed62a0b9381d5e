/*
 * Checks the startup path from Preloader through the logo scene to the menu, with its timing and
 * what it stores.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class StartUpTests
{
    [Fact]
    public void PreloaderLogosAndMenuStartTheGame()
    {
        Game.Start();
        var scenes = new System.Collections.Generic.List<string>();
        // Subscribed after Start, so only the scenes loaded after Preloader are recorded.
        Host.SceneLoaded += scenes.Add;
        // Logos is loaded by 1.6 seconds; the logo then reaches zaxis by 2.6 seconds and evil by
        // 4.6 seconds.
        Game.Run(1.6f);
        Assert.Equal("Logos", Application.loadedLevelName);
        PackedSprite logo = Game.Find<Logos>().mySprite;
        Game.Run(1f);
        Assert.Equal("zaxis", logo.CurrentAnim);
        Game.Run(2f);
        Assert.Equal("evil", logo.CurrentAnim);
        Game.Run(2f);

        // By 6.6 seconds, exactly two scenes have loaded, Logos and then Menu, with no reloads.
        Assert.Equal(new[] { "Logos", "Menu" }, scenes);
        // A single SpawnController still exists after both scene changes.
        Assert.Single(Object.FindObjectsOfType<SpawnController>());
        Assert.Equal("True;Level_s01e01;0;NONE;NONE;NONE;True", PlayerPrefs.GetString("Level_s01e01"));
        Assert.StartsWith("False;", PlayerPrefs.GetString("WatchYourSteps"));
        AudioSource music = SpawnController.ThisSpawnController.AudioControllerObject.audio;
        Assert.Equal("Menu", music.clip.name);
        Assert.True(music.isPlaying);
        // The whole startup must log no exception or error lines.
        Assert.DoesNotContain(Game.Log, l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
    }
}
