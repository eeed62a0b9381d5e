using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>Music and sound, backgrounds and effects, and the news text.</summary>
[Collection("Host")]
public class AudioAndEffectsTests
{
    static AudioSource Music { get { return SpawnController.ThisSpawnController.AudioControllerObject.audio; } }

    /// <summary>Loads a scene with the saved level, from a fresh start with empty preferences.</summary>
    static void Load(string scene, int level, string first = "Menu")
    {
        Game.Start(first);
        Random.seed = 7;
        PlayerPrefs.SetInt("level", level);
        Application.LoadLevel(scene);
        Game.Run(Program.Frame);
    }

    static void NothingThrew()
    {
        Assert.DoesNotContain(Game.Log, l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
    }

    /// <summary>Calls one of the game's internal methods, as its callers in the game do.</summary>
    static object Call(object target, string method, params object[] args)
    {
        MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Single(x => x.Name == method && x.GetParameters().Length == args.Length
                && x.GetParameters().Select((p, i) => p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
        return m.Invoke(target, args);
    }

    // ---- music and sound ----

    [Fact]
    public void TheMenuMusicFadesIntoTheFloorsThemeAndThePlayerSoundsHisSpawn()
    {
        Game.Start("Menu");
        Game.Run(2.5f);
        Assert.Equal("Menu", Music.clip.name);
        Assert.Equal(1f, Music.volume);

        Random.seed = 7;
        PlayerPrefs.SetInt("level", 23);
        Application.LoadLevel("TheGame");
        Game.Run(0.5f);
        // Half way through the level music's one-second fade-out the menu tune is at half volume.
        Assert.Equal("Menu", Music.clip.name);
        Assert.InRange(Music.volume, 0.4f, 0.6f);
        Game.Run(1.5f);
        // Then the third floor's theme fades in over two seconds, looping.
        Assert.Equal("ThemeDungeon03", Music.clip.name);
        Assert.True(Music.isPlaying && Music.loop);
        Assert.InRange(Music.volume, 0.35f, 0.6f);
        Game.Run(2f);
        Assert.Equal(1f, Music.volume);
        // The player's own source played his spawn sound.
        Assert.Equal("PlayerSpawnAudio", Game.Find<Player>().MyGameAudio.audio.clip.name);
        NothingThrew();
    }

    [Fact]
    public void EachFloorPicksItsThemeBossFloorsTheirBossMusicAndOvertimeItsOwn()
    {
        var expected = new (int level, string track)[]
        {
            (37, "ThemeDungeon04"), (10, "ThemeBossFight01"), (100, "BossfightIntro"),
        };
        foreach (var (level, track) in expected)
        {
            // From the Preloader no music plays yet, so the track starts without a fade-out.
            Load("TheGame", level, "Preloader");
            Game.Run(2 * Program.Frame);
            Assert.Equal(track, Music.clip.name);
            Assert.True(Music.isPlaying);
        }
        // Overtime cuts to its own track at once.
        Game.Find<MusicChangerLevel>().StartOverTimeMusic();
        Game.Run(2 * Program.Frame);
        Assert.Equal("OverTime", Music.clip.name);
        Assert.True(Music.isPlaying);
        Assert.Equal(MusicEnum.OverTime, Game.Find<MusicChangerLevel>().Music);
    }

    [Fact]
    public void MusicKeepsTheSavedSwitchAndRestartsThePlayingTrackOnlyWhenForced()
    {
        Game.Start("Menu");
        Game.Run(2.5f);
        AudioController controller = SpawnController.ThisSpawnController.AudioControllerObject;

        // Switched off in the menu: the music stops and the choice is saved.
        Assert.Null(Program.Click("SubMenuMusic.SetMusicOnOff"));
        Assert.False(Music.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
        // Back in the menu, its tune is the one already set, so it is not started again.
        Application.LoadLevel("Menu");
        Game.Run(1.5f);
        Assert.False(Music.isPlaying);
        // A new track is set after the fade-out but stays silent.
        Assert.True(controller.FadeinAudio(MusicEnum.ShopTheme, 0.5f, 0.5f, false, true, false));
        Game.Run(0.6f);
        Assert.Equal("ShopTheme", Music.clip.name);
        Assert.False(Music.isPlaying);

        // Switched on again: the track starts and fades in over two seconds.
        Assert.Null(Program.Click("SubMenuMusic.SetMusicOnOff"));
        Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));
        Game.Run(1f);
        Assert.True(Music.isPlaying);
        Assert.InRange(Music.volume, 0.4f, 0.6f);
        Game.Run(1.2f);
        Assert.Equal(1f, Music.volume);

        // Asking for the playing track does nothing unless forced; forced, it fades out (pitch
        // falling with it when asked) and starts again.
        Assert.False(controller.FadeinAudio(MusicEnum.ShopTheme, 1, 1, true, true, false));
        Game.Run(0.5f);
        Assert.Equal(1f, Music.volume);
        Assert.True(controller.FadeinAudio(MusicEnum.ShopTheme, 1, 1, true, true, true));
        Game.Run(0.5f);
        Assert.InRange(Music.volume, 0.4f, 0.6f);
        Assert.InRange(Music.pitch, 0.6f, 0.7f);
        Game.Run(0.6f);
        Assert.Equal(1f, Music.pitch);
        Assert.True(Music.isPlaying);
        // Switched off and on while a new track waits to fade in: that track is the one played.
        controller.FadeinAudio(MusicEnum.Menu, 1, 1, false, true, false);
        Program.Click("SubMenuMusic.SetMusicOnOff");
        Program.Click("SubMenuMusic.SetMusicOnOff");
        Game.Run(1.1f);
        Assert.True(Music.clip.name == "Menu" && Music.isPlaying);
        NothingThrew();
    }

    [Fact]
    public void ABossKillSlowsTimeAndLowersThePitchThenPutsBothBack()
    {
        Game.Start("Menu");
        Game.Run(1.5f);
        GameObject boss = Scenes.Obj("DeadBoss");
        boss.Box(4, 4, false);
        boss.Add<BossKill>();
        Game.Run(1.1f);
        // Half speed, and the pitch ramped from 1 to 0.5 over half a second of game time.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.InRange(Music.pitch, 0.45f, 0.55f);
        Assert.Null(boss.collider);
        Game.Run(3.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, Music.pitch);
        NothingThrew();
    }

    [Fact]
    public void AreasFadeTheirSoundInAndOutAndSwitchTheMusicOrEmitters()
    {
        Load("SelectDungeon", 0);
        Game.Run(1f);
        Player player = Game.Find<Player>();

        // A ledge high above the doors, for the areas the player is put in.
        Scenes.Obj("Ledge", 0, 44).Box(240, 2, false);
        // The fireplace's sound area: its source is off until the player walks in.
        GameObject fire = (GameObject)Object.Instantiate(Resources.Load("Prefabs/LevelPrefabs/FirePlace"), new Vector3(-100, 50, 0), Quaternion.identity);
        // A music changer that any collider switches.
        GameObject shop = Scenes.Obj("ShopArea", 100, 50);
        shop.Box(10, 10, true);
        SoundChanger changer = shop.Add<SoundChanger>();
        changer.Music = MusicEnum.ShopTheme;
        changer.FadeOutTime = 0.5f;
        changer.FadeInTime = 0.5f;
        // The fireplace is also a zone that turns on the sources under an emitter's AudioParent, and its particles.
        GameObject emitter = Scenes.Obj("Emitter", 260, 50);
        emitter.Box(2, 2, false);
        emitter.Add<Rigidbody>().useGravity = false;
        GameAudio emitterAudio = emitter.Add<GameAudio>();
        emitterAudio.AudioParent = Scenes.Obj("Sounds", 260, 50, emitter.transform);
        AudioSource hum = Scenes.Obj("Hum", 260, 50, emitterAudio.AudioParent.transform).Add<AudioSource>();
        hum.enabled = false;
        ParticleEmitter sparks = emitter.Add<ParticleEmitter>();
        sparks.emit = false;
        Game.Run(0.1f);
        AudioSource fireSource = fire.audio;
        Assert.False(fireSource.enabled);

        player.transform.position = new Vector3(-100, 49, 0);
        Game.Run(0.5f);
        Assert.True(fireSource.enabled && fireSource.isPlaying && fireSource.loop);
        // The player's own zone sound is switched on with it.
        Assert.True(player.MyGameAudio.AudioParent.audio.isPlaying);
        Assert.Equal("CasinoInferno", fireSource.clip.name);
        Assert.InRange(fireSource.volume, 0.4f, 0.6f);
        Game.Run(0.6f);
        Assert.Equal(1f, fireSource.volume);
        // Out again: it fades to silence and is switched off.
        player.transform.position = new Vector3(100, 49, 0);
        Game.Run(0.5f);
        Assert.True(fireSource.enabled);
        Assert.InRange(fireSource.volume, 0.4f, 0.6f);
        Game.Run(0.6f);
        Assert.Equal(0f, fireSource.volume);
        Assert.False(fireSource.enabled);

        // The player is now in the shop area: the shop theme replaced the music.
        Assert.Equal("ShopTheme", Music.clip.name);
        Assert.True(Music.isPlaying);

        emitter.transform.position = new Vector3(-100, 50, 0);
        Game.Run(0.1f);
        Assert.True(hum.enabled);
        Assert.True(sparks.emit && emitter.collider.isTrigger);
        emitter.transform.position = new Vector3(260, 50, 0);
        Game.Run(0.1f);
        Assert.False(hum.enabled);
        Assert.False(sparks.emit || emitter.collider.isTrigger);
        NothingThrew();
    }

    [Fact]
    public void GameAudioPlaysEachTypesClipStandaloneOrLoopingAsAsked()
    {
        Game.Start("Menu");
        Game.Run(0.5f);
        GameAudio sounds = Scenes.Obj("Sounds", 3, 4).Add<GameAudio>().Blank();
        GameObject gunShot = Scenes.Obj("GunShot");
        AudioSource shot = gunShot.Add<AudioSource>();
        shot.clip = new AudioClip("Shot");
        shot.Play();
        gunShot.Add<GunSound>().thisAudioSource = shot;
        // These two, on the persistent audio object, hold nothing and do nothing.
        Assert.NotNull(Game.Find<SoundController>());
        Assert.NotNull(Game.Find<AudioSourceSuspendHack>());
        Game.Run(Program.Frame);
        Assert.NotNull(GameObject.Find("GunShot"));
        AudioSource own = sounds.audio;
        Vector3 here = new Vector3(3, 4, 0);

        foreach (GameAudio.soundTypeEnum type in System.Enum.GetValues(typeof(GameAudio.soundTypeEnum)))
        {
            Call(sounds, "PlayAudio", type, false, false, here, true);
            Assert.Equal(type == GameAudio.soundTypeEnum.TakeDamage ? "TakeDmgAudio" : type + "Audio", own.clip.name);
            Assert.True(own.isPlaying);
        }
        // Without restart a playing clip is kept; once it ends, the next one plays. The gun's
        // sound has ended too, and its object is gone.
        Call(sounds, "PlayAudio", GameAudio.soundTypeEnum.Jump, false, false, here, false);
        Assert.Equal("HitAboveAudio", own.clip.name);
        Game.Run(1.1f);
        Assert.Null(GameObject.Find("GunShot"));
        Call(sounds, "PlayAudio", GameAudio.soundTypeEnum.Jump, false, false, here, false);
        Assert.Equal("JumpAudio", own.clip.name);

        // Standalone: the object's own source is left alone.
        Call(sounds, "PlayAudio", GameAudio.soundTypeEnum.Crumble, false, true, new Vector3(7, 8, 0), false);
        Assert.Equal("JumpAudio", own.clip.name);

        // Looping plays on the own source until StopAudio lets the clip run out; a looping
        // standalone request by type plays nothing.
        Call(sounds, "PlayAudio", GameAudio.soundTypeEnum.Shoot, true, false, here, true);
        Call(sounds, "PlayAudio", GameAudio.soundTypeEnum.Collect, true, true, here, true);
        Game.Run(2f);
        Assert.Equal("ShootAudio", own.clip.name);
        Assert.True(own.isPlaying && own.loop);
        Call(sounds, "StopAudio");
        Assert.False(own.loop);
        Game.Run(1.1f);
        Assert.False(own.isPlaying);
        NothingThrew();
    }

    // ---- backgrounds and effects ----

    [Fact]
    public void TheBackgroundLayersFollowThePlayerAndTheCloudsAndFloorBackgroundDrift()
    {
        Load("TheGame", 55);
        Player player = Game.Find<Player>();
        BackgroundController bg = player.GetComponent<BackgroundController>();
        Game.Run(0.6f);
        float startX = player.transform.position.x;
        Input.SetAxis("Horizontal", 1);
        Game.Run(1f);
        Input.SetAxis("Horizontal", 0);
        Game.Run(0.2f);
        float moved = player.transform.position.x - startX;
        Assert.True(moved > 20, "the player walked " + moved);

        GameObject[] layers = { bg.BgLayer1, bg.BgLayer2, bg.BgLayer3, bg.BgLayer4 };
        for (int i = 0; i < layers.Length; i++)
            Assert.Equal(moved * Scenes.LayerSpeeds[i] / 100, layers[i].renderer.material.mainTextureOffset.x, 3);
        Assert.Equal(Scenes.CloudSpeed / 100 * Time.timeSinceLevelLoad, bg.BgClouds.renderer.material.mainTextureOffset.x, 2);
        // At half the frame rate a walk back moves the layers by the distance walked all the same.
        Input.SetAxis("Horizontal", -1);
        Host.Run(0.5f, 2 * Program.Frame);
        Input.SetAxis("Horizontal", 0);
        Host.Run(0.2f, 2 * Program.Frame);
        Assert.Equal((player.transform.position.x - startX) * Scenes.LayerSpeeds[0] / 100, bg.BgLayer1.renderer.material.mainTextureOffset.x, 3);
        Assert.Equal(bg.myColor, bg.BgLayer2.renderer.material.color);
        // Floor 55 scrolls its room background by one texture a second after a 0.2 s wait.
        Material room = Game.Find<RoomLoader>().backGround.material;
        Assert.Equal(Time.timeSinceLevelLoad - 0.2f, room.mainTextureOffset.x, 1);
        NothingThrew();
    }

    [Fact]
    public void TheLastFloorsScrollBackwardsTwiceAsFastAndShimmer()
    {
        Load("TheGame", 45);
        Game.Run(0.5f);
        Assert.Equal(0f, Game.Find<RoomLoader>().backGround.material.mainTextureOffset.x);
        Assert.False(Game.Find<HeatShimmer>().MyEmitter.emit);

        Load("TheGame", 95);
        Game.Run(0.5f);
        Assert.Equal(-2 * (Time.timeSinceLevelLoad - 0.2f), Game.Find<RoomLoader>().backGround.material.mainTextureOffset.x, 1);
        Assert.True(Game.Find<HeatShimmer>().MyEmitter.emit);
        NothingThrew();
    }

    [Fact]
    public void TheMenuBackgroundScrollsAndShowsTheWinPictureOnceTheGameIsComplete()
    {
        Game.Start("Menu");
        Game.Run(2f);
        Material menu = Game.Find<MainMenuScroll>().BG.renderer.material;
        Assert.Equal(0.05f * 2, menu.mainTextureOffset.x, 2);
        Assert.Equal("MenuBackground", Game.Find<ChangeBG>().thisMaterial.material.name);

        PlayerPrefs.SetInt("Completed", 1);
        Application.LoadLevel("Menu");
        Game.Run(0.1f);
        ChangeBG change = Game.Find<ChangeBG>();
        Assert.Same(change.win, Game.Find<MainMenuScroll>().BG.renderer.material);
        NothingThrew();
    }

    [Fact]
    public void EffectsZoomDestroyDisableAndPickTheControllersMaterial()
    {
        // In the dungeon select the zoom leaves the camera be.
        Load("SelectDungeon", 0);
        Game.Run(1f);
        Assert.Equal(5f, UnityEngine.Camera.main.orthographicSize);

        // On the fourth boss's floor the camera zooms from 40 to the boss's 60; the ghosts' spawn
        // markers are off.
        Load("TheGame", 40);
        Game.Run(Program.Frame);
        GameObject smoke = Scenes.Obj("Smoke");
        smoke.Add<DestroyOverTime>().myTime = 1;
        GameObject hint = Game.Find<StartOverTime>().SpawnPoint01.gameObject;
        // The Pickup prompt that doors show picks E, A, or keeps its own material.
        EorA[] prompts = new EorA[3];
        for (int controller = 0; controller < 3; controller++)
        {
            PlayerPrefs.SetInt("Controller", controller);
            prompts[controller] = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/General/S"))).GetComponent<EorA>();
            Game.Run(Program.Frame);
        }
        Assert.Equal(new[] { "E", "A", "S" }, prompts.Select(p => p.GetComponent<ParticleRenderer>().sharedMaterial.name));
        Assert.False(hint.active);

        Game.Run(0.8f);
        Assert.InRange(UnityEngine.Camera.main.orthographicSize, 48f, 49f);
        Assert.NotNull(GameObject.Find("Smoke"));
        Game.Run(0.3f);
        Assert.Null(GameObject.Find("Smoke"));
        Game.Run(1.5f);
        Assert.Equal(60f, UnityEngine.Camera.main.orthographicSize);
        NothingThrew();
    }

    // ---- news text ----

    [Fact]
    public void TheNewsBoardShowsTheServedTextOrASpaceWhenNothingAnswers()
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        int port = ((IPEndPoint)server.LocalEndpoint).Port;
        Task<string> served = Task.Run(() =>
        {
            using (TcpClient client = server.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                StringBuilder request = new StringBuilder();
                byte[] buffer = new byte[1024];
                while (!request.ToString().Contains("\r\n\r\n"))
                {
                    int n = stream.Read(buffer, 0, buffer.Length);
                    if (n == 0) break;
                    request.Append(Encoding.ASCII.GetString(buffer, 0, n));
                }
                byte[] body = Encoding.UTF8.GetBytes("The devil waits on floor 100");
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                    + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
                return request.ToString().Split('\r')[0];
            }
        });
        // A port that was free a moment ago, where nothing listens.
        TcpListener gone = new TcpListener(IPAddress.Loopback, 0);
        gone.Start();
        int deadPort = ((IPEndPoint)gone.LocalEndpoint).Port;
        gone.Stop();

        try
        {
            // The Menu's news board takes its url from the setting NEWS_URL.
            System.Func<string, string> menuNews = url =>
            {
                System.Environment.SetEnvironmentVariable("NEWS_URL", url);
                Game.Start("Menu");
                SpriteText text = Game.Find<Webtext>().guiText1;
                var clock = System.Diagnostics.Stopwatch.StartNew();
                while (text.Text == "" && clock.Elapsed.TotalSeconds < 15)
                {
                    Game.Run(Program.Frame);
                    Thread.Sleep(5);
                }
                return text.Text;
            };
            string news = menuNews("http://127.0.0.1:" + port + "/news.txt");
            string failed = menuNews("http://127.0.0.1:" + deadPort + "/news.txt");
            Assert.Equal("The devil waits on floor 100", news);
            Assert.Equal(" ", failed);
            Assert.Equal("GET /news.txt HTTP/1.1", served.Result);
        }
        finally { server.Stop(); System.Environment.SetEnvironmentVariable("NEWS_URL", null); }
        NothingThrew();
    }
}
