/*
 * Declares a predicate type that takes the game state and current level state and returns a bool.
 */
using UnityEngine;

public delegate bool AchievementDelegate(GameState gameState, LevelState currentLevelState);
