/*
 * Completed flag for one achievement, keyed by its enum value; the parameterless constructor
 * leaves that value at 0.
 */
using UnityEngine;


	public class AchievementState
	{
		public Achievement.AchievementNameEnum AchievementEnum;
		public bool IsCompleted;

		public AchievementState(Achievement.AchievementNameEnum _achievementEnum)
		{
			AchievementEnum = _achievementEnum;

		}
		public AchievementState()
		{
		}
	}
