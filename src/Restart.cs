/*
 * Lets the player restart or switch characters outside the main menu, using the same per-character
 * starting stats and save keys as the character menu but with no card or button visuals. PlayGame
 * reads the stored character code and calls the matching PlayGame method, which resets that
 * character's stats and loads SelectDungeon. ContinueGame and SetController behave like the menu's
 * versions without animations.
 */
using UnityEngine;

public class Restart : MonoBehaviour {
	
	/// <summary>
	/// Set from the stored "Controller" preference in Start. It starts false, so only a stored 1
	/// turns it on.
	/// </summary>
	private bool controllerOn;
	public UIBtnChangePanel myContinue;

	/// <summary>
	/// Per-character starting stats set in the Inspector, which ResetPrefs copies into the save
	/// keys. There are four blocks, one each for Magician, Major, Hunter and Dragon.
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
		// Only the flag is restored here; no button animation is played, unlike the menu.
		if (PlayerPrefs.GetInt("Controller") == 1)
		{
			controllerOn = true;
		}
	}
	
	/// <summary>
	/// myCharacter is set first because ResetPrefs chooses the stat block from it, and the code
	/// written (1 here, 2 to 4 below) is what PlayGame later reads back.
	/// </summary>
	public void PlayGameMagician()
	{
		myCharacter = myCharacters.Magician;
		
		PlayerPrefs.SetInt("Character", 1);
		
		ResetPrefs();
		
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
	/// Loads TheGame only when "SaveGame" is exactly 1; otherwise the call does nothing.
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
	/// Writes the same thirteen keys as the menu's ResetPrefs, so a restart begins from the
	/// Inspector starting values rather than the current run. Metalguy and King match no branch and
	/// leave the keys unchanged.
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
	/// Flips the flag and stores 0 or 1 under "Controller", so the next scene that reads the
	/// preference sees the new choice.
	/// </summary>
	public void SetController()
	{
		if (controllerOn)
		{
			controllerOn = false;
			PlayerPrefs.SetInt("Controller", 0);
		}
		else if (!controllerOn)
		{
			PlayerPrefs.SetInt("Controller", 1);
			controllerOn = true;
		}
	}

   /// <summary>
   /// Replays the character stored under "Character" by calling its start method, which resets the
   /// stats and loads SelectDungeon. A missing key reads as 0 and, like any value outside 1 to 4,
   /// does nothing. For example, a stored 3 calls PlayGameHunter, which writes the Hunter stats and
   /// the code 3 again.
   /// </summary>
   public void PlayGame()
    {
        if (PlayerPrefs.GetInt("Character") == 1)
        {
            PlayGameMagician();
        }
        else if (PlayerPrefs.GetInt("Character") == 2)
        {
            PlayGameMajor();
        }
        else if (PlayerPrefs.GetInt("Character") == 3)
        {
            PlayGameHunter();
        }
        else if (PlayerPrefs.GetInt("Character") == 4)
        {
            PlayGameDragon();
        }
    }
}
