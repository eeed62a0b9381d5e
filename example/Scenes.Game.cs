// The host's playing scenes: SelectDungeon, TheGame, QuickStart and GameComplete, with the player,
// the camera and the HUD that they share.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void RegisterGameScenes()
    {
        Host.Scene("SelectDungeon", SelectDungeon);
        Host.Scene("TheGame", TheGame);
        Host.Scene("QuickStart", TheGame);
        Host.Scene("GameComplete", GameComplete);
        // The player's effects: the blood of a hit, and the bang of its death.
        PlayerEffect("Blood", 1f);
        PlayerEffect("BloodHit", 0.5f);
        PlayerEffect("Bang", 0.5f);
    }

    static GameObject PlayerEffect(string name, float life)
    {
        return Host.Prefab("Prefabs/Player/" + name, g =>
        {
            g.Add<Renderer>().sharedMaterial = new Material { name = name };
            g.Add<PackedSprite>().animations = new[] { new SpriteAnimation("Idle") };
            g.Add<DestroyOverTime>().myTime = life;
        });
    }

    /// <summary>
    /// The camera that follows the player, with its motion blur off until a cheat turns it on, and
    /// its zoom, pulling back as a level starts, further when a boss sets its own end size (the
    /// dungeon select skips it).
    /// </summary>
    public static GameObject GameCamera()
    {
        GameObject cam = Camera();
        cam.Add<MotionBlur>().enabled = false;
        cam.Add<CameraScrolling>();
        CameraZoom zoom = cam.Add<CameraZoom>();
        zoom.myCam = cam.camera;
        zoom.StartSize = 40;
        zoom.EndSize = 50;
        zoom.speed = 10;
        return cam;
    }

    /// <summary>The HUD and the score keeper; both register with the SpawnController, making it if the scene is the first.</summary>
    public static GuiController Hud()
    {
        GameObject hud = Obj("GUI");
        GuiController gui = hud.Add<GuiController>().Blank();
        // The key icon shows once the key is found.
        gui.GUIKey.enabled = false;
        gui.MyGameAudio = hud.Add<GameAudio>().Blank();
        // The pause and message panels' buttons take their panel out and call BtnResumePressed.
        gui.ResumeButton.transform.parent = gui.PausePanel.transform;
        UIBtnChangePanel messageOk = Obj("MessageOkButton", 0, 0, gui.MessagePanel.transform).Add<UIBtnChangePanel>();
        foreach (UIBtnChangePanel button in new[] { gui.ResumeButton, messageOk })
        {
            button.panelManager = gui.GameOverPanelManager;
            button.handlerScript = gui;
            button.handlerMethod = "BtnResumePressed";
        }
        Obj("ScoreController").Add<ScoreController>().MyGameAudio = gui.MyGameAudio;
        Obj("CheatCodeListner").Add<CheatCodeListner>();
        return gui;
    }

    public const float PlayerWidth = 4, PlayerHeight = 6;

    /// <summary>The player: body sprites, gun, lights and sounds, as its prefab in the editor holds them.</summary>
    public static Player PlayerRig(float x, float y)
    {
        GameObject p = Obj("Player", x, y);
        p.tag = "Player";
        p.layer = LayerMask.NameToLayer("Player");
        Rigidbody body = p.Add<Rigidbody>();
        body.freezeRotation = true;
        p.Box(PlayerWidth, PlayerHeight, false);
        GameAudio audio = p.Add<GameAudio>();
        // The sounds that sound zones (the FirePlace) switch on while the player is inside them.
        audio.AudioParent = Obj("AudioParent", x, y, p.transform);
        AudioSource zoneSound = audio.AudioParent.Add<AudioSource>();
        zoneSound.enabled = false;
        zoneSound.loop = true;
        zoneSound.clip = new AudioClip("PlayerZoneSound");
        audio.Blank();
        AnimationController ani = p.Add<AnimationController>();
        string[] bodyAnims = System.Enum.GetNames(typeof(GameEnums.PlayerAnimEnum));
        ani.MagicianSpriteBody = Sprite("MagicianBody", p.transform, bodyAnims);
        ani.MajorSpriteBody = Sprite("MajorBody", p.transform, bodyAnims);
        ani.HunterSpriteBody = Sprite("HunterBody", p.transform, bodyAnims);
        ani.DragonSpriteBody = Sprite("DragonBody", p.transform, bodyAnims);
        ani.KingSpriteBody = Sprite("KingBody", p.transform, bodyAnims);
        ani.SpriteBody = ani.MagicianSpriteBody;
        ani.SpriteTransform = ani.MagicianSpriteBody.transform;
        PlatformerController control = p.Add<PlatformerController>();
        // No control until the spawn animation ends.
        control.canControl = false;
        GameObject gun = Obj("Gun", x, y, p.transform);
        WeaponSelected weapon = gun.Add<WeaponSelected>();
        weapon.ReloadAtKillInt = 10;
        Weapons(weapon);
        weapon.Blank();
        Player player = p.Add<Player>();
        player.myPlatformerController = control;
        player.AniCon = ani;
        player.Weapon = weapon;
        player.MyGameAudio = audio;
        player.TimeTillOverTime = 60;
        player.blood = (GameObject)Resources.Load("Prefabs/Player/Blood");
        player.bloodhit = (GameObject)Resources.Load("Prefabs/Player/BloodHit");
        player.bang = (GameObject)Resources.Load("Prefabs/Player/Bang");
        player.Blank();
        return player;
    }

    /// <summary>The weapons' bullets and inspector values; combat fills them in.</summary>
    static partial void Weapons(WeaponSelected weapon);

    static void SelectDungeon()
    {
        GameCamera();
        Hud();
        PlayerRig(0, 5);
        SelectDungeonPieces();
    }

    /// <summary>The doors, books and cages of the dungeon select; the menus fill them in.</summary>
    static partial void SelectDungeonPieces();

    static void TheGame()
    {
        GameCamera();
        GuiController gui = Hud();
        Player player = PlayerRig(0, 5);
        Room(player);
        MusicAndBackground(player);
        GameExtras(player, gui);
    }

    /// <summary>The room loader and what the room's scripts need; the rooms fill it in.</summary>
    static partial void Room(Player player);

    /// <summary>The level's music changer and background layers.</summary>
    static partial void MusicAndBackground(Player player);

    /// <summary>Overtime, story, pause-menu buttons and the other pieces of the running game.</summary>
    static partial void GameExtras(Player player, GuiController gui);

    static void GameComplete()
    {
        Camera();
    }
}
