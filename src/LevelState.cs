/*
 * Progress for one level. A fresh instance counts as enabled, completed and season 1, with every
 * medal at NONE, and the achievement checks read these values as they are.
 */
using UnityEngine;


	public class LevelState
	{
		public GameEnums.LevelEnum levelEnum = GameEnums.LevelEnum.Self;
		public bool IsEnabled = true;
		public bool IsCompleted = true;
		public int Score;
		public int Season = 1;
	
		public MedalInfo medalInfo = new MedalInfo();
	
		public LevelState(GameEnums.LevelEnum _levelEnum)
		{
			levelEnum = _levelEnum;
		}

		public LevelState()
		{

		}
	}
