using UnityEngine;

/// <summary>
/// Checks single achievements against the game state. An achievement that is met is shown in the
/// achievement panel and saved by Achievement.CheckAchievement itself; the platform's achievement
/// service is not part of this build.
/// </summary>
public static class GameCenterController
{
	/// <summary>
	/// Finds the achievement in the LevelContainer and checks it. levelState may be null for
	/// achievements that only read the game state, as the hit counts do.
	/// </summary>
	public static void CheckSpecificAchievement(Achievement.AchievementNameEnum achievementEnum, LevelContainer levelContainer, GameState gameState, LevelState levelState)
	{
		levelContainer.GetAchievement(achievementEnum).CheckAchievement(gameState, levelState);
	}
}
