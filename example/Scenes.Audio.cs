// The host's music, backgrounds and effects for the playing scenes: the level's MusicChangerLevel,
// the BackgroundController's parallax layers, the room background's scroll and the heat shimmer;
// and the Menu's news board (Webtext).
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Inspector speeds of the parallax layers 1 to 4 and the clouds, in hundredths as BackgroundController takes them.</summary>
    public static readonly float[] LayerSpeeds = { 10, 20, 30, 40 };
    public const float CloudSpeed = 2;

    static partial void MusicAndBackground(Player player)
    {
        // Plays the floor's theme; Music is the track of the last floor (level 100), the boss intro.
        MusicChangerLevel music = Obj("LevelMusic").Add<MusicChangerLevel>();
        music.Music = MusicEnum.BossfightIntro;
        music.FadeOutTime = 1;
        music.FadeInTime = 2;
        music.ShouldLoop = true;
        music.ShouldChangePitch = false;
        music.ShouldInitiallyPlay = true;

        // BackgroundController takes its own transform as the player's, so it sits on the player;
        // the layers are quads behind the room that follow the camera.
        Transform cam = UnityEngine.Camera.main.transform;
        BackgroundController bg = player.gameObject.Add<BackgroundController>();
        bg.BgLayer1 = BackgroundLayer("BgLayer1", cam, 60);
        bg.BgLayer2 = BackgroundLayer("BgLayer2", cam, 70);
        bg.BgLayer3 = BackgroundLayer("BgLayer3", cam, 80);
        bg.BgLayer4 = BackgroundLayer("BgLayer4", cam, 90);
        bg.BgClouds = BackgroundLayer("BgClouds", cam, 100);
        bg.Layer1Speed = LayerSpeeds[0];
        bg.Layer2Speed = LayerSpeeds[1];
        bg.Layer3Speed = LayerSpeeds[2];
        bg.Layer4Speed = LayerSpeeds[3];
        bg.ClodsSpeed = CloudSpeed;
        bg.myColor = new Color(0.6f, 0.6f, 0.8f, 1f);

        // The room's background scrolls on its own on some floors.
        Object.FindObjectOfType<RoomLoader>().backGround.gameObject.Add<ScrollingBackground>();

        // The heat shimmer of the last floors, off until HeatShimmer turns it on.
        GameObject shimmer = Obj("HeatShimmer", cam.position.x, cam.position.y, cam);
        ParticleEmitter emitter = shimmer.Add<ParticleEmitter>();
        emitter.emit = false;
        shimmer.Add<HeatShimmer>().MyEmitter = emitter;
    }

    static GameObject BackgroundLayer(string name, Transform cam, float z)
    {
        GameObject layer = Obj(name, 0, 0, cam);
        layer.transform.position = new Vector3(cam.position.x, cam.position.y, z);
        layer.Add<Renderer>().sharedMaterial = new Material { name = name };
        return layer;
    }

    /// <summary>The news board: a Webtext that shows the text downloaded from url on its label, in the running scene.</summary>
    static Webtext NewsBoard(string url)
    {
        GameObject board = Obj("News");
        Webtext news = board.Add<Webtext>();
        news.url = url;
        news.guiText1 = Obj("NewsText", 0, 0, board.transform).Add<SpriteText>();
        return news;
    }
}
