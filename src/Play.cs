/*
 * Drives the character menu. Start reads saved preferences to set the controller toggle, grey out
 * Continue when there is no save, and lock the Major, Hunter and Dragon cards unless their secret
 * flags are set. The PlayGame methods record the chosen character, copy that character's Inspector
 * starting stats into the shared save keys through ResetPrefs, and then load SelectDungeon.
 * ContinueGame goes straight to TheGame when a save exists, and SetController flips the stored
 * controller preference.
 */
using UnityEngine;

public class Play : MonoBehaviour {
	
	/// <summary>
	/// Mirrors the stored "Controller" preference (1 on, 0 off). Start reads it, and SetController
	/// flips this flag and the stored value together.
	/// </summary>
	private bool controllerOn;
	public PackedSprite controllerButton;
	public UIBtnChangePanel myContinue;

	/// <summary>
	/// Starting stats for the Magician, which ResetPrefs copies into the shared save keys when this
	/// character is picked. The Major, Hunter and Dragon blocks below follow the same pattern.
	/// </summary>
	public int MagicianHeartCap;
	public int MagicianHeart;
	public int MagicianBombs;
	public string MagicianWeapon;
	public int MagicianGold;
	public string MagicianProtector;
	public int MagicianFlashLight;
	public int MagicianBulletSize;
	public int MagicianBulletDmg;
	public int MagicianBulletRange;
	public int MagicianWeaponLevel;
	public string MagicianSymbol;
	public float MagicianSymbolCharge;


	/// <summary>
	/// Major card visuals. While "SecretMajor" is not 1, Start hides these renderers and removes
	/// the play button's collider; the Hunter and Dragon blocks work the same way.
	/// </summary>
	public PackedSprite MajorSprite;
	public Renderer MajorSpriteBomb;
	public Renderer MajorSpriteHearts;
	public Renderer MajorPowerUp;
	public Renderer MajorText01;
	public Renderer MajorText02;
	public Renderer MajorText03; 
	public Renderer MajorPlay;
	
	public int MajorHeartCap;
	public int MajorHeart;
	public int MajorBombs;
	public string MajorWeapon;
	public int MajorGold;
	public string MajorProtector;
	public int MajorFlashLight;
	public int MajorBulletSize;
	public int MajorBulletDmg;
	public int MajorBulletRange;
	public int MajorWeaponLevel;
	public string MajorSymbol;
	public float MajorSymbolCharge;


	public PackedSprite HunterSprite;
	public Renderer HunterSpriteBomb;
	public Renderer HunterSpriteHearts;
	public Renderer HunterPowerUp;
	public Renderer HunterText01;
	public Renderer HunterText02;
	public Renderer HunterText03; 
	public Renderer HunterPlay;
	
	public int HunterHeartCap;
	public int HunterHeart;
	public int HunterBombs;
	public string HunterWeapon;
	public int HunterGold;
	public string HunterProtector;
	public int HunterFlashLight;
	public int HunterBulletSize;
	public int HunterBulletDmg;
	public int HunterBulletRange;
	public int HunterWeaponLevel;
	public string HunterSymbol;
	public float HunterSymbolCharge;


	public PackedSprite DragonSprite;
	public Renderer DragonSpriteBomb;
	public Renderer DragonSpriteHearts;
	public Renderer DragonPowerUp;
	public Renderer DragonText01;
	public Renderer DragonText02;
	public Renderer DragonText03; 
	public Renderer DragonPlay;
	
	public int DragonHeartCap;
	public int DragonHeart;
	public int DragonBombs;
	public string DragonWeapon;
	public int DragonGold;
	public string DragonProtector;
	public int DragonFlashLight;
	public int DragonBulletSize;
	public int DragonBulletDmg;
	public int DragonBulletRange;
	public int DragonWeaponLevel;
	public string DragonSymbol;
	public float DragonSymbolCharge;



	/// <summary>
	/// The order here does not decide the stored character code, because the PlayGame methods write
	/// 1 to 4 explicitly. Metalguy and King have no start method or stat block.
	/// </summary>
	public enum myCharacters
	{
		Magician,
		Major,
		Hunter,
		Dragon,
		Metalguy,
		King
		
	}
	public myCharacters myCharacter;



	public PackedSprite MetalguySprite;
	public PackedSprite KingSprite;
	




	void Start ()
	{

		// GetInt returns 0 for a missing key, so a fresh install takes the Disabled branch. Any
		// other value plays neither animation and leaves controllerOn false.
		if (PlayerPrefs.GetInt("Controller") == 1)
        {
            controllerOn = true;
            controllerButton.PlayAnim("Active");
        }
        else if (PlayerPrefs.GetInt("Controller") == 0)
        {
            controllerOn = false;
			if (controllerButton != null)
			{
            	controllerButton.PlayAnim("Disabled");
			}
        }

        // With no saved game, the Continue button is put in state 3 and its input is switched off,
        // so ContinueGame is not reached from it.
        if (PlayerPrefs.GetInt("SaveGame") == 0)
        {
			myContinue.SetState(3);
			myContinue.controlIsEnabled = false;
			

        }

        // Only a stored 1 unlocks the card; any other value, including a missing key, counts as
        // locked.
        if (PlayerPrefs.GetInt("SecretMajor") == 1)
        {
            MajorSprite.PlayAnim("Unlocked");
        }
        else if (PlayerPrefs.GetInt("SecretMajor") != 1)
        {
            MajorSprite.PlayAnim("Locked");
			MajorSpriteBomb.enabled = false;
			MajorSpriteHearts.enabled = false;
			MajorPowerUp.enabled = false;
			MajorText01.enabled = false;
			MajorText02.enabled = false;
			MajorText03.enabled = false;
			MajorPlay.enabled = false;
			// Removing the collider as well as hiding the renderer keeps the invisible play button
			// from being hit by input.
			Destroy(MajorPlay.collider);
        }

        if (PlayerPrefs.GetInt("SecretHunter") == 1)
        {
            HunterSprite.PlayAnim("Unlocked");
        }
        else if (PlayerPrefs.GetInt("SecretHunter") != 1)
        {
            HunterSprite.PlayAnim("Locked");
			HunterSpriteBomb.enabled = false;
			HunterSpriteHearts.enabled = false;
			HunterPowerUp.enabled = false;
			HunterText01.enabled = false;
			HunterText02.enabled = false;
			HunterText03.enabled = false;
			HunterPlay.enabled = false;
			Destroy(HunterPlay.collider);
        }

        if (PlayerPrefs.GetInt("SecretDragon") == 1)
        {
            DragonSprite.PlayAnim("Unlocked");
        }
        else if (PlayerPrefs.GetInt("SecretDragon") != 1)
        {
            DragonSprite.PlayAnim("Locked");
			DragonSpriteBomb.enabled = false;
			DragonSpriteHearts.enabled = false;
			DragonPowerUp.enabled = false;
			DragonText01.enabled = false;
			DragonText02.enabled = false;
			DragonText03.enabled = false;
			DragonPlay.enabled = false;
			Destroy(DragonPlay.collider);
        }






	}

    /// <summary>
    /// Each PlayGame method sets myCharacter before calling ResetPrefs, because ResetPrefs picks
    /// the stat block from it. The stored code (1 Magician, 2 Major, 3 Hunter, 4 Dragon) is what
    /// Restart.PlayGame reads back.
    /// </summary>
    public void PlayGameMagician()
    {
        myCharacter = myCharacters.Magician;

        PlayerPrefs.SetInt("Character", 1);

        ResetPrefs();

        // The scene change comes last, so every preference is already written when SelectDungeon
        // loads.
        Application.LoadLevel("SelectDungeon");
    }

    public void PlayGameMajor()
    {
        myCharacter = myCharacters.Major;

        PlayerPrefs.SetInt("Character", 2);

        ResetPrefs();

        Application.LoadLevel("SelectDungeon");
    }

    public void PlayGameHunter()
    {
        myCharacter = myCharacters.Hunter;

        PlayerPrefs.SetInt("Character", 3);

        ResetPrefs();


        Application.LoadLevel("SelectDungeon");
    }

    public void PlayGameDragon()
    {
        myCharacter = myCharacters.Dragon;

        PlayerPrefs.SetInt("Character", 4);

        ResetPrefs();


        Application.LoadLevel("SelectDungeon");
    }



	/// <summary>
	/// Does nothing unless "SaveGame" is exactly 1; Start also disables the button when it is 0.
	/// </summary>
	public void ContinueGame()
	{
		
		if (PlayerPrefs.GetInt("SaveGame") == 1)
		{
			Application.LoadLevel("TheGame");

		}

	}

	

    private void QuitGame()
    {
        Application.Quit();
    }



    /// <summary>
    /// Overwrites the thirteen shared save keys with the chosen character's Inspector values, which
    /// starts a fresh run. Metalguy or King match no branch and leave the keys as they were.
    /// </summary>
    private void ResetPrefs()
    {
        if (myCharacter == myCharacters.Magician)
        {


            PlayerPrefs.SetInt("heartCap", MagicianHeartCap);
            PlayerPrefs.SetInt("heart", MagicianHeart);
            PlayerPrefs.SetInt("bombs", MagicianBombs);
            PlayerPrefs.SetString("weapon", MagicianWeapon);
            PlayerPrefs.SetInt("gold", MagicianGold);
            PlayerPrefs.SetString("Protector", MagicianProtector);
            PlayerPrefs.SetInt("FlashLight", MagicianFlashLight);
            PlayerPrefs.SetInt("bulletSize", MagicianBulletSize);
            // The damage and range fields are stored under "ExtraDamage" and "ExtraRange", not
            // under names that match the fields.
            PlayerPrefs.SetInt("ExtraDamage", MagicianBulletDmg);
            PlayerPrefs.SetInt("ExtraRange", MagicianBulletRange);
            PlayerPrefs.SetInt("WeaponLevel", MagicianWeaponLevel);
            PlayerPrefs.SetString("Symbol", MagicianSymbol);
            PlayerPrefs.SetFloat("SymbolCharge", MagicianSymbolCharge);

            Debug.Log("play magician");
        }
        else if (myCharacter == myCharacters.Major)
        {


            PlayerPrefs.SetInt("heartCap", MajorHeartCap);
            PlayerPrefs.SetInt("heart", MajorHeart);
            PlayerPrefs.SetInt("bombs", MajorBombs);
            PlayerPrefs.SetString("weapon", MajorWeapon);
            PlayerPrefs.SetInt("gold", MajorGold);
            PlayerPrefs.SetString("Protector", MajorProtector);
            PlayerPrefs.SetInt("FlashLight", MajorFlashLight);
            PlayerPrefs.SetInt("bulletSize", MajorBulletSize);
            PlayerPrefs.SetInt("ExtraDamage", MajorBulletDmg);
            PlayerPrefs.SetInt("ExtraRange", MajorBulletRange);
            PlayerPrefs.SetInt("WeaponLevel", MajorWeaponLevel);
            PlayerPrefs.SetString("Symbol", MajorSymbol);
            PlayerPrefs.SetFloat("SymbolCharge", MajorSymbolCharge);

            Debug.Log("play majoor");
        }
        else if (myCharacter == myCharacters.Hunter)
        {


            PlayerPrefs.SetInt("heartCap", HunterHeartCap);
            PlayerPrefs.SetInt("heart", HunterHeart);
            PlayerPrefs.SetInt("bombs", HunterBombs);
            PlayerPrefs.SetString("weapon", HunterWeapon);
            PlayerPrefs.SetInt("gold", HunterGold);
            PlayerPrefs.SetString("Protector", HunterProtector);
            PlayerPrefs.SetInt("FlashLight", HunterFlashLight);
            PlayerPrefs.SetInt("bulletSize", HunterBulletSize);
            PlayerPrefs.SetInt("ExtraDamage", HunterBulletDmg);
            PlayerPrefs.SetInt("ExtraRange", HunterBulletRange);
            PlayerPrefs.SetInt("WeaponLevel", HunterWeaponLevel);
            PlayerPrefs.SetString("Symbol", HunterSymbol);
            PlayerPrefs.SetFloat("SymbolCharge", HunterSymbolCharge);


        }
        else if (myCharacter == myCharacters.Dragon)
        {


            PlayerPrefs.SetInt("heartCap", DragonHeartCap);
            PlayerPrefs.SetInt("heart", DragonHeart);
            PlayerPrefs.SetInt("bombs", DragonBombs);
            PlayerPrefs.SetString("weapon", DragonWeapon);
            PlayerPrefs.SetInt("gold", DragonGold);
            PlayerPrefs.SetString("Protector", DragonProtector);
            PlayerPrefs.SetInt("FlashLight", DragonFlashLight);
            PlayerPrefs.SetInt("bulletSize", DragonBulletSize);
            PlayerPrefs.SetInt("ExtraDamage", DragonBulletDmg);
            PlayerPrefs.SetInt("ExtraRange", DragonBulletRange);
            PlayerPrefs.SetInt("WeaponLevel", DragonWeaponLevel);
            PlayerPrefs.SetString("Symbol", DragonSymbol);
            PlayerPrefs.SetFloat("SymbolCharge", DragonSymbolCharge);


        }


    }

    

    /// <summary>
    /// Flips controllerOn, stores 0 or 1 under "Controller" so later scenes can read it back, and
    /// plays the matching button animation.
    /// </summary>
    public void SetController()
    {
        if (controllerOn)
        {
            controllerOn = false;
            PlayerPrefs.SetInt("Controller", 0);
            controllerButton.PlayAnim("Disabled");
        }
        else if (!controllerOn)
        {
            PlayerPrefs.SetInt("Controller", 1);
            controllerOn = true;
            controllerButton.PlayAnim("Active");
        }
    }



    /// <summary>
    /// Only logs here. In Restart, the method with the same name replays the stored character.
    /// </summary>
    public void PlayGame()
    {
        Debug.Log("RESTART");

    }



}
