/*
 * The exit door of the side room, paired with the door tagged ShopDoor. ShopDoor.Start calls
 * StartShop, which finds the entrance, caches its components and sets Shop so the exit works.
 * While the player stands in the trigger and holds Pickup, it moves them back to the entrance,
 * restores the level music and tells the camera.
 */
using UnityEngine;
using System.Collections;

public class ShopDoorExit : MonoBehaviour {
    PackedSprite thisSprite;
    PackedSprite otherSprite;
    public bool Shop;
    bool playing;
    bool moving;
    public Transform otherDoor;
    Transform thisTransform;
    AudioSource otherAudioS;
    AudioSource thisAudioS;
    public CameraScrolling Cam;
    private AudioController myAudioController;

    /// <summary>
    /// The MusicEnum being played.
    /// </summary>
    public MusicEnum Music;
    /// <summary>
    /// The fade out time.
    /// </summary>
    public float FadeOutTime;
    /// <summary>
    /// The fade in time.
    /// </summary>
    public float FadeInTime;
    /// <summary>
    /// Should loop?
    /// </summary>
    public bool ShouldLoop = true;
    /// <summary>
    /// Should change pitch?
    /// </summary>
    public bool ShouldChangePitch;
    public bool ShouldInitiallyPlay;

    public GameObject S;
    bool STriggered;
    public MusicChangerLevel levelMusic;
	// Use this for initialization
	void Start () {
         myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
         // The level's MusicChangerLevel is found here so that leaving the room can restore its
         // track.
         levelMusic = (MusicChangerLevel)FindObjectOfType(typeof(MusicChangerLevel));
	}
    public void StartShop()
    {
        Cam = (CameraScrolling)FindObjectOfType(typeof(CameraScrolling));
        otherDoor = GameObject.FindWithTag("ShopDoor").transform;
        thisSprite = this.gameObject.GetComponent(typeof(PackedSprite)) as PackedSprite;
        thisTransform = transform;
        otherSprite = (PackedSprite)otherDoor.gameObject.GetComponent(typeof(PackedSprite));
        otherAudioS = (AudioSource)otherDoor.gameObject.GetComponent(typeof(AudioSource));
        thisAudioS = (AudioSource)transform.gameObject.GetComponent(typeof(AudioSource));
        Shop = true;
        playing = false;
    }

	void OnTriggerStay (Collider other) {
        // Checks the Player tag here, where ShopDoor checks the object's name instead.
        if (other.collider.CompareTag("Player") && Shop && Input.GetButton("Pickup"))
        {
            // Same pause as in ShopDoor: both colliders stay off for 1.53 seconds, so the player
            // is not sent straight back into the room.
            otherDoor.gameObject.collider.enabled = false;
            thisTransform.gameObject.collider.enabled = false;

            other.transform.position = new Vector3(otherDoor.transform.position.x, otherDoor.transform.position.y, 0);
            // Read at exit time, so if StartOverTimeMusic switched to OverTime while the player
            // was inside, that is the track that resumes. Unlike ShopDoor, the last FadeinAudio
            // argument here is false.
            Music = levelMusic.Music;
            myAudioController.FadeinAudio(Music, FadeOutTime, FadeInTime, ShouldChangePitch, ShouldLoop, false);
            StartCoroutine(DeactivatePortal());
            Cam.ExitShop();
        }
        if(!playing)
        {
        }
        // Spawns S 12 units above this door once per visit to the trigger; OnTriggerExit resets
        // the flag.
        if (!STriggered)
        {
            STriggered = true;
            Instantiate(S, new Vector3(transform.position.x, transform.position.y + 12, -3), Quaternion.identity);
        }
	}
    void OnTriggerExit()
    {
        if (STriggered)
        {
            STriggered = false;
        }
    }

    IEnumerator DeactivatePortal()
    {
        yield return new WaitForSeconds(1.53f);
        otherDoor.gameObject.collider.enabled = true;
        thisTransform.gameObject.collider.enabled = true;
    }
}
