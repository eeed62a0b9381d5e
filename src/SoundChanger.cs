/*
 * Asks the shared audio controller to fade to the chosen music track: once at Start when
 * ShouldInitiallyPlay is set, and again whenever a collider enters this object's trigger.
 */
using UnityEngine;

public class SoundChanger : MonoBehaviour
{
    private AudioController myAudioController;

    public MusicEnum Music;

    public float FadeOutTime;
    public float FadeInTime;
    public bool ShouldLoop = true;
    public bool ShouldChangePitch;
    public bool ShouldInitiallyPlay;
    // Use this for initialization
    void Start()
    {
        myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
        if (ShouldInitiallyPlay)
            myAudioController.FadeinAudio(Music, FadeOutTime, FadeInTime, ShouldChangePitch, ShouldLoop, false);
    }

    void OnTriggerEnter(Collider colliderObject)
    {
        // The entering collider isn't checked, so any object, not only the player, switches the
        // track.
        myAudioController.FadeinAudio(Music, FadeOutTime, FadeInTime, ShouldChangePitch, ShouldLoop, false);
    }
}
