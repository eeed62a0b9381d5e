/*
 * Central sound manager that survives scene loads and registers itself with SpawnController. It
 * runs music on the source attached to its own object, chosen by MusicEnum from the inspector's
 * MusicClips and cross-faded by a coroutine, and area sounds on a caller's AudioSource, faded with
 * iTween. It also plays one-off clips on temporary child objects or at a world point, and can
 * sweep the pitch of every AudioSource in the scene. fadingInClip is shared between the fade
 * coroutine and the instant stop, so a stop during a fade keeps the clip that was on its way in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AudioController : MonoBehaviour {

    /// <summary>
    /// Searched linearly by ClipType; in startNewAudio, if two entries share a type the later one
    /// ends up playing.
    /// </summary>
    public MusicClip[] MusicClips;
    // The clip a fade will swap in once the old music has faded out.
    AudioClip fadingInClip;
    

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        SpawnController.ThisSpawnController.Register(this);
    }



    internal void StopSoundArea(float _timeOut, bool _shouldChangePitch , GameObject audioObject)
    {
        stopAudio(_timeOut, _shouldChangePitch , audioObject);
    }

    /// <summary>
    /// Both branches do the same thing, so this always starts the sound and returns true.
    /// </summary>
    internal bool StartSoundArea(MusicEnum Sound , float _timeOut , float _timeIn, bool _shouldChangePitch , AudioSource myAudioSource , bool _shouldLoop)
    {
         if (myAudioSource.clip == null)
        {
           
            startNewAudio(Sound , _timeOut , _timeIn, _shouldChangePitch , myAudioSource , _shouldLoop);
            return true;
        }

        startNewAudio(Sound, _timeOut, _timeIn, _shouldChangePitch , myAudioSource , _shouldLoop);

        return true;
    }

    /// <summary>
    /// Compares the loaded clip's asset name with the enum member's name, so an entry whose clip is
    /// named differently restarts on every call. Returns true whenever startNewMusic is reached,
    /// even if no entry matches and nothing starts.
    /// </summary>
    public bool FadeinAudio(MusicEnum _musicEnum , float _timeOut , float _timeIn , bool _shouldChangePitch , bool _shouldLoop = false, bool _forceRestart = false)
    {
        if(audio.clip == null)
        {
            startNewMusic(_musicEnum, _timeOut, _timeIn, _shouldChangePitch, _shouldLoop);
           return true;
            
        }
        else if (audio.clip.name == _musicEnum.ToString() && !_forceRestart)
        {
            return false;
        }
        else
        {
            startNewMusic(_musicEnum, _timeOut, _timeIn, _shouldChangePitch, _shouldLoop);
            return true ;
        }
     
    }
    /// <summary>
    /// Only tweens volume toward 0 on audioObject, with pitch going to 0.3 or to 1 over the same
    /// time; the source keeps playing at zero volume.
    /// </summary>
    void stopAudio(float _timeOut, bool _shouldChangePitch , GameObject audioObject)
    {
        if(_shouldChangePitch)
        {
            iTween.AudioTo(audioObject, 0, 0.3f , _timeOut);
        }
        else
        {
            iTween.AudioTo(audioObject, 0, 1, _timeOut);
        }
        
    }
    void stopAudioInstantly()
    {
        // A fade still waiting to swap in its clip would start that music again after the stop;
        // its clip is taken now, so StartMusic restarts the tune that was fading in.
        StopAllCoroutines();
        if (fadingInClip != null) audio.clip = fadingInClip;
        fadingInClip = null;
        audio.Stop();
    }


    /// <summary>
    /// A source at volume exactly 1 is dropped to 0 first so the tween rises from silence; any
    /// other level, such as one left partway by a fade-out, rises from where it is. Pitch is reset
    /// to 1 at once rather than tweened. If no entry matches Sound, the source is left unchanged.
    /// </summary>
    void startNewAudio(MusicEnum Sound , float _timeOut , float _timeIn , bool _shouldChangePitch , AudioSource myAudioSource , bool _shouldLoop)
    {
       foreach (MusicClip mClip in MusicClips)
        {
           if (mClip.ClipType == Sound)
            {
          
                myAudioSource.clip = mClip.Clip;
                myAudioSource.loop = _shouldLoop;
               
                if(myAudioSource.volume == 1)
                {
                    myAudioSource.volume = 0;
                }

                myAudioSource.pitch = 1;


                iTween.AudioTo(myAudioSource.gameObject, 1, 1, _timeIn);
                myAudioSource.Play();
            }
         }
    }
    /// <summary>
    /// Stores the fade settings on the matching entry for the coroutine to read; it reads
    /// TimeToFadeIn only after its wait, so a later request for the same entry changes the fade-in
    /// of a routine already waiting. Nothing starts if no entry matches.
    /// </summary>
    public void startNewMusic(MusicEnum _musicEnum , float _timeOut , float _timeIn , bool _shouldChangePitch , bool _shouldLoop)
    {
        foreach (MusicClip mClip in MusicClips)
        {
            if (mClip.ClipType == _musicEnum)
            {
                mClip.TimeToFadeIn = _timeIn;
                mClip.TimeToFadeOut = _timeOut;
                mClip.ShouldChangePitch = _shouldChangePitch;

                StartCoroutine(fadeMusicRoutine(mClip, _shouldLoop));
                

            }
        }
    }

    /// <summary>
    /// With music loaded it fades that music out (pitch to 0.3 if ShouldChangePitch), waits the
    /// fade-out time and then swaps the clip; with nothing loaded the swap happens at once.
    /// Example: TimeToFadeOut 1.5 and TimeToFadeIn 2 give 1.5 s down to silence, then the new clip
    /// starts and rises to volume 1 over 2 s.
    /// </summary>
    IEnumerator<WaitForSeconds> fadeMusicRoutine(MusicClip mClip, bool _shouldLoop)
    {
        if (audio.clip != null)
        {
            if(mClip.ShouldChangePitch)
            {
                iTween.AudioTo(gameObject, 0, 0.3f , mClip.TimeToFadeOut);
            }
            else
            {
                iTween.AudioTo(gameObject, 0, 1, mClip.TimeToFadeOut);
            }
           
            // Recorded so that stopAudioInstantly, which ends this routine during the wait, can
            // load this clip instead.
            fadingInClip = mClip.Clip;
            yield return new WaitForSeconds(mClip.TimeToFadeOut);
        }
        audio.clip = mClip.Clip;
        fadingInClip = null;
        audio.loop = _shouldLoop;

        // With music off the clip is still loaded and the volume tween still runs, so StartMusic
        // can later play it.
        if (GameStateController.isMusicOn())
        {
        audio.Play();
        }

        // Pitch returns to 1 at once, undoing any drop from the fade-out.
        audio.pitch = 1;
        iTween.AudioTo(gameObject, 1, 1, mClip.TimeToFadeIn);

    }



    
    /// <summary>
    /// Plays on a new child placed at this object's position, so the sound follows the controller;
    /// the child is destroyed 0.1 s after the clip's length. Reading currentClip.name throws if the
    /// clip is null.
    /// </summary>
    public void SpawnAndPlay(AudioClip currentClip , float _volume)
    {

        GameObject Child = new GameObject("SoundClip: " + currentClip.name);
        AudioSource emitSound = (AudioSource)Child.AddComponent(typeof(AudioSource));
        emitSound.clip = currentClip;
        emitSound.volume = _volume;
        Child.transform.parent = transform;
        Child.transform.position = transform.position;
        emitSound.Play();
        Destroy(Child, currentClip.length + 0.1f);
    }
    public void PlayAtPos(AudioClip currentClip, float _volume  , Vector3 pos)
    {
        // Unity creates and removes its own temporary object for this, so nothing here keeps track
        // of it.
        AudioSource.PlayClipAtPoint(currentClip, pos , _volume);
    }

    internal void StopMusic()
    {
        stopAudioInstantly();
    }
    /// <summary>
    /// Resolves the enum from the clip still loaded and throws unless some entry holds that exact
    /// clip; it then fades it back in over 2 s, looping, with no fade-out time.
    /// </summary>
    internal void StartMusic()
    {
        MusicEnum Music = MusicClip.GetAudioEnum(audio.clip, MusicClips);
        startNewMusic(Music, 0, 2, false, true);
    }

    internal void SetPitch(float intialPitch , float pitchVal , float time , bool shouldForce , float forceVal)
    {
        StartCoroutine(changePitchRoutine(intialPitch,pitchVal , time, shouldForce , forceVal));
        
    }

    /// <summary>
    /// Each frame sets every AudioSource found when the routine started to intialPitch + pitchVal ×
    /// elapsed/timeToSpend. For example, initial 1, pitchVal -0.5 and time 2 give pitch 0.75 after
    /// 1 s. Elapsed can pass timeToSpend by up to a frame, so the last step can overshoot. Sources
    /// created later are left out and destroyed ones are skipped. With shouldForce every pitch then
    /// ends at forceVal.
    /// </summary>
    IEnumerator changePitchRoutine(float intialPitch , float pitchVal , float timeToSpend , bool shouldForce , float forceVal)
    {
        float timeSpend = 0;
        AudioSource[] sources = (GameObject.FindObjectsOfType(typeof(AudioSource)) as AudioSource[]);
        while (timeSpend < timeToSpend)
        {
            timeSpend += Time.deltaTime;
            foreach (AudioSource source in sources)
            {
                if (source != null)
                {
                    source.pitch = intialPitch + pitchVal * (timeSpend / timeToSpend);
                }
            }

            yield return null;
        }
        if (shouldForce)
        {

            foreach (AudioSource source in sources)
            {
                if (source != null)
                {
                    source.pitch = forceVal;
                }
            }
        }
        
    }
}


namespace UnityEngine
{
    
    /// <summary>
    /// Inspector entry pairing a MusicEnum with its clip; the hidden fields are written by
    /// startNewMusic and read by the fade routine.
    /// </summary>
    [Serializable]
    public class MusicClip
    {
        public MusicEnum ClipType;
        public AudioClip Clip;
        [HideInInspector]
        public float TimeToFadeIn;
        [HideInInspector]
        public float TimeToFadeOut;
        [HideInInspector]
        public bool ShouldChangePitch;

        /// <summary>
        /// Returns the type of the first entry whose clip is that exact asset, and throws if none
        /// matches.
        /// </summary>
        internal static MusicEnum GetAudioEnum(AudioClip audioClip , MusicClip[] MusicClips)
        {
            foreach(MusicClip mClip in MusicClips)
            {
                if(mClip.Clip == audioClip)
                {
                    return mClip.ClipType;
                }
            }

            throw new Exception("No matching audioclip could be found");
        }
    }
}

[Serializable]
public class MoveAudioClip
{
    
    public bool isActive = false;
    public AudioEnum Audio;
    [Serializable]
    public enum AudioEnum { AudioAtPos1 = 1 , AudioAtPos2 = 2}
    public AudioClip myAudioClip;

}
