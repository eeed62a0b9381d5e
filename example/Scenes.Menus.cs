// The host's menu pieces: the characters' starting stats that Play and Restart hold in the editor,
// and the doors, books, cages and map of the dungeon select.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Each character's inspector values: hearts, bombs, weapon, gold, protector, flashlight, upgrades, symbol.</summary>
    // The Major starts with the Orb (Prefabs/Protector/Orb), the Hunter with the Eye symbol, which kills charge.
    static readonly object[][] characters =
    {
        new object[] { "Magician", 3, 3, 3, "BlueStaff", 0, "", 0, 1, 0, 0, 1, "", 0f },
        new object[] { "Major", 4, 4, 2, "RedStaff", 0, "Orb", 0, 1, 0, 0, 1, "", 0f },
        new object[] { "Hunter", 3, 3, 4, "CrossBow", 10, "", 1, 1, 0, 0, 1, "Eye", 0f },
        new object[] { "Dragon", 5, 5, 1, "Canon", 0, "", 0, 1, 1, 0, 1, "", 0f },
    };
    static readonly string[] statFields =
    {
        "HeartCap", "Heart", "Bombs", "Weapon", "Gold", "Protector", "FlashLight", "BulletSize", "BulletDmg", "BulletRange", "WeaponLevel", "Symbol", "SymbolCharge"
    };

    /// <summary>Sets the starting stats on Play or Restart, whose fields are named character + stat.</summary>
    public static T CharacterStats<T>(this T c) where T : Component
    {
        foreach (object[] ch in characters)
            for (int i = 0; i < statFields.Length; i++)
                c.GetType().GetField((string)ch[0] + statFields[i]).SetValue(c, ch[i + 1]);
        return c;
    }

    static void Menu()
    {
        Camera();
        Obj("Menu").Add<Menu>();
        GameObject bg = Obj("MenuBackground");
        bg.Add<Renderer>().sharedMaterial = new Material { name = "MenuBackground" };
        // Once StartStory has saved Completed, the background shows the win picture.
        ChangeBG change = bg.Add<ChangeBG>();
        change.thisMaterial = bg.renderer;
        change.win = new Material { name = "Win" };
        MainMenuScroll scroll = Obj("MenuScroll").Add<MainMenuScroll>();
        scroll.BG = bg;
        scroll.Layer1Speed = 5;
        Play play = Obj("Play").Add<Play>().Blank().CharacterStats();
        foreach (PackedSprite s in new[] { play.MajorSprite, play.HunterSprite, play.DragonSprite })
            s.animations = new[] { new SpriteAnimation("Locked"), new SpriteAnimation("Unlocked") };
        // The play buttons take clicks through their colliders, which a locked character loses.
        foreach (Renderer button in new[] { play.MajorPlay, play.HunterPlay, play.DragonPlay })
            button.gameObject.Box(4, 2, true);
        Obj("SubMenuMusic").Add<SubMenuMusic>();
        Obj("VolumeControl").Add<VolumeControl>().Blank();
        // A load-scene button left at Self, which reloads the menu.
        Obj("ReloadButton").AddComponent(GameType("UIBtnLoadSceneInherited"));
        // The news board's url is the setting NEWS_URL (an environment variable); unset, nothing answers.
        NewsBoard(Environment.GetEnvironmentVariable("NEWS_URL"));
    }

    static Type GameType(string name) { return typeof(Player).Assembly.GetType(name); }

    static partial void SelectDungeonPieces()
    {
        // From past the last book (-240) to past the last cage (290).
        Obj("Floor", 25, -5).Box(570, 10, false);
        GameObject tutorial = Obj("TutorialDoor", 20, 4);
        tutorial.Box(6, 8, true);
        tutorial.Add<TutorialSel>().Blank();
        for (int i = 1; i <= 10; i++)
        {
            GameObject door = Obj("Dungeon" + i.ToString("00"), 20 + 20 * i, 4);
            door.Box(6, 8, true);
            ((Component)door.AddComponent(GameType("Dungeon" + i.ToString("00")))).Blank();
        }
        for (int i = 0; i <= 11; i++)
        {
            GameObject book = Obj("BookStand" + i.ToString("00"), -20 - 20 * i, 4);
            book.Box(6, 8, true);
            Component stand = book.AddComponent(GameType("BookStand" + i.ToString("00"))).Blank();
            stand.GetType().GetField("AudioTime").SetValue(stand, 2f);
        }
        string[] cages = { "CageMajor", "CageHunter", "CageDragon" };
        for (int i = 0; i < cages.Length; i++)
        {
            GameObject cage = Obj(cages[i], 250 + 20 * i, 4);
            cage.Box(6, 8, true);
            Component c = cage.AddComponent(GameType(cages[i])).Blank();
            c.GetType().GetField("UnlockText").SetValue(c, Host.Prefab("Placeholders/UnlockText", g => g.Add<SpriteText>()));
        }
        GameObject yesNo = Obj("TutorialYesNo");
        GameObject tutorialSign = Obj("TutorialDoneSign", 20, 14);
        tutorialSign.active = false;
        yesNo.Add<TutorialYesNo>().ObjectsToEnable = new[] { tutorialSign };
        GameObject map = Obj("LevelMap");
        map.Add<LevelMapInputController>().MapTransform = map.transform;
        GameObject levelName = Obj("LevelName");
        levelName.Add<Renderer>();
        levelName.Add<LevelNameWriter>().Blank();
        Obj("SetController").Add<SetController>().Blank();
        SoundChanger music = Obj("SelectMusic").Add<SoundChanger>();
        music.Music = MusicEnum.MainTheme;
        music.FadeOutTime = 1;
        music.FadeInTime = 1;
        music.ShouldInitiallyPlay = true;
    }
}
