/*
 * Per-object sound player. On Start it fills a lookup from sound kind to inspector-assigned clip,
 * adds its own AudioSource with linear 3D rolloff between 1 and 40 units, and takes the shared
 * AudioController from SpawnController. PlayAudio either plays on that source, optionally only
 * when it is idle and optionally looping, or hands a one-shot to the controller to play at a world
 * position. Fade and music calls are forwarded to the controller, passing this object's source or
 * game object so the controller's tweens act on them. Start must run before any PlayAudio or
 * SoundArea use, since the source and the lookup are created there.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameAudio : MonoBehaviour {

    internal AudioSource myAudioSource;
    AudioController myAudioController;
    public bool playInitialLoopAudio;
    public bool IsInitiallyActive = true;

    /// <summary>
    /// Distances in world units for the rolloff set in Start; with linear rolloff the volume
    /// reaches silence at 40.
    /// </summary>
    int minAudioDistance3D=1;
    int maxAudioDistance3D=40;

    /// <summary>
    /// Filled once in Start; indexing a kind with no entry throws KeyNotFoundException.
    /// </summary>
    Dictionary<soundTypeEnum, AudioClip> audioDictionary = new Dictionary<soundTypeEnum, AudioClip>();

    public AudioClip TakeDmgAudio;
    public AudioClip CrumbleAudio;
    public AudioClip CollectAudio;
    public AudioClip JumpAudio;
    public AudioClip HitwallAudio;
    public AudioClip ShootAudio;
    public AudioClip AchievementAudio;
    public AudioClip PlayerDieAudio;
    public AudioClip PlayerSpawnAudio;
    public AudioClip HitAboveAudio;

    #region SoundEnumeration
    /// <summary>
    /// Values start at 1, so default(soundTypeEnum), which is 0, is not a member and has no clip in
    /// the lookup.
    /// </summary>
    public enum soundTypeEnum { TakeDamage = 1, Crumble = 2, Collect = 3, Jump = 4, Hitwall = 5, Shoot = 6 , Achievement = 7 , PlayerDie = 8 , PlayerSpawn = 9 , HitAbove = 10  };
    #endregion
    public GameObject AudioParent;
    void Awake() { 
        
     
    }

    void Start()
    {
        initHashTable();
        // Standalone one-shots and all fades go through this shared controller.
        myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
        // The source is created at runtime, so myAudioSource stays null until Start has run;
        // SoundArea reads it directly.
        myAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        myAudioSource.minDistance = minAudioDistance3D;
        myAudioSource.maxDistance = maxAudioDistance3D;
        myAudioSource.rolloffMode = AudioRolloffMode.Linear;

        if (playInitialLoopAudio)
        {
        }

       
        // An inactive object keeps its source disabled until something such as SoundArea enables
        // it.
        if (!IsInitiallyActive)
        {
            myAudioSource.enabled = false;
        }
        
    }
    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so this must run only once per instance; clips
    /// left unassigned are stored as null.
    /// </summary>
    void initHashTable()
    {
        audioDictionary.Add(soundTypeEnum.TakeDamage, TakeDmgAudio);
        audioDictionary.Add(soundTypeEnum.Crumble, CrumbleAudio);
        audioDictionary.Add(soundTypeEnum.Collect, CollectAudio);
        audioDictionary.Add(soundTypeEnum.Jump, JumpAudio);
        audioDictionary.Add(soundTypeEnum.Hitwall, HitwallAudio);
        audioDictionary.Add(soundTypeEnum.Shoot, ShootAudio);
        audioDictionary.Add(soundTypeEnum.Achievement, AchievementAudio);
        audioDictionary.Add(soundTypeEnum.PlayerDie, PlayerDieAudio);
        audioDictionary.Add(soundTypeEnum.PlayerSpawn, PlayerSpawnAudio);
        audioDictionary.Add(soundTypeEnum.HitAbove, HitAboveAudio);

    }
    /// <summary>
    /// Non-looping and not standalone: with shouldRestart false the clip is ignored while the
    /// source is busy, otherwise it replaces whatever plays. Standalone sends a one-shot at playPos
    /// at volume 1 through the controller and leaves this source alone. Looping always plays on
    /// this source whatever shouldBeStandalone says, and playPos is then unused. loop is never set
    /// back to false here, so after a looping call later one-shots on this source also loop until
    /// StopAudio.
    /// </summary>
    internal void PlayAudio(AudioClip audioClip, bool shouldLoop, bool shouldBeStandalone, Vector3 playPos , bool shouldRestart )
    {
        
            if(!shouldLoop)
            {
                if (!shouldBeStandalone)
                {
                    if (!shouldRestart)
                    {
                        if (!myAudioSource.isPlaying)
                        {
                            myAudioSource.clip = audioClip;
                            myAudioSource.Play();
                        }
                    }
                    else
                    {
                        myAudioSource.clip = audioClip;
                        myAudioSource.Play();
                    }
                }
                else
                {
                    myAudioController.PlayAtPos(audioClip , 1 , playPos);
                }
            }
            else
            {
                if (!shouldRestart)
                {
                    if (!myAudioSource.isPlaying)
                    {
                        myAudioSource.loop = true;
                        myAudioSource.clip = audioClip;
                        myAudioSource.Play();
                    }
                }
                else
                {
                    myAudioSource.loop = true;
                    myAudioSource.clip = audioClip;
                    myAudioSource.Play();
                }
            }
      
    }

    /// <summary>
    /// Same branching as the clip overload after looking up the clip by kind, except that a looping
    /// standalone request does nothing at all.
    /// </summary>
    internal void PlayAudio( soundTypeEnum soundType, bool shouldLoop, bool shouldBeStandalone, Vector3 playPos , bool shouldRestart)
    {
       // Throws if soundType has no entry, for example a value cast from 0 or 11.
       AudioClip ClipToBePlayed = audioDictionary[soundType];

        if (!shouldLoop)
        {
            if (!shouldBeStandalone)
            {
                if (!shouldRestart)
                {
                    if (!myAudioSource.isPlaying)
                    {
                        myAudioSource.clip = ClipToBePlayed;
                        myAudioSource.Play();
                    }
                }
                else
                {
                    myAudioSource.clip = ClipToBePlayed;
                    myAudioSource.Play();
                }
            }
            else
            {
                myAudioController.PlayAtPos(ClipToBePlayed, 1, playPos);
            }
        }
        else
        {
            if(!shouldBeStandalone)
            {
                if (!shouldRestart)
                {
                    if (!myAudioSource.isPlaying)
                    {
                        myAudioSource.loop = true;
                        myAudioSource.clip = ClipToBePlayed;
                        myAudioSource.Play();
                    }
                }
                else 
                {
                    myAudioSource.loop = true;
                    myAudioSource.clip = ClipToBePlayed;
                    myAudioSource.Play();
                }
            }
            
        }
    }
    /// <summary>
    /// Only clears looping: the current pass of the clip plays to its end and then stops, with no
    /// fade or immediate halt.
    /// </summary>
    internal void StopAudio()
    {
        myAudioSource.loop = false;
    }


    /// <summary>
    /// Hands this object's own source to the controller, which swaps in the clip for Sound and
    /// raises the volume to 1 over _timeIn; _timeOut and _shouldChangePitch are passed along but
    /// StartSoundArea's path does not use them.
    /// </summary>
    internal void FadeInSound(MusicEnum Sound, float _timeOut, float _timeIn, bool _shouldChangePitch , bool _shouldLoop)
    {
        
        myAudioController.StartSoundArea(Sound, _timeOut, _timeIn, _shouldChangePitch , myAudioSource, _shouldLoop);

    }

    /// <summary>
    /// Tweens this object's volume to 0 over FadeOutTime, and with ShouldChangePitch its pitch to
    /// 0.3; the source is neither stopped nor disabled here.
    /// </summary>
    internal void FadeOutSound(float FadeOutTime, bool ShouldChangePitch)
    {
        myAudioController.StopSoundArea(FadeOutTime,ShouldChangePitch , gameObject);

    }
    /// <summary>
    /// Acts on the controller's own music source, not this object's; _forceRestart is false, so a
    /// request for the music already loaded is ignored.
    /// </summary>
    internal void ChangeMusic(MusicEnum _musicEnum , float _timeOut , float _timeIn , bool _shouldChangePitch , bool _shouldLoop)
    {
        myAudioController.FadeinAudio(_musicEnum, _timeOut, _timeIn, _shouldChangePitch , _shouldLoop , false);
    }
    
}
