	/// <summary>
	/// Static achievement checks that share a (GameState, LevelState) signature, each returning
	/// true when its condition holds. Achievement picks one per enum member and calls it from
	/// CheckAchievement. The checks fall into four kinds: medal grades on the level just played,
	/// counts of completed levels across all of gameState.levelStates, sweeps over every season-1
	/// level, and the running gameState.HitsTaken total. Medal tests compare medalEnum values,
	/// whose order NONE &lt; BRONZE &lt; SILVER &lt; GOLD makes &gt;= mean "at least". Checks that
	/// read currentLevelState need it to be non-null; the others ignore it.
	/// </summary>
	public class AchievementDelegateClass
	{
		public static bool checkMediumSkilled(GameState gameState, LevelState currentLevelState)
		{
			// SILVER or better in all three categories.
			if ( currentLevelState.medalInfo.Hits >= MedalInfo.medalEnum.SILVER && currentLevelState.medalInfo.Pickups >= MedalInfo.medalEnum.SILVER && currentLevelState.medalInfo.Time >= MedalInfo.medalEnum.SILVER)
			{
				return true;
			}
			return false;
		}

		public static bool checkBabySteps(GameState gameState, LevelState currentLevelState)
		{
			// Counts completed levels of any season: with four completed this returns false, with
			// five true. WorkWork, HalfwayHouse, GettingCloser and AlmostThere repeat this loop
			// with thresholds of 10, 15, 20 and 25.
			int totalLevelsCompleted =0;

			foreach (LevelState levelState in gameState.levelStates)
			{
				if (levelState.IsCompleted)
				{
					totalLevelsCompleted ++;
				}
			}
			if (totalLevelsCompleted >= 5)
			{
				return true;
			}
			return false;
		}

		public static bool checkWorkWork(GameState gameState, LevelState currentLevelState)
		{
			int totalLevelsCompleted =0;

			foreach (LevelState levelState in gameState.levelStates)
			{
				if (levelState.IsCompleted)
				{
					totalLevelsCompleted ++;
				}
			}
			if (totalLevelsCompleted >= 10)
			{
				return true;
			}
			return false;
		}

		public static bool checkHalfwayHouse(GameState gameState, LevelState currentLevelState)
		{
			int totalLevelsCompleted =0;
			
			foreach (LevelState levelState in gameState.levelStates)
			{
				if (levelState.IsCompleted)
				{
					totalLevelsCompleted ++;
				}
			}
			if (totalLevelsCompleted >= 15)
			{
				return true;
			}
			return false;
		}

		public static bool checkGettingCloser(GameState gameState, LevelState currentLevelState)
		{
			int totalLevelsCompleted =0;
			
			foreach (LevelState levelState in gameState.levelStates)
			{
				if (levelState.IsCompleted)
				{
					totalLevelsCompleted ++;
				}
			}
			if (totalLevelsCompleted >= 20)
			{
				return true;
			}
			return false;
		}

		public static bool checkAlmostThere(GameState gameState, LevelState currentLevelState)
		{
			int totalLevelsCompleted =0;
			
			foreach (LevelState levelState in gameState.levelStates)
			{
				if (levelState.IsCompleted)
				{
					totalLevelsCompleted ++;
				}
			}
			if (totalLevelsCompleted >= 25)
			{
				return true;
			}
			return false;
		}

		public static bool checkFairySavior(GameState gameState, LevelState currentLevelState)
		{
			// Returns false at the first season-1 level that is not completed; with no season-1
			// levels it returns true. Levels of other seasons are ignored.
			foreach (LevelState levelState in gameState.levelStates)
			{
				if (levelState.Season == 1)
				{
					if (!levelState.IsCompleted) 
					{
						return false;
					}
				}
			}
			return true;
		}

		public static bool checkCantTouchThis(GameState gameState, LevelState currentLevelState)
		{
			foreach (LevelState levelState in gameState.levelStates)
			{
				if (levelState.Season == 1)
				{
					// GOLD is the top grade, so "below GOLD" means any grade other than GOLD.
					if (levelState.medalInfo.Hits < MedalInfo.medalEnum.GOLD)
					{
						return false;
					}
				}
			}
			return true;
		}

		public static bool checkCuriosityKills(GameState gameState, LevelState currentLevelState)
		{
			// HitsTaken is a game-wide running total, not a per-level count. At 10 hits
			// WatchYourSteps passes, but this check needs 100.
			if (gameState.HitsTaken >= 100)
			{
				return true;
			}
			return false;
		}

		public static bool checkGoingSchumacher(GameState gameState, LevelState currentLevelState)
		{
			foreach (LevelState levelState in gameState.levelStates)
			{
				if (levelState.Season == 1)
				{
					// Time counterpart of checkCantTouchThis; checkGreedyBastard does the same for
					// Pickups.
					if (levelState.medalInfo.Time < MedalInfo.medalEnum.GOLD)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Passes if any single category on the current level is GOLD; for example, Hits at GOLD
		/// with Pickups and Time at NONE is enough.
		/// </summary>
		public static bool checkGoneGold(GameState gameState, LevelState currentLevelState)
		{
			if (currentLevelState.medalInfo.Hits == MedalInfo.medalEnum.GOLD)
			{
				return true;
			}
			if (currentLevelState.medalInfo.Pickups == MedalInfo.medalEnum.GOLD)
			{
				return true;
			}
			if (currentLevelState.medalInfo.Time == MedalInfo.medalEnum.GOLD)
			{
				return true;
			}
			return false;
		}

		public static bool checkGreedyBastard(GameState gameState, LevelState currentLevelState)
		{
			foreach (LevelState levelState in gameState.levelStates)
			{
				if (levelState.Season == 1)
				{
					if (levelState.medalInfo.Pickups < MedalInfo.medalEnum.GOLD)
					{
						return false;
					}
				}
			}
			return true;
		}

		public static bool checkItsAllGood(GameState gameState, LevelState currentLevelState)
		{
			// Unlike checkGoneGold, all three categories must be GOLD on the same level.
			if (
				currentLevelState.medalInfo.Hits == MedalInfo.medalEnum.GOLD && 	
			    currentLevelState.medalInfo.Pickups == MedalInfo.medalEnum.GOLD &&	
			    currentLevelState.medalInfo.Time == MedalInfo.medalEnum.GOLD )
			{
				return true;
			}
			return false;
		}

		public static bool checkSolidBronze (GameState gameState, LevelState currentLevelState)
		{
			foreach (LevelState levelState in gameState.levelStates)
			{
				if (levelState.Season == 1)
				{
					// A single category below BRONZE on any season-1 level fails the check, so a
					// level still at NONE in any category fails it.
					if (levelState.medalInfo.Hits < MedalInfo.medalEnum.BRONZE    ||
					    levelState.medalInfo.Pickups < MedalInfo.medalEnum.BRONZE ||
					    levelState.medalInfo.Time < MedalInfo.medalEnum.BRONZE 
					    )
					{
						return false;
					}
				}
			}
			return true;
		}

		public static bool checkSolidSilver (GameState gameState, LevelState currentLevelState)
		{
			foreach (LevelState levelState in gameState.levelStates)
			{
				if (levelState.Season == 1)
				{
					// Same sweep as checkSolidBronze with SILVER as the floor, so GOLD grades also
					// pass.
					if (levelState.medalInfo.Hits < MedalInfo.medalEnum.SILVER    ||
					    levelState.medalInfo.Pickups < MedalInfo.medalEnum.SILVER ||
					    levelState.medalInfo.Time < MedalInfo.medalEnum.SILVER 
					    )
					{
						return false;
					}
				}
			}
			return true;
		}

		public static bool checkSolidGold(GameState gameState, LevelState currentLevelState)
		{
			foreach (LevelState levelState in gameState.levelStates)
			{
				if (levelState.Season == 1)
				{
					// Same sweep with GOLD as the floor. Passing this also satisfies
					// checkSolidSilver, checkSolidBronze and the per-category season-1 GOLD
					// checks.
					if (levelState.medalInfo.Hits < MedalInfo.medalEnum.GOLD    ||
					    levelState.medalInfo.Pickups < MedalInfo.medalEnum.GOLD ||
					    levelState.medalInfo.Time < MedalInfo.medalEnum.GOLD 
					    )
					{
						return false;
					}
				}
			}
			return true;
		}

		public static bool checkNotYetSatisfied (GameState gameState, LevelState currentLevelState)
		{
			// Any one category at SILVER or GOLD on the current level passes. With Hits at BRONZE,
			// Pickups at NONE and Time at SILVER, the third test returns true.
			if (currentLevelState.medalInfo.Hits >= MedalInfo.medalEnum.SILVER )
			{
				return true;
			}
			if (currentLevelState.medalInfo.Pickups >= MedalInfo.medalEnum.SILVER )
			{
				return true;
			}
			if (currentLevelState.medalInfo.Time >= MedalInfo.medalEnum.SILVER )
			{
				return true;
			}
			return false;
		}

		public static bool checkWatchYourSteps (GameState gameState, LevelState currentLevelState)
		{
			// Same running total as checkCuriosityKills, with a lower threshold of 10.
			if (gameState.HitsTaken >= 10)
			{
				return true;
			}
			return false;
		}

	}
