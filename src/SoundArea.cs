/*
 * Trigger zone that plays area music on a GameAudio while the player is inside. Entering enables
 * that object's source and fades the chosen clip in. Leaving fades it out and, after the fade
 * time, disables the source if its volume reached zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundArea : MonoBehaviour {
    
      public GameAudio myGameAudio;
    public MusicEnum Sound;
    public float FadeOutTime;
    public float FadeInTime;
    public bool ShouldLoop = true;
    GameObject PlayerObject;
    public bool ShouldChangePitch;


    void Start()
    {
        PlayerObject = SpawnController.ThisSpawnController.PlayerObject.gameObject;
    }

    void OnTriggerEnter(Collider colliderObject)
    {
        if(colliderObject.gameObject == PlayerObject)
        {
            myGameAudio.myAudioSource.enabled = true;
            
            myGameAudio.FadeInSound (Sound , FadeOutTime , FadeInTime , ShouldChangePitch , ShouldLoop);
            
        }
    }

    void OnTriggerExit(Collider colliderObject)
    {
        if (colliderObject.gameObject == PlayerObject)
        {
            myGameAudio.FadeOutSound (FadeOutTime , ShouldChangePitch);

            StartCoroutine(WaitCheckAndStopAudio(FadeOutTime));
            
        }
    }

    IEnumerator<WaitForSeconds> WaitCheckAndStopAudio( float FadeOutTime)
    {
        yield return new WaitForSeconds(FadeOutTime);
        // Exact comparison with 0: if the player re-entered during the fade the volume is rising
        // again, so the source stays enabled.
        if (myGameAudio.myAudioSource.volume == 0)
        {
            myGameAudio.myAudioSource.enabled = false;
        }
    }
}
