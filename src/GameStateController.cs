/*
 * Saves and loads game progress through PlayerPrefs and keeps it in the static myGameState. Each
 * level and achievement is saved under its enum name as a semicolon-joined string. LoadGameState
 * parses the stored strings, creates and saves defaults for missing ones, appends all of them to
 * myGameState's lists and then builds its dictionaries; SetLevelState and SetAchievementState
 * write changes back. The object survives scene loads and loads in Start, which needs
 * SpawnController.ThisSpawnController and its LevelContainerObject to be ready.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameStateController : MonoBehaviour 
{
    public static GameState myGameState = new GameState();

	void Awake(){ 
		DontDestroyOnLoad(gameObject);
	}
	void Start(){
		LoadGameState();
	}
    internal static GameState LoadGameState()
    {
		
		LevelContainer lc = SpawnController.ThisSpawnController.LevelContainerObject;
        List<LevelInfo> levelInfos = lc.Levels;
		List<Achievement> achievements = lc.Achievements;

		// In a fresh save only Level_s01e01 starts enabled. A missing level is saved at once, so
		// its key exists on the next launch.
		foreach (LevelInfo level in levelInfos){
			if (PlayerPrefs.HasKey (level.levelName.ToString ())) {
				string splitString = PlayerPrefs.GetString (level.levelName.ToString ());
				LevelState newLevelState = getLevelStateFromSplitString (splitString);
				myGameState.levelStates.Add(newLevelState);
			}else{
				LevelState levelstate = new LevelState(level.levelName);
				
				if(level.levelName == GameEnums.LevelEnum.Level_s01e01)		
					levelstate.IsEnabled = true;
				
				myGameState.levelStates.Add(levelstate);
				setSplitStringFromLevelState(levelstate);
			}
		}
		foreach (Achievement thisAchievement in achievements){
			if (PlayerPrefs.HasKey (thisAchievement.AchievementEnum.ToString ())) {
				string splitString = PlayerPrefs.GetString (thisAchievement.AchievementEnum.ToString ());
				AchievementState newState = getAchivementStateFromSplitString (splitString);
				myGameState.achievementStates.Add(newState);
			}else{
				AchievementState newState = new AchievementState(thisAchievement.AchievementEnum);				
				myGameState.achievementStates.Add(newState);
				setSplitStringFromAchievementState(newState);
			}
		}
		if (PlayerPrefs.HasKey(GameEnums.PlayerPrefEnum.HitsTaken.ToString())){
			myGameState.HitsTaken = PlayerPrefs.GetInt(GameEnums.PlayerPrefEnum.HitsTaken.ToString());
		}else{
			myGameState.HitsTaken = 0;
			SetHitsTaken(0);
		}
		
		myGameState.InitLevelDictionary(levelInfos);
		myGameState.InitAchievementDictionary();
		
		//---this should not be its logical place!!
		myGameState.Lives = 3;
		myGameState.Pickups = 0;
		//--- end not logical place
		
		return myGameState;
    }
	
	/// <summary>
	/// Saves the completed flag and the achievement name joined by ";" (for example "False;"
	/// followed by the name) under that name as key, and returns the string.
	/// </summary>
	private static string setSplitStringFromAchievementState(AchievementState achievementToSplit)
	{
		string s = string.Empty;
		string[] fields = new string[]
		{
			achievementToSplit.IsCompleted.ToString(),
			achievementToSplit.AchievementEnum.ToString()
		};
		
		// The separator goes only between fields, so there is no trailing ";" and Split yields no
		// empty last element.
		for(int i = 0; i < fields.Length; i++)
		{
			s += fields[i];
			if(i != fields.Length - 1)
			{
				s += ";";
			}
		}
		PlayerPrefs.SetString(achievementToSplit.AchievementEnum.ToString(),s);
		return s;
	}
	
	/// <summary>
	/// Reads fields by position: the flag at 0 and the name at 1, parsed case-insensitively. A
	/// malformed string makes Convert.ToBoolean or Enum.Parse throw.
	/// </summary>
	private static AchievementState getAchivementStateFromSplitString(string combinedString)
	{
		string[] splitString = combinedString.Split(';');
		
		AchievementState newAchievementState = new AchievementState(){
			IsCompleted = System.Convert.ToBoolean(splitString[0]),
			AchievementEnum = (Achievement.AchievementNameEnum) Enum.Parse(typeof(Achievement.AchievementNameEnum),splitString[1],true)
		};
		
		return newAchievementState;
	}
	

	
	
	/// <summary>
	/// Writes seven fields in fixed order: completed flag, level name, score, the time, pickups and
	/// hits medals, and the enabled flag. getLevelStateFromSplitString reads them back by these
	/// same indices.
	/// </summary>
	private static string setSplitStringFromLevelState(LevelState stateToSplit)
	{
		string s = string.Empty;
		string[] fields = new string[]
		{
			stateToSplit.IsCompleted.ToString(),
			stateToSplit.levelEnum.ToString(),
			stateToSplit.Score.ToString(),
			stateToSplit.medalInfo.Time.ToString(),
			stateToSplit.medalInfo.Pickups.ToString(),
			stateToSplit.medalInfo.Hits.ToString(),
			stateToSplit.IsEnabled.ToString()
		};
		
		for(int i = 0; i < fields.Length; i++)
		{
			s += fields[i];
			if(i != fields.Length - 1)
			{
				s += ";";
			}
		}
		PlayerPrefs.SetString(stateToSplit.levelEnum.ToString(),s);
		return s;
	}
	
	/// <summary>
	/// Season is not stored in the string, so a loaded state keeps whatever the parameterless
	/// LevelState constructor gives it. The medalInfo block sets members of the existing medalInfo
	/// rather than assigning a new object.
	/// </summary>
	private static LevelState getLevelStateFromSplitString(string combinedString)
	{
		string[] splitString = combinedString.Split(';');
		
		LevelState newLevelState = new LevelState(){
			IsCompleted = System.Convert.ToBoolean(splitString[0]),
			levelEnum = (GameEnums.LevelEnum) Enum.Parse(typeof(GameEnums.LevelEnum),splitString[1],true),
			Score = System.Convert.ToInt32(splitString[2]),
			medalInfo = {
				Time=(MedalInfo.medalEnum) Enum.Parse(typeof(MedalInfo.medalEnum),splitString[3],true),
				Pickups= (MedalInfo.medalEnum) Enum.Parse(typeof(MedalInfo.medalEnum),splitString[4],true),
				Hits=(MedalInfo.medalEnum) Enum.Parse(typeof(MedalInfo.medalEnum),splitString[5],true)},
			IsEnabled = System.Convert.ToBoolean(splitString[6])
		};
		
		return newLevelState;
		
	}
	

	
	
	private static void SetMusicOn(bool isOn){
		PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.MusicOn.ToString(),isOn?1:0);
		
	}
	
	/// <summary>
	/// Reads the flag first and saves its inverse, then stops the music if it had been on and
	/// starts it otherwise.
	/// </summary>
	public static void ChangeMusicOnOff(){
		
		bool isMusicOn_ = isMusicOn();
		Debug.Log("MusicIsOn: "+ isMusicOn_);
		SetMusicOn(!isMusicOn_);
		if(isMusicOn_){
			Debug.Log ("Stop Music");
			SpawnController.ThisSpawnController.AudioControllerObject.StopMusic();
			
		}else{
			Debug.Log ("Start Music");
			SpawnController.ThisSpawnController.AudioControllerObject.StartMusic();
		}	
	}
	
	/// <summary>
	/// GetInt returns 0 for a missing key, so HasKey tells a stored 0 (off) apart from no setting
	/// at all. With no setting, music defaults to on and that choice is saved.
	/// </summary>
	public static bool isMusicOn(){
		
		if(PlayerPrefs.GetInt(GameEnums.PlayerPrefEnum.MusicOn.ToString()) == 1){
			return true;
			
		}else if(PlayerPrefs.HasKey(GameEnums.PlayerPrefEnum.MusicOn.ToString())){
			return false;
			
		}else{
			SetMusicOn(true);
			return true;
		}
	}
	
	
	
	
	/// <summary>
	/// Stored as the enum name and parsed case-insensitively; Normal is returned when nothing was
	/// ever set.
	/// </summary>
	internal static GameEnums.PlayerPrefOrientationEnum GetChosenOrientation()
	{
		GameEnums.PlayerPrefOrientationEnum retVal = new GameEnums.PlayerPrefOrientationEnum();
		if(PlayerPrefs.HasKey(GameEnums.PlayerPrefEnum.chosenOrientation.ToString()))
		{
			string setString = PlayerPrefs.GetString(GameEnums.PlayerPrefEnum.chosenOrientation.ToString());
			retVal = (GameEnums.PlayerPrefOrientationEnum) Enum.Parse(typeof(GameEnums.PlayerPrefOrientationEnum),setString,true);
			
		}else{
			retVal = GameEnums.PlayerPrefOrientationEnum.Normal;
		}
		
		return retVal;
	}

	internal static void SetChosenOrientation(GameEnums.PlayerPrefOrientationEnum playerPrefOrientationEnum)
	{
		PlayerPrefs.SetString(GameEnums.PlayerPrefEnum.chosenOrientation.ToString(),playerPrefOrientationEnum.ToString());
	}

	
	
	/// <summary>
	/// Scans the list for a matching levelEnum. On completion the new result is merged with the
	/// stored one so the best values survive; otherwise it replaces the stored one as given. The
	/// level dictionary is then rebuilt and the string saved. A level that is not in the list is
	/// neither stored nor saved.
	/// </summary>
	internal static void SetLevelState(LevelState thisLevelState, bool isCompleted)
	{
		
		for(int i=0; i<=myGameState.levelStates.Count-1; i++){
			
		if(thisLevelState.levelEnum==myGameState.levelStates[i].levelEnum){
	
				if(isCompleted){
					thisLevelState = CompareAndSetLevelState(thisLevelState, myGameState.levelStates[i]);
					
				}
				myGameState.levelStates[i]=thisLevelState;
				myGameState.InitLevelDictionary(SpawnController.ThisSpawnController.LevelContainerObject.Levels);
				setSplitStringFromLevelState(thisLevelState);
			
			}	
		}		
	}	
	
	public static void SetAchievementState(AchievementState _achievementState){
		setSplitStringFromAchievementState(_achievementState);
	}	
	
	/// <summary>
	/// The merged state is always completed and enabled, keeps the old level and Season, and takes
	/// the larger score and the larger of each medal. For example, a score of 120 against a stored
	/// 150 keeps 150.
	/// </summary>
	private static LevelState CompareAndSetLevelState(LevelState _currentLevelState, LevelState _oldLevelState){
		
		LevelState _levelState = new LevelState(){
			IsCompleted = true,
			levelEnum = _oldLevelState.levelEnum,
			Season = _oldLevelState.Season,
			IsEnabled = true,
			Score = CompareAndReturn(_currentLevelState.Score,_oldLevelState.Score),
			medalInfo = {
				Time=CompareAndReturn(_currentLevelState.medalInfo.Time,_oldLevelState.medalInfo.Time),
				Pickups=CompareAndReturn(_currentLevelState.medalInfo.Pickups,_oldLevelState.medalInfo.Pickups),
				Hits=CompareAndReturn(_currentLevelState.medalInfo.Hits,_oldLevelState.medalInfo.Hits)
			}
		};		
		return _levelState;
	}
	
	
	/// <summary>
	/// Medals compare by their underlying enum value, so a member declared later counts as better.
	/// </summary>
	private static MedalInfo.medalEnum CompareAndReturn(MedalInfo.medalEnum _currentMedalInfo, MedalInfo.medalEnum _oldMedalInfo){
		return (_currentMedalInfo < _oldMedalInfo)?_oldMedalInfo:_currentMedalInfo;
	}

	private static int CompareAndReturn(int _currentValue, int _oldValue){
		return (_currentValue < _oldValue)?_oldValue : _currentValue;
	}
	
	/// <summary>
	/// Only writes PlayerPrefs; myGameState.HitsTaken is not changed here.
	/// </summary>
	internal static void SetHitsTaken(int hits)
	{
		PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.HitsTaken.ToString(),hits);
	}
}
