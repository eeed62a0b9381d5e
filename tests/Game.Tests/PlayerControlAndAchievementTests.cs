using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player on a floor, in a scene built here: the HUD, the score keeper, the camera, and the
/// player's body, controller, animation and (switched off) gun.
/// </summary>
[Collection("Host")]
public class PlayerControlAndAchievementTests
{
    /// <summary>Counts the messages the controller sends to the player's object.</summary>
    public class JumpListener : MonoBehaviour
    {
        public int Jumps, Lands;
        void DidJump() { Jumps++; }
        void DidLand() { Lands++; }
    }

    class Level
    {
        public Player Player;
        public PlatformerController Control;
        public AnimationController Ani;
        public JumpListener Listener;
        public GuiController Gui;
        public GameObject Camera;
    }

    const float FloorTop = 1, PlayerHeight = 6;

    static Level Build(bool spikes)
    {
        Host.Reset();
        errors.Clear();
        PlayerPrefs.FilePath = null;
        GameStateController.myGameState = new GameState();
        LayerMask.names[8] = "Player"; LayerMask.names[9] = "PlayerInvulnerable";
        Host.Prefab("Prefabs/General/PersistentSpawnController", g => g.AddComponent<SpawnController>());
        Host.Prefab("Prefabs/General/PersistentController", g =>
        {
            g.AddComponent<AudioSource>();
            g.AddComponent<GameStateController>();
            g.AddComponent<AudioController>().MusicClips = Enum.GetValues(typeof(MusicEnum)).Cast<MusicEnum>()
                .Select(m => new MusicClip { ClipType = m, Clip = new AudioClip(m.ToString()) }).ToArray();
            g.AddComponent<LevelContainer>();
        });
        GameObject bang = Host.Prefab("Prefabs/Bang", g => { });

        Level level = new Level();
        Action build = () =>
        {
            GameObject cam = Scenes.Obj("Main Camera");
            cam.transform.position = new Vector3(0, 0, -10);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<MotionBlur>().enabled = false;
            cam.AddComponent<CameraScrolling>();
            level.Camera = cam;

            GameObject hud = Scenes.Obj("GUI");
            level.Gui = hud.AddComponent<GuiController>().Blank();
            level.Gui.MyGameAudio = hud.AddComponent<GameAudio>().Blank();
            Scenes.Obj("ScoreController").AddComponent<ScoreController>().MyGameAudio = level.Gui.MyGameAudio;

            GameObject floor = Scenes.Obj("Floor", 0, FloorTop - 1);
            floor.Box(400, 2, false);
            if (spikes)
            {
                GameObject spike = Scenes.Obj("Spikes", 12, FloorTop + 1);
                spike.Box(2, 2, true);
                spike.AddComponent<Spikes>();
            }

            GameObject p = Scenes.Obj("Player", 0, FloorTop + PlayerHeight / 2 + 1);
            p.tag = "Player";
            p.AddComponent<Rigidbody>().freezeRotation = true;
            p.Box(4, PlayerHeight, false);
            GameAudio audio = p.AddComponent<GameAudio>().Blank();
            AnimationController ani = p.AddComponent<AnimationController>();
            string[] anims = Enum.GetNames(typeof(GameEnums.PlayerAnimEnum));
            ani.MagicianSpriteBody = Scenes.Sprite("MagicianBody", p.transform, anims);
            ani.SpriteBody = ani.MagicianSpriteBody;
            ani.SpriteTransform = ani.SpriteBody.transform;
            PlatformerController control = p.AddComponent<PlatformerController>();
            level.Listener = p.AddComponent<JumpListener>();
            // The gun is off: its aiming and firing play no part here.
            WeaponSelected weapon = Scenes.Obj("Gun", 0, p.transform.position.y, p.transform).AddComponent<WeaponSelected>().Blank();
            weapon.enabled = false;
            Player player = p.AddComponent<Player>();
            player.myPlatformerController = control;
            player.AniCon = ani;
            player.Weapon = weapon;
            player.MyGameAudio = audio;
            player.bang = bang;
            player.Blank();
            level.Player = player;
            level.Control = control;
            level.Ani = ani;
        };
        // The first scene brings the SpawnController, which outlives the loads; then, where Player
        // goes after a death, the same level again.
        Host.Scene("T", () => { Scenes.Obj("SpawnController").AddComponent<SpawnController>(); build(); });
        Host.Scene("QuickStart", build);
        return level;
    }

    static readonly System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
    static void KeepErrors(string line) { if (line.StartsWith("[exception]") || line.StartsWith("[error]")) errors.Add(line); }

    static void Run(float seconds)
    {
        Debug.Logged -= KeepErrors;
        Debug.Logged += KeepErrors;
        Host.Run(seconds, 1f / 60f);
        Assert.Empty(errors);
    }

    [Fact]
    public void PlayerWalksRightAndJumpsUnderInputWithTheMatchingAnimation()
    {
        Level level = Build(false);
        Host.Start("T");
        // The spawn gives control after about half a second; by then the player stands on the floor.
        Run(1f);
        Transform body = level.Player.transform;
        float standY = FloorTop + PlayerHeight / 2;
        Assert.True(level.Control.canControl);
        Assert.InRange(body.position.y, standY - 0.05f, standY + 0.05f);
        Assert.Equal("Idle", level.Ani.SpriteBody.CurrentAnim);

        Input.SetAxis("Horizontal", 1);
        Run(0.5f);
        // 35 units a second by default.
        Assert.InRange(body.position.x, 15f, 19f);
        Assert.Equal(GameEnums.PlayerAnimEnum.RunR, level.Ani.mystate);
        Assert.Equal("RunR", level.Ani.SpriteBody.CurrentAnim);
        Assert.True(level.Camera.transform.position.x > 5, "the camera follows the player");
        Assert.Equal(-10, level.Camera.transform.position.z);

        Input.SetButton("Jump", true);
        Run(0.3f);
        Assert.True(body.position.y > standY + 4, "the player is in the air");
        Assert.Equal(1, level.Listener.Jumps);
        Assert.Equal("JumpR", level.Ani.SpriteBody.CurrentAnim);

        Input.SetButton("Jump", false);
        Input.SetAxis("Horizontal", 0);
        Run(2f);
        Assert.InRange(body.position.y, standY - 0.05f, standY + 0.05f);
        Assert.True(level.Listener.Lands >= 1);
        Assert.Equal("Idle", level.Ani.SpriteBody.CurrentAnim);
    }

    [Fact]
    public void TenthDeathInARowCompletesWatchYourStepsSavedAndShown()
    {
        Level level = Build(true);
        PlayerPrefs.SetInt("retry", 10);
        Host.Start("T");
        Run(1f);
        GuiController gui = level.Gui;
        Assert.NotEqual("True;WatchYourSteps", PlayerPrefs.GetString("WatchYourSteps"));

        // With no hearts left, the spikes ahead kill the player.
        Input.SetAxis("Horizontal", 1);
        Run(0.5f);
        Input.SetAxis("Horizontal", 0);
        Assert.Equal(GameEnums.PlayerAnimEnum.Death, level.Ani.mystate);
        Assert.False(level.Control.canControl);

        // ScoreController.HitTaken read the 10 retries and GameCenterController checked the
        // achievement: it is completed and saved at once.
        Assert.Equal("True;WatchYourSteps", PlayerPrefs.GetString("WatchYourSteps"));
        Assert.True(GameStateController.myGameState.GetAchievementState(Achievement.AchievementNameEnum.WatchYourSteps).IsCompleted);
        Assert.NotEqual("True;CuriosityKills", PlayerPrefs.GetString("CuriosityKills"));

        // A second later the panel comes in with the achievement's name, in the frame the player
        // respawns.
        Run(1f);
        Assert.Equal("WATCH YOUR STEPS", gui.AchievementText.Text);
        Assert.True(gui.AchievementPanel.IsShowing);
        Assert.Same(gui.AchievementPanel, gui.AchievementPanelManager.CurrentPanel);
        Assert.Equal("QuickStart", Application.loadedLevelName);
        Assert.Equal(11, PlayerPrefs.GetInt("retry"));
    }
}
