/*
 * Serializable progress record: a list of LevelState, a list of AchievementState, lives, pickups
 * and a running HitsTaken total. Two private dictionaries serve as lookup caches over those lists
 * and are built by UpdateDicts. Achievement lookups depend on them entirely, while level lookups
 * fall back to searching the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


	[Serializable]
	public class GameState
	{
		[SerializeField]
		public List<LevelState> levelStates = new List<LevelState>();
		public List<AchievementState> achievementStates = new List<AchievementState>();

		public int HitsTaken;

		public GameState ()
		{
			Lives = 1;
			Pickups = 0;
			Debug.Log("gameState constructor called");
		}

		/// <summary>
		/// Empty until InitLevelDictionary runs. That method pairs entries by index, so levelStates
		/// must follow the order of levelInfos and be at least as long; a repeated levelName makes
		/// Add throw.
		/// </summary>
		Dictionary<GameEnums.LevelEnum, LevelState> levelDict = new Dictionary<GameEnums.LevelEnum, LevelState>();
		Dictionary<Achievement.AchievementNameEnum, AchievementState> achivementDict = new Dictionary<Achievement.AchievementNameEnum, AchievementState>();

		public int Lives { get; set; }
		public int Pickups { get; set; }
	
		public LevelState GetLevelState(GameEnums.LevelEnum levelEnum)
		{
			// Any failure of the dictionary lookup falls back to a linear search, which returns
			// null if no level matches.
			try
			{
				return levelDict[levelEnum];
			}
			catch 
			{
			return levelStates.Find(delegate(LevelState ls) { return ls.levelEnum == levelEnum;});
			}
		}

		public AchievementState GetAchievementState(Achievement.AchievementNameEnum achievementEnum)
		{
			// No fallback here: this throws if InitAchievementDictionary has not added this enum.
			return achivementDict[achievementEnum];
		}

		internal void InitLevelDictionary(List<LevelInfo> levelInfos)
		{
			levelDict.Clear();

			for (int i = 0; i < levelInfos.Count; i++)
			{
				levelDict.Add(levelInfos[i].levelName, levelStates[i]);
			}
		}

		internal void InitAchievementDictionary()
		{
			achivementDict.Clear();
			
			for (int i = 0; i < achievementStates.Count; i++)
			{
				achivementDict.Add(achievementStates[i].AchievementEnum, achievementStates[i]);
			}
		}

		internal void UpdateDicts(List<LevelInfo> levelInfos)
		{
			InitLevelDictionary(levelInfos);
			InitAchievementDictionary();
		}

		internal void UnlockScene(GameEnums.LevelEnum levelToUnlock)
		{
			// The level must exist, because a null result is dereferenced on the next line.
			LevelState myLevelState = GetLevelState(levelToUnlock);
			myLevelState.IsEnabled= true;
			GameStateController.SetLevelState(myLevelState, false);
		}
		

	}
