/*
 * The entrance door to a side room on the level. Start decides whether it leads to a shop, casino,
 * secret room or elevator, and sets up the matching ShopItem_Random content. It also links to the
 * exit door tagged Shop by calling that door's StartShop. While the player stands in the trigger
 * and holds Pickup, it moves them to the exit, switches the music and tells the camera;
 * ShopDoorExit does the reverse.
 */
using UnityEngine;
using System.Collections;

public class ShopDoor : LevelPrefab {

    bool hasBeenTriggered;
    Transform thisTransform;
    public int AnimTime;
    public PackedSprite DoorSprite;
    public Transform Shop;
    public ShopDoorExit ShopScript;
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
    public bool Closed;
    int thisLevel;
    int firstDigt;
    int lastDigt;
    int chance;
    public GameObject S;
    bool STriggered;
    /// <summary>
    /// Declared inside this class and separate from the RoomEnum that RoomInfo takes from GameEnum.
    /// </summary>
    public enum RoomEnum
    {
      Shop,
      Casino,
      SecretRoom,
      Elevator,
    }
    public RoomEnum ChosenRoom;
    ShopItem_Random ShopItem;

	private void Start()
	{
        thisLevel = PlayerPrefs.GetInt("level");
        firstDigt = thisLevel/10;
        lastDigt = thisLevel%10;

        Cam = (CameraScrolling)FindObjectOfType(typeof(CameraScrolling));
        thisTransform = transform;
        Shop = GameObject.FindWithTag("Shop").transform;
        ShopScript = (ShopDoorExit)Shop.GetComponent(typeof(ShopDoorExit));
        ShopScript.StartShop();
		myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
        Closed = false;
        // ShopItem must be found before SecretRoomPosibble runs, because every room branch calls
        // into it.
        ShopItem = (ShopItem_Random)FindObjectOfType(typeof(ShopItem_Random));
        chance = 10;
        SecretRoomPosibble();
    }
    void SecretRoomPosibble()
    {    
        if (thisLevel <= 100)
        {
            // A roll of 1 out of 0 to 9 gives a secret room 10% of the time on levels up to 100.
            // Levels above 100 skip this roll and never get one.
            int secretRoll = Random.Range(0, 10);
            if (secretRoll == 1) 
            {
                ChosenRoom = RoomEnum.SecretRoom;	
                DoorSprite.PlayAnim("SecretRoom");
                ShopItem.RunSecretRoom();
                Destroy(ShopItem);
            }
            else
            {
                WhichRoom(); 
            } 
        }
        else
        {
            WhichRoom();       
        }
    }
    void WhichRoom()
    {      
          // With chance at 10, rolls 2 and 3 give Casino (20%), rolls 4 to 6 give Elevator (30%)
          // and the rest give Shop (50%). After the secret room roll, levels up to 100 end up with
          // Casino 18%, Elevator 27% and Shop 45%. The single | evaluates both comparisons but
          // gives the same result as ||.
          int roll = Random.Range(0, chance);
          if (roll == 3 | roll == 2) 
            {
                ChosenRoom = RoomEnum.Casino;		  
                DoorSprite.PlayAnim("Casino");
                ShopItem.RunCasion();
                // Destroy removes only the ShopItem_Random component, not its GameObject; the shop
                // branch keeps the component.
                Destroy(ShopItem);
            }
          else if (roll == 4 || roll == 5 || roll == 6) 
            {
                ChosenRoom = RoomEnum.Elevator;		  
                DoorSprite.PlayAnim("Elevator");
                ShopItem.RunElevator();
                Destroy(ShopItem);
            }
            else 
            {
                ChosenRoom = RoomEnum.Shop;
                ShopItem.RunShop();
            } 
    }
			
	private void OnTriggerStay(Collider colliderObject)
	{
        if (!Closed && colliderObject.name == "Player" && Input.GetButton("Pickup"))
        {
            // Both door colliders are turned off before the player moves, so landing inside the
            // exit's trigger does not send them straight back. DeactivatePortal turns the
            // colliders on again after 1.53 seconds.
            Shop.gameObject.collider.enabled = false;
            thisTransform.gameObject.collider.enabled = false;
            colliderObject.transform.position = new Vector3(Shop.transform.position.x, Shop.transform.position.y, 0);

            if (ChosenRoom == RoomEnum.Shop)
            {
                myAudioController.FadeinAudio(MusicEnum.ShopTheme, FadeOutTime, FadeInTime, ShouldChangePitch, ShouldLoop, true);

            }
            else if (ChosenRoom == RoomEnum.SecretRoom)
            {
                myAudioController.FadeinAudio(MusicEnum.SecretRoom, FadeOutTime, FadeInTime, ShouldChangePitch, ShouldLoop, true);
            }
            else if (ChosenRoom == RoomEnum.Casino)
            {
                myAudioController.FadeinAudio(MusicEnum.CasinoInferno, FadeOutTime, FadeInTime, ShouldChangePitch, ShouldLoop, true);
            }
            else if (ChosenRoom == RoomEnum.Elevator)
            {
                myAudioController.FadeinAudio(MusicEnum.Elevator, FadeOutTime, FadeInTime, ShouldChangePitch, ShouldLoop, true);
            }
            StartCoroutine(DeactivatePortal());

            Cam.Shop();
        }
        
        // This runs on the first stay frame whether or not the player enters. It spawns S 12 units
        // above the door once per visit, and again after OnTriggerExit clears the flag. A closed
        // door still spawns it.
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
    /// <summary>
    /// Blocks further entry through this door; the exit door is left as it is.
    /// </summary>
    public void CloseShop()
    {
        DoorSprite.PlayAnim("Closed");
        Closed = true;
    }

    IEnumerator DeactivatePortal()
    {
        yield return new WaitForSeconds(1.53f);
        Shop.gameObject.collider.enabled = true;
        thisTransform.gameObject.collider.enabled = true;
    }
}
