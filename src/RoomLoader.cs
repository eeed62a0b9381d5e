/*
 * Builds the current room when the scene starts. It reads the saved "level" number from
 * PlayerPrefs and splits it into a tens digit (floor) and a units digit (room), then picks a
 * background material, chooses a room JSON asset, deserializes it into RoomData and instantiates
 * its prefabs under one parent. Start drives every step; GetRandomRoom and GetRandomBossFight only
 * set RoomToLoad, Level001 or saved indices, and initiateLevel must run after roomData is filled.
 * Room 1 of a floor draws nine distinct room indices and saves them as level001 to level009. Rooms
 * 2 to 9 read those indices back, and the floor's boss room deletes them. After instantiating,
 * initiateLevel retints lights and sets sprite animation frames according to the floor.
 */
using UnityEngine;
using JsonFx.Json;

public class RoomLoader : MonoBehaviour
{

	/// <summary>
	/// Groups the room pool so it shows as one field in the Inspector. Room holds the JSON
	/// TextAssets, indexed by the values saved under level001 to level009.
	/// </summary>
	[System.Serializable]
	public class Rooms1_10
	{
		public TextAsset[] Room;
	}
	public Rooms1_10 Rooms;

	/// <summary>
	/// Boss room pool. GetRandomBossFight reads index firstDigt - 1 for floors 1 to 9 and index 9
	/// for level 100, so every floor needs an entry at its position.
	/// </summary>
	[System.Serializable]
	public class BossFight1_10
	{
		public TextAsset[] Bossfight;
	}
	public BossFight1_10 BossFights;

	/// <summary>
	/// When UseStartLevel is set, Start writes StartLevel into the "level" pref before reading it
	/// back, so play begins at that level. The flag is then cleared.
	/// </summary>
	public int StartLevel;
	public bool UseStartLevel;

	/// <summary>
	/// JSON asset that Start deserializes into roomData. Start or GetRandomBossFight sets it before
	/// each Deserialize call.
	/// </summary>
	public TextAsset RoomToLoad;
	private int thisLevel;
	/// <summary>
	/// Parsed room; initiateLevel walks its ObjectsToSpawn list.
	/// </summary>
	private RoomData roomData;
	
	public TextAsset Tutorial;
	/// <summary>
	/// Asset for room 1 of a floor. GetRandomRoom assigns it only while it is still null, and Start
	/// then loads it.
	/// </summary>
	public TextAsset Level001;
	
	private string levelstring;
	
	/// <summary>
	/// Start assigns one of Mat01 to Mat10 to this renderer according to the floor and room.
	/// </summary>
	public Renderer backGround;
	public Material Mat01;
	public Material Mat02;
	public Material Mat03;
	public Material Mat04;
	public Material Mat05;
	public Material Mat06;
	public Material Mat07;
	public Material Mat08;
	public Material Mat09;
	public Material Mat10;

	/// <summary>
	/// Mark which of the nine per-floor slots GetRandomRoom has filled. Its recursion keeps going
	/// while any of them is false.
	/// </summary>
	public bool lvl01;
	public bool lvl02;
	public bool lvl03;
	public bool lvl04;
	public bool lvl05;
	public bool lvl06;
	public bool lvl07;
	public bool lvl08;
	public bool lvl09;

	/// <summary>
	/// Scratch reference to whichever PackedSprite is being edited. It is reassigned before every
	/// use, so nothing carries over between objects.
	/// </summary>
	private PackedSprite theSprite;
	
	/// <summary>
	/// Tens and units of thisLevel. Example: 57 gives 5 and 7, 100 gives 10 and 0, and 0 gives 0
	/// and 0.
	/// </summary>
	private int firstDigt;
	private int lastDigt;

	private bool GetTopLeft;
	private bool GetTopRight;
	private bool GetButtomLeft;
	private bool GetButtomRight;

	
	private bool foundStart;
	
	/// <summary>
	/// RandNumber picks the background on floors 7 and 8. RandNumberTile is drawn again for every
	/// spawned object on floor 7.
	/// </summary>
	private int RandNumber;
	private int RandNumberTile;
	 
	void Awake()
	{	
	}
	
	/// <summary>
	/// Runs the whole load in order: level number, background, room asset, then build. At most one
	/// branch of the units-digit chain runs per call, and levels 100 and 101 have their own checks
	/// after it.
	/// </summary>
	void Start()
	{	
		if(UseStartLevel)
		{
			PlayerPrefs.SetInt("level", StartLevel);
			UseStartLevel = false;
		}
			
		// A missing "level" key reads as 0, which sends play down the tutorial path below.
		thisLevel = PlayerPrefs.GetInt("level");
		firstDigt = thisLevel /10 ;
		lastDigt = thisLevel % 10;
		
		// Floors 1 to 6 and 9 share one background pattern: boss level X0 uses MatX, and every
		// other room on floor X uses the next material. Example: 30 gets Mat03 and 34 gets Mat04.
		// Levels 1 to 9 have tens digit 0 and keep the renderer's current material.
		if (firstDigt == 1 && thisLevel != 100)
		{	
			if (thisLevel == 10)
			{
				backGround.material = Mat01;	
			}
			else
				backGround.material = Mat02;
		}
		
		if (firstDigt == 2)
		{
			if (thisLevel == 20)
			{
				backGround.material = Mat02;
			}
			else
				backGround.material = Mat03;
		}
		
		if (firstDigt == 3)
		{
			if (thisLevel == 30)
			{
				backGround.material = Mat03;
			}
			else
				backGround.material = Mat04;
		}
		
		if (firstDigt == 4)
		{
			if (thisLevel == 40)
			{
				backGround.material = Mat04;
			}
			else
				backGround.material = Mat05;
		}
		
		if (firstDigt == 5)
		{
			if (thisLevel == 50)
			{
				backGround.material = Mat05;
			}
			else
				backGround.material = Mat06;
		}
		
		if (firstDigt == 6)
		{
			if (thisLevel == 60)
			{
				backGround.material = Mat06;
			}
			else
				backGround.material = Mat07;
		}
		
		if (firstDigt == 7)
		{
			// Integer Random.Range excludes its upper bound, so this draws 0 to 5. Level 70 keeps
			// Mat07, and rooms 71 to 79 get one of Mat01 to Mat06.
			RandNumber = Random.Range (0, 6);
			
				if (thisLevel == 70)
				{
					backGround.material = Mat07;
				}
			
				else
				{
					if (RandNumber == 0)
					{	
						backGround.material = Mat01;
					}
					
					if (RandNumber == 1)
					{
						backGround.material = Mat02;
					}
					
					if (RandNumber == 2)
					{
						backGround.material = Mat03;
					}
						
					if (RandNumber == 3)
					{
						backGround.material = Mat04;
					}
					
					if (RandNumber == 4)
					{
						backGround.material = Mat05;
					}
					
					if (RandNumber == 5)
					{
						backGround.material = Mat06;
					}
					
					if (RandNumber == 6)
					{
						backGround.material = Mat07;
					}
				}
					
		}
		
		if (firstDigt == 8)
		{
			// Floor 8 reverses the pattern: boss level 80 gets a random Mat01 to Mat06, and rooms
			// 81 to 89 use Mat09.
			if (thisLevel == 80)
			{
				RandNumber = Random.Range (0, 6);
			
				if (RandNumber == 0)
				{	
					backGround.material = Mat01;
				}
				
				if (RandNumber == 1)
				{
					backGround.material = Mat02;
				}
				
				if (RandNumber == 2)
				{
					backGround.material = Mat03;
				}
					
				if (RandNumber == 3)
				{
					backGround.material = Mat04;
				}
				
				if (RandNumber == 4)
				{
					backGround.material = Mat05;
				}
				
				if (RandNumber == 5)
				{
					backGround.material = Mat06;
				}
				
				if (RandNumber == 6)
				{
					backGround.material = Mat07;
				}
			}
			else
				backGround.material = Mat09;	
		}
		
		if (firstDigt == 9)
		{
			if (thisLevel == 90)
			{
				backGround.material = Mat09;
			}
			else
				backGround.material = Mat10;
		}
		
		// Level 100 has tens digit 10, which none of the floor checks above match, so it is
		// handled by its own check.
		if (thisLevel == 100)
		{
			backGround.material = Mat10;
		}
		
		
		// Room choice by units digit. Level 0 loads the Tutorial asset directly and never touches
		// the saved room indices.
		if(thisLevel == 0)
		{
			//Tutorial
			
			
			RoomToLoad = this.Tutorial;

			// initiateLevel reads roomData, so the parse has to come before it.
			roomData = JsonReader.Deserialize<RoomData>(RoomToLoad.text);
	
			initiateLevel();
		}
		else
			if(lastDigt == 1)
			{
				// GetRandomRoom has to run first. It fills Level001 and saves the nine indices
				// that rooms 2 to 9 of this floor read back.
				GetRandomRoom();
				RoomToLoad = Level001;	
				
				roomData = JsonReader.Deserialize<RoomData>(RoomToLoad.text);

				initiateLevel();
			}
		
			else
			if(lastDigt == 2)
			{
				// Reads the index saved when room 1 of this floor was built. Example: level 34
				// reads "level004". GetInt returns 0 for a missing key, so without that save this
				// loads Room[0].
				RoomToLoad = Rooms.Room[PlayerPrefs.GetInt("level002")];
				roomData = JsonReader.Deserialize<RoomData>(RoomToLoad.text);
				initiateLevel();
			}
		
			else
			if(lastDigt == 3)
			{
				RoomToLoad = Rooms.Room[PlayerPrefs.GetInt("level003")];
				roomData = JsonReader.Deserialize<RoomData>(RoomToLoad.text);
				initiateLevel();
			}
		
			else
			if(lastDigt == 4)
			{
				RoomToLoad = Rooms.Room[PlayerPrefs.GetInt("level004")];
				roomData = JsonReader.Deserialize<RoomData>(RoomToLoad.text);
				initiateLevel();
			}
		
			else
			if(lastDigt == 5)
			{
				RoomToLoad = Rooms.Room[PlayerPrefs.GetInt("level005")];
				roomData = JsonReader.Deserialize<RoomData>(RoomToLoad.text);
				initiateLevel();
			}
			
			else
			if(lastDigt == 6)
			{
				RoomToLoad = Rooms.Room[PlayerPrefs.GetInt("level006")];
				roomData = JsonReader.Deserialize<RoomData>(RoomToLoad.text);
				initiateLevel();
			}
			
			else
			if(lastDigt == 7)
			{
				RoomToLoad = Rooms.Room[PlayerPrefs.GetInt("level007")];
				roomData = JsonReader.Deserialize<RoomData>(RoomToLoad.text);
				initiateLevel();
			}
			
			else
			if(lastDigt == 8)
			{
				RoomToLoad = Rooms.Room[PlayerPrefs.GetInt("level008")];
				roomData = JsonReader.Deserialize<RoomData>(RoomToLoad.text);
				initiateLevel();
			}
			
			else
			if(lastDigt == 9)
			{
				RoomToLoad = Rooms.Room[PlayerPrefs.GetInt("level009")];
				roomData = JsonReader.Deserialize<RoomData>(RoomToLoad.text);
				initiateLevel();
			}
			
			else
			if(lastDigt == 0 && thisLevel != 0 && thisLevel != 100)
			{	
				
				// Boss rooms 10 to 90. Deleting the saved indices makes room 1 of the next floor
				// draw a fresh set; the floor's boss asset is loaded afterwards. Level 0 is
				// handled above and level 100 below, so both are excluded here.
				PlayerPrefs.DeleteKey("level001");
				PlayerPrefs.DeleteKey("level002");
				PlayerPrefs.DeleteKey("level003");
				PlayerPrefs.DeleteKey("level004");
				PlayerPrefs.DeleteKey("level005");
				PlayerPrefs.DeleteKey("level006");
				PlayerPrefs.DeleteKey("level007");
				PlayerPrefs.DeleteKey("level008");
				PlayerPrefs.DeleteKey("level009");
				
				// GetRandomBossFight only changes RoomToLoad. If Bossfight is null, whatever asset
				// RoomToLoad already holds is parsed.
				GetRandomBossFight();
				roomData = JsonReader.Deserialize<RoomData>(RoomToLoad.text);
				initiateLevel();
			}
		
		if (thisLevel == 100)
		{
			// Level 100 loads Bossfight[9]. The saved room indices are not deleted on this path.
			GetRandomBossFight();
			roomData = JsonReader.Deserialize<RoomData>(RoomToLoad.text);
			initiateLevel();
		}
		
		if (thisLevel == 101)
		{
			// Level 101 switches to the GameComplete scene.
			Application.LoadLevel("GameComplete");
		}

	}
	
	/// <summary>
	/// Instantiates every entry in roomData.ObjectsToSpawn and then styles it, so roomData must be
	/// set first. For each object, the per-type light and frame blocks for the current floor run
	/// first. The frame pass at the end then overwrites defaultAnim for sprites with at least 10
	/// animations. Example: a torch on level 80 first gets frame 6 (firstDigt - 2), then the boss
	/// pass sets frame 7 if it has 10 or more animations.
	/// </summary>
	private void initiateLevel()
	{
		//save empty objects in hierachy
		var walls = new GameObject();
		// Every spawned object is parented here, so the whole room sits under one "Walls" object
		// in the hierarchy.
		Transform wallsTransform = walls.transform;
		walls.name = "Walls";
		
		foreach (SpawnType spawn in roomData.ObjectsToSpawn)
		{
			// The prefab is looked up by the enum name of PrefabType under a Resources folder, so
			// each PrefabType value needs a prefab at that path.
			string prefabPath = "Prefabs/LevelPrefabs/" + spawn.PrefabType.ToString();
			Object prefab = Resources.Load(prefabPath);

			Vector3 v = spawn.GetVector3();
			// Unity names instances "Name(Clone)", and the name checks below match against that
			// form.
			GameObject go = Instantiate(prefab, v, Quaternion.identity) as GameObject;
			go.transform.parent = wallsTransform;
			
			// Torch tinting by floor. Level 10 shares tens digit 1 with levels 11 to 19, so it is
			// excluded here and gets only the boss frame pass. These blocks expect a Light
			// somewhere in the torch's hierarchy and a PackedSprite on its root.
			if (firstDigt == 1 && go.name == "Torch(Clone)" && thisLevel != 10)
			{
				Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
				light1.color = new Color(0.6f, 0.9f, 0.19f, 1f);	
				theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
				theSprite.defaultAnim = firstDigt;
			}
			
			else{}
			
			// On floors 2 to 6 the boss level gets frame firstDigt - 1 and a different light color
			// from the rest of the floor. Example: level 20 uses frame 1, while levels 21 to 29
			// use frame 2 with a TEXTURE_OFFSET anchor.
			if (firstDigt == 2 && go.name == "Torch(Clone)")
			{
				if (thisLevel != 20)
				{
					Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = Color.yellow;	
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt;
					theSprite.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
				}
				else
				{
					Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = new Color(0.4f, 0.7f, 0.99f, 1f);	
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt-1;
				}
			}
			
			if (firstDigt == 3 && go.name == "Torch(Clone)")
			{
				if (thisLevel != 30)
				{
				Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = new Color(0.4f, 0.7f, 0.99f, 1f);	
				theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt;
					light1.intensity = 2;
				}
				else
				{
					Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = Color.yellow;	
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt-1;
					theSprite.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
				}
			}
			
			if (firstDigt == 4 && go.name == "Torch(Clone)")
			{
				if (thisLevel != 40)
				{
				Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = new Color(0.6f, 0.9f, 0.19f, 1f);	
				theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt;
				}
				else
				{
					Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = Color.yellow;	
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt-1;
				}
			}
			
			if (firstDigt == 5 && go.name == "Torch(Clone)")
			{
				if (thisLevel != 50)
				{
					Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = new Color(1, 0.4f, 0.4f, 1f);	
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt;
				}
				else
				{
					Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = new Color(0.6f, 0.9f, 0.19f, 1f);	
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt-1;
				}
			}			
			
			if (firstDigt == 6 && go.name == "Torch(Clone)")
			{
				if (thisLevel != 60)
				{
				Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = new Color(1, 0.4f, 0.4f, 1f);	
				theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt;
				}
				else
				{
					Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = new Color(0.6f, 0.9f, 0.19f, 1f);	
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt-1;
				}
			}
			
			// Floor 7 has no block here; its torches are handled in the random per-object block
			// further down. On floors 8 and 9 the non-boss torch also calls PlayAnim, so that
			// animation starts at once instead of only becoming the default. Their boss levels use
			// firstDigt - 2.
			if (firstDigt == 8 && go.name == "Torch(Clone)")
			{
				if (thisLevel != 80)
				{
					Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = new Color(0.6f, 0, 0.7f, 1f);	
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt;
					theSprite.PlayAnim(firstDigt);
				}
				else
				{
					Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = new Color(0.6f, 0.9f, 0.19f, 1f);	
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt-2;
				}
			}
			
			if (firstDigt == 9 && go.name == "Torch(Clone)")
			{
				if (thisLevel != 90)
				{
					Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = new Color(0.6f, 0.9f, 0.19f, 1f);	
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt;
					theSprite.PlayAnim(firstDigt);
				}
				else
				{
					Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
					light1.color = new Color(0.6f, 0, 0.7f, 1f);	
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					theSprite.defaultAnim = firstDigt-2;
				}
			}
			
			//WINDOW		
			if (firstDigt == 1 && go.name == "Window(Clone)" && thisLevel != 10)
			{
			// Windows get a tinted light, the light's Animation component is stopped and the
			// window's AudioSource is disabled.
			Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
					yellowLight.color = new Color(0.6f, 0.9f, 0, 1f);	
				yellowLight.intensity = 1;
			theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
				yellowLight.animation.Stop();
				theSprite.defaultAnim = firstDigt;
				go.gameObject.audio.enabled = false;
			}
			
			else{}	
		
			if (firstDigt == 2 && go.name == "Window(Clone)")
			{
				if (thisLevel != 20)
				{
				Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
						yellowLight.color = Color.yellow;	
					yellowLight.intensity = 2;
				theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					yellowLight.animation.Stop();
					theSprite.defaultAnim = firstDigt;
					go.gameObject.audio.enabled = false;
				}
				else
				{
				Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
						yellowLight.color = new Color(0.6f, 0.9f, 0f, 1f);	
					yellowLight.intensity = 1;
				theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					yellowLight.animation.Stop();
					theSprite.defaultAnim = firstDigt;
					go.gameObject.audio.enabled = false;
				}
			}
		
		// Floor 3 changes windows only on boss level 30. Rooms 31 to 39 get no window change apart
		// from the frame pass.
		if (firstDigt == 3 && go.name == "Window(Clone)" && thisLevel == 30)
			{
				Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
					yellowLight.color = Color.yellow;	
				yellowLight.intensity = 2;
				theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
				yellowLight.animation.Stop();
				theSprite.defaultAnim = firstDigt;
				go.gameObject.audio.enabled = false;
			}
			
			if (firstDigt == 5 && go.name == "Window(Clone)" && thisLevel != 50)
			{
				// Floors 5 and 6 set the window light's intensity but keep the prefab's light
				// color.
				Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
				yellowLight.intensity = 1;
				theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
				yellowLight.animation.Stop();
				theSprite.defaultAnim = firstDigt;
				go.gameObject.audio.enabled = false;
			}
			
			else{}	
		
			if (firstDigt == 8 && go.name == "Window(Clone)" && thisLevel != 80)
			{
				Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
					yellowLight.color = new Color(0.6f, 0, 0.7f, 1f);
				yellowLight.intensity = 2;
				theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
				yellowLight.animation.Stop();
				theSprite.defaultAnim = firstDigt;
				go.gameObject.audio.enabled = false;
			}
			
			else{}	
		
			if (firstDigt == 9 && go.name == "Window(Clone)")
			{
				// Floor 9 restyles windows only on boss level 90.
				if (thisLevel == 90)
				{
					Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
					yellowLight.color = new Color(0.6f, 0, 0.7f, 1f);
					yellowLight.intensity = 2;
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					yellowLight.animation.Stop();
					theSprite.defaultAnim = firstDigt;
					go.gameObject.audio.enabled = false;
				}
			}
			
			if (firstDigt == 6 && go.name == "Window(Clone)" && thisLevel != 60)
			{
				Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
				yellowLight.intensity = 1;
				theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
				yellowLight.animation.Stop();
				theSprite.defaultAnim = firstDigt;
				go.gameObject.audio.enabled = false;
			}
			
			else{}		
			
			//CHANDELIER		
			if (firstDigt == 3 && go.name == "Chandelier(Clone)" && thisLevel != 30)
			{
			// Chandeliers are restyled only on floors 3, 4, 5, 8 and 9. Floor 4 changes them only
			// at level 40; floors 3, 5 and 8 only away from their boss level; floor 9 at every
			// level.
			Light blueLight = (Light)go.GetComponentInChildren(typeof(Light));
					blueLight.color = new Color(0.4f, 0.7f, 0.99f, 1f);	
					blueLight.intensity = 2;
			theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
				blueLight.animation.Stop();
				theSprite.defaultAnim = firstDigt;
				go.gameObject.audio.enabled = false;
			}
			
			else{}	

			if (firstDigt == 4 && go.name == "Chandelier(Clone)")
			{
				if (thisLevel == 40)
				{
					Light blueLight = (Light)go.GetComponentInChildren(typeof(Light));
					blueLight.color = new Color(0.4f, 0.7f, 0.99f, 1f);	
					blueLight.intensity = 2;
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					blueLight.animation.Stop();
					theSprite.defaultAnim = firstDigt;
					go.gameObject.audio.enabled = false;
				}
			}
				
			if (firstDigt == 5 && go.name == "Chandelier(Clone)" && thisLevel != 50)
			{
				// Unlike the other chandelier blocks, this one leaves the light's Animation and
				// the AudioSource running.
				Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
				yellowLight.intensity = 1;
				theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
				theSprite.defaultAnim = firstDigt;
			}
			
			else{}	
		
			if (firstDigt == 8 && go.name == "Chandelier(Clone)" && thisLevel != 80)
			{
				Light blueLight = (Light)go.GetComponentInChildren(typeof(Light));
					blueLight.color = new Color(0.6f, 0, 0.7f, 1f);
					blueLight.intensity = 2;
				theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					blueLight.animation.Stop();
				theSprite.defaultAnim = firstDigt;
				go.gameObject.audio.enabled = false;
			}
			
			else{}	
		
			if (firstDigt == 9 && go.name == "Chandelier(Clone)")
			{
				if (thisLevel != 90)
				{
					Light blueLight = (Light)go.GetComponentInChildren(typeof(Light));
					blueLight.color = new Color(1, 0.7f, 0.1f, 1f);
					blueLight.intensity = 2;
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					blueLight.animation.Stop();
					theSprite.defaultAnim = firstDigt;
					go.gameObject.audio.enabled = false;
				}
				else
				{
					// The level 90 chandelier gets the same light as the other floor 9 levels, but
					// its AudioSource stays enabled.
					Light blueLight = (Light)go.GetComponentInChildren(typeof(Light));
					blueLight.color = new Color(0.6f, 0, 0.7f, 1f);
					blueLight.intensity = 2;
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					blueLight.animation.Stop();
					theSprite.defaultAnim = firstDigt;
				}
			}
			
			// Applies the tileset frame to every sprite in a boss room, not only lights. Boss
			// rooms use the previous floor's frame, so level 40 uses index 3 and level 100 index 9.
			if (thisLevel == 10 || thisLevel == 20 || thisLevel ==30 || thisLevel == 40 || thisLevel == 50 || thisLevel == 60 || thisLevel == 70 || thisLevel == 80 || thisLevel == 90 || thisLevel == 100)
			{
				// Checks the root and then the hierarchy. GetComponentInChildren also searches the
				// object itself, so when the root has a PackedSprite both blocks edit the same
				// sprite. Sprites with fewer than 10 animations are skipped and keep any frame set
				// by the per-type blocks above.
				if (go.GetComponent(typeof(PackedSprite)) != null)
				{
					int AnimNum = firstDigt -1;
					theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
					if (theSprite.animations.Length >= 10)
					{
						theSprite.defaultAnim = AnimNum;
					}
				}
				
				if (go.GetComponentInChildren(typeof(PackedSprite)) != null)
				{
					int AnimNum = firstDigt -1;
					theSprite = (PackedSprite)go.GetComponentInChildren(typeof(PackedSprite));
					if (theSprite.animations.Length >= 10)
					{
						theSprite.defaultAnim = AnimNum;
					}
				}
			}
			
			else
			{
				// Ordinary rooms use the floor number as the frame index. Example: room 57 uses
				// index 5. Floor 7 draws its own below.
				if (firstDigt >= 1 && firstDigt != 7)
				{
					// Levels 1 to 9 have tens digit 0 and skip this pass. On the other floors it
					// overwrites any frame set above, but only on sprites with 10 or more
					// animations.
					if (go.GetComponent(typeof(PackedSprite)) != null)
					{
						theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
						if (theSprite.animations.Length >= 10)
						{
							theSprite.defaultAnim = firstDigt;
						}
					}

					if (go.GetComponentInChildren(typeof(PackedSprite)) != null)
					{
						theSprite = (PackedSprite)go.GetComponentInChildren(typeof(PackedSprite));
						if (theSprite.animations.Length >= 10)
						{
							theSprite.defaultAnim = firstDigt;
						}
					}
				}
				
				
					
					
				//IF 7 THEN RANDOM TILESETS LOOP
			else	if (firstDigt == 7)
				{
					// Drawn inside the loop, so each object gets its own value and one room can
					// mix styles. The value is 0 to 5. The typed blocks below mirror the per-floor
					// ones above, with RandNumberTile standing in for the floor number; a value of
					// 0 matches none of them.
					RandNumberTile = Random.Range (0, 6);
					
					if (RandNumberTile == 1 && go.name == "Torch(Clone)" && thisLevel != 10)
					{
						Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
						light1.color = new Color(0.6f, 0.9f, 0.19f, 1f);	
						theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
						theSprite.defaultAnim = RandNumberTile;
					}
					
					else{}
					
					if (RandNumberTile == 2 && go.name == "Torch(Clone)")
					{
						if (thisLevel != 20)
						{
							Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
							light1.color = Color.yellow;	
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							theSprite.defaultAnim = RandNumberTile;
							theSprite.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
						}
						else
						{
							Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
							light1.color = new Color(0.4f, 0.7f, 0.99f, 1f);	
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							theSprite.defaultAnim = RandNumberTile-1;
						}
					}
					
					if (RandNumberTile == 3 && go.name == "Torch(Clone)")
					{
						if (thisLevel != 30)
						{
							Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
							light1.color = new Color(0.4f, 0.7f, 0.99f, 1f);	
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							theSprite.defaultAnim = RandNumberTile;
							light1.intensity = 2;
						}
						else
						{
							Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
							light1.color = Color.yellow;	
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							theSprite.defaultAnim = RandNumberTile-1;
							theSprite.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
						}
					}
					
					if (RandNumberTile == 4 && go.name == "Torch(Clone)")
					{
						if (thisLevel != 40)
						{
						Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
							light1.color = new Color(0.6f, 0.9f, 0.19f, 1f);	
						theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							theSprite.defaultAnim = RandNumberTile;
						}
						else
						{
							Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
							light1.color = Color.yellow;	
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							theSprite.defaultAnim = RandNumberTile-1;
						}
					}
					
					if (RandNumberTile == 5 && go.name == "Torch(Clone)")
					{
						if (thisLevel != 50)
						{
							Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
							light1.color = new Color(1, 0.4f, 0.4f, 1f);	
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							theSprite.defaultAnim = RandNumberTile;
						}
						else
						{
							Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
							light1.color = new Color(0.6f, 0.9f, 0.19f, 1f);	
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							theSprite.defaultAnim = RandNumberTile-1;
						}
					}
					
					if (RandNumberTile == 6 && go.name == "Torch(Clone)")
					{
						if (thisLevel != 60)
						{
						Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
							light1.color = new Color(1, 0.4f, 0.4f, 1f);	
						theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							theSprite.defaultAnim = RandNumberTile;
						}
						else
						{
							Light light1 = (Light)go.GetComponentInChildren(typeof(Light));
							light1.color = new Color(0.6f, 0.9f, 0.19f, 1f);	
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							theSprite.defaultAnim = RandNumberTile-1;
						}
					}
					
					//WINDOW		
					if (RandNumberTile == 1 && go.name == "Window(Clone)" && thisLevel != 10)
					{
						Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
						yellowLight.color = new Color(0.6f, 0.9f, 0, 1f);	
						yellowLight.intensity = 1;
						theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
						yellowLight.animation.Stop();
						theSprite.defaultAnim = RandNumberTile;
						go.gameObject.audio.enabled = false;
					}
					
					else{}	
				
					if (RandNumberTile == 2 && go.name == "Window(Clone)")
					{
						if (thisLevel != 20)
						{
							Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
							yellowLight.color = Color.yellow;	
							yellowLight.intensity = 2;
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							yellowLight.animation.Stop();
							theSprite.defaultAnim = RandNumberTile;
							go.gameObject.audio.enabled = false;
						}
						else
						{
							Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
							yellowLight.color = new Color(0.6f, 0.9f, 0, 1f);	
							yellowLight.intensity = 1;
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							yellowLight.animation.Stop();
							theSprite.defaultAnim = RandNumberTile;
							go.gameObject.audio.enabled = false;
						}
					}
				if (RandNumberTile == 3 && go.name == "Window(Clone)" && thisLevel == 30)
					{
						Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
						yellowLight.color = Color.yellow;	
						yellowLight.intensity = 2;
						theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
						yellowLight.animation.Stop();
						theSprite.defaultAnim = RandNumberTile;
						go.gameObject.audio.enabled = false;
					}
					
					if (RandNumberTile == 5 && go.name == "Window(Clone)" && thisLevel != 50)
					{
						Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
						yellowLight.intensity = 1;
						theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
						yellowLight.animation.Stop();
						theSprite.defaultAnim = RandNumberTile;
						go.gameObject.audio.enabled = false;
					}
					
					else{}	
				
					if (RandNumberTile == 6 && go.name == "Window(Clone)" && thisLevel != 60)
					{
						Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
						yellowLight.intensity = 1;
						theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
						yellowLight.animation.Stop();
						theSprite.defaultAnim = RandNumberTile;
						go.gameObject.audio.enabled = false;
					}
					
					else{}
					
					//CHANDELIER		
					if (RandNumberTile == 3 && go.name == "Chandelier(Clone)" && thisLevel != 30)
					{
						Light blueLight = (Light)go.GetComponentInChildren(typeof(Light));
						blueLight.color = new Color(0.4f, 0.7f, 0.99f, 1f);	
						blueLight.intensity = 2;
						theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
						blueLight.animation.Stop();
						theSprite.defaultAnim = RandNumberTile;
						go.gameObject.audio.enabled = false;
					}
					
					else{}	

					if (RandNumberTile == 4 && go.name == "Chandelier(Clone)")
					{
						if (thisLevel == 40)
						{
							Light blueLight = (Light)go.GetComponentInChildren(typeof(Light));
							blueLight.color = new Color(0.4f, 0.7f, 0.99f, 1f);	
							blueLight.intensity = 2;
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							blueLight.animation.Stop();
							theSprite.defaultAnim = RandNumberTile;
							go.gameObject.audio.enabled = false;
						}
					}
					
					// The else-if below pairs only with this tile-5 chandelier check. Every other
					// object, chandeliers with other tiles included, goes on to that branch.
					if (RandNumberTile == 5 && go.name == "Chandelier(Clone)")
					{
						if (thisLevel != 50)
						{
							Light yellowLight = (Light)go.GetComponentInChildren(typeof(Light));
							yellowLight.intensity = 1;
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							theSprite.defaultAnim = RandNumberTile;
						}
						
						else{}	
					}
					
					else if (RandNumberTile >= 1)
					{
						// Sets frame firstDigt, which is 7 on this floor, on sprites with 10 or
						// more animations, replacing the tile frame chosen above. Example: a torch
						// on level 73 with tile 3 first gets frame 3 and a tinted light, then
						// frame 7 here. With tile 0 this branch is skipped.
						if (go.GetComponent(typeof(PackedSprite)) != null)
						{
							theSprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));
							if (theSprite.animations.Length >= 10)
							{
								theSprite.defaultAnim = firstDigt;
							}
						}

						if (go.GetComponentInChildren(typeof(PackedSprite)) != null)
						{
							theSprite = (PackedSprite)go.GetComponentInChildren(typeof(PackedSprite));
							if (theSprite.animations.Length >= 10)
							{
								theSprite.defaultAnim = firstDigt;
							}
						}
					}
					
				}
			}
		}
	}
		
	/// <summary>
	/// Chooses the boss asset by floor with no random draw: Bossfight[firstDigt - 1] for floors 1
	/// to 9 and Bossfight[9] for level 100. If the array is null, or no case matches, RoomToLoad is
	/// left as it was.
	/// </summary>
	private void GetRandomBossFight()
	{
		if(BossFights.Bossfight != null)
		{	
			if (firstDigt == 1)
			{
				RoomToLoad = BossFights.Bossfight[0];
			}
			
			if (firstDigt == 2)
			{
				RoomToLoad = BossFights.Bossfight[1];
			}
			
			if (firstDigt == 3)
			{
				RoomToLoad = BossFights.Bossfight[2];
			}
			
			if (firstDigt == 4)
			{
				RoomToLoad = BossFights.Bossfight[3];
			}
			
			if (firstDigt == 5)
			{
				RoomToLoad = BossFights.Bossfight[4];
			}
			
			if (firstDigt == 6)
			{
				RoomToLoad = BossFights.Bossfight[5];
			}
			
			if (firstDigt == 7)
			{
				RoomToLoad = BossFights.Bossfight[6];
			}
			
			if (firstDigt == 8)
			{
				RoomToLoad = BossFights.Bossfight[7];
			}
			
			if (firstDigt == 9)
			{
				RoomToLoad = BossFights.Bossfight[8];
			}
			
			if (thisLevel == 100)
			{
				RoomToLoad = BossFights.Bossfight[9];
			}
		}
	}
	
	/// <summary>
	/// Fills nine per-floor slots with distinct indices into Rooms.Room by recursion. Each call
	/// draws one index and stores it in the first unfilled slot, provided it differs from every
	/// earlier slot's saved index. After a collision no slot branch matches and the last branch
	/// calls again. Finishing needs nine distinct indices, so Rooms.Room must hold at least nine
	/// entries.
	/// </summary>
	private void GetRandomRoom()
	{
		if(Rooms.Room != null)
		{			
			// The upper bound is exclusive, so when Room is not empty this gives 0 to Length - 1.
			int RandomNumber = Random.Range(0, Rooms.Room.Length);
			
			if(Level001 == null && lvl01 == false)
			{
				// Worked case with 12 rooms: a draw of 4 fills slot one and saves level001 = 4. A
				// later draw of 4 fails every slot check and retries, and a following draw of 7
				// becomes level002.
				Level001 = Rooms.Room[RandomNumber];
				PlayerPrefs.SetInt("level001", RandomNumber);
				lvl01 = true;
				GetRandomRoom();
			}
		
			else
				if(lvl02 == false && PlayerPrefs.GetInt("level001") != RandomNumber)
				{
					// Slot one is checked through the saved pref rather than the lvl01 flag, so
					// this comparison works only after the first branch has stored level001.
					PlayerPrefs.SetInt("level002", RandomNumber);
					lvl02 = true;
					GetRandomRoom();
				}
			
			else
				if(lvl03 == false && PlayerPrefs.GetInt("level001") != RandomNumber && PlayerPrefs.GetInt("level002") != RandomNumber)
				{
					PlayerPrefs.SetInt("level003", RandomNumber);
					lvl03 = true;
					GetRandomRoom();
				}
			
			else
				if(lvl04 == false && PlayerPrefs.GetInt("level001") != RandomNumber && PlayerPrefs.GetInt("level002") != RandomNumber && PlayerPrefs.GetInt("level003") != RandomNumber)
				{
					PlayerPrefs.SetInt("level004", RandomNumber);
					lvl04 = true;
					GetRandomRoom();
				}
			
			else
				if(lvl05 == false && PlayerPrefs.GetInt("level001") != RandomNumber && PlayerPrefs.GetInt("level002") != RandomNumber && PlayerPrefs.GetInt("level003") != RandomNumber && PlayerPrefs.GetInt("level004") != RandomNumber)
				{
					PlayerPrefs.SetInt("level005", RandomNumber);
					lvl05 = true;
					GetRandomRoom();
				}
			
			else
				if(lvl06 == false && PlayerPrefs.GetInt("level001") != RandomNumber && PlayerPrefs.GetInt("level002") != RandomNumber && PlayerPrefs.GetInt("level003") != RandomNumber && PlayerPrefs.GetInt("level004") != RandomNumber && PlayerPrefs.GetInt("level005") != RandomNumber)
				{
					PlayerPrefs.SetInt("level006", RandomNumber);
					lvl06 = true;
					GetRandomRoom();
				}
			
			else
				if(lvl07 == false && PlayerPrefs.GetInt("level001") != RandomNumber && PlayerPrefs.GetInt("level002") != RandomNumber && PlayerPrefs.GetInt("level003") != RandomNumber && PlayerPrefs.GetInt("level004") != RandomNumber && PlayerPrefs.GetInt("level005") != RandomNumber && PlayerPrefs.GetInt("level006") != RandomNumber)
				{
					PlayerPrefs.SetInt("level007", RandomNumber);
					lvl07 = true;
					GetRandomRoom();
				}
			
			else
				if(lvl08 == false && PlayerPrefs.GetInt("level001") != RandomNumber && PlayerPrefs.GetInt("level002") != RandomNumber && PlayerPrefs.GetInt("level003") != RandomNumber && PlayerPrefs.GetInt("level004") != RandomNumber && PlayerPrefs.GetInt("level005") != RandomNumber && PlayerPrefs.GetInt("level006") != RandomNumber && PlayerPrefs.GetInt("level007") != RandomNumber)
				{
					PlayerPrefs.SetInt("level008", RandomNumber);
					lvl08 = true;
					GetRandomRoom();
				}
			
			else
				if(lvl09 == false && PlayerPrefs.GetInt("level001") != RandomNumber && PlayerPrefs.GetInt("level002") != RandomNumber && PlayerPrefs.GetInt("level003") != RandomNumber && PlayerPrefs.GetInt("level004") != RandomNumber && PlayerPrefs.GetInt("level005") != RandomNumber && PlayerPrefs.GetInt("level006") != RandomNumber && PlayerPrefs.GetInt("level007") != RandomNumber && PlayerPrefs.GetInt("level008") != RandomNumber)
				{
					PlayerPrefs.SetInt("level009", RandomNumber);
					lvl09 = true;
					GetRandomRoom();
				}
			
			else
				if(lvl01 != true || lvl02 != true || lvl03 != true || lvl04 != true || lvl05 != true || lvl06 != true || lvl07 != true || lvl08 != true || lvl09 != true)
				{
					// Reached after a collision and calls again while any slot is unfilled. Once
					// all nine flags are true this condition is false, and the chain of calls
					// unwinds.
					GetRandomRoom();
				}
			
		}
		
		else
		{
			// With no room array, no slot is filled and Level001 is left unchanged.
			Debug.Log("NO rooms");
		}
		
	}
	
}
