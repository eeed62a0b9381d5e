/*
 * Holds an array of records, each pairing an AudioSource with a playback time and a was-playing
 * flag.
 */
using UnityEngine;



public class AudioSourceSuspendHack : MonoBehaviour {
    private AudioSourceInfo[] sourcesToBeResumed;
    
    private class AudioSourceInfo {
        public AudioSource audioSource;
        public float time;
        public bool wasPlaying;
    }
}
