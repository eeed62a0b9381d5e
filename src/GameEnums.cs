/*
 * Holds the game's enumerations in one class. Every enum here starts at 1, so an enum's default
 * value of 0 names no member. Their names are also used as strings: as PlayerPrefs keys, as saved
 * values parsed back with Enum.Parse, and as animation names.
 */
using UnityEngine;


// simple repository of all our public enumerators
[System.Serializable]
public class GameEnums
{
	public enum PlayerState
	{
		Idle = 1,
		Walk,
		Death,
		Jumping,
		Spawn,
		WallDrive,
		Falling,
		WallJumping,
		Won
	}
	
	public enum EnemyTypeEnum
	{
		Beetle = 1,
		BumbleBee,
		Lava
	}
	
	public enum CollectableTypeEnum
	{
		Rock = 1,
		Roller
	}
	
	public enum JointTypeEnum
	{
		ConfigurableRoller = 1,
		ConfigurableRock
	}
	
	public enum LayerEnum
	{
		Player = 1,
		PlayerInvulnerable,
		PlayerDead,
		NoCollision
	}
	
	[SerializeField]
	public enum PlayerPrefOrientationEnum
	{
		Normal = 1,
		TopDown,
		Vertical
	}
	
	public enum PlayerPrefEnum
	{
		chosenOrientation=1,
		HitsTaken,
		MusicOn
	}
	
	public enum PlayerAnimEnum : int //names mirror sprite animation names. Don't change!
	{
		Idle = 1,
		Hurt,
		Death ,
		Jump,
		Spawn,
		ShieldSpawn,
		ShieldDie,
		Immortal,
		MoveR,
		MoveL,
		JumpR,
		JumpL,
		WallR,
		WallL,
		RunL,
		RunR,
		Falling,
		FallingL,
		FallingR,
		Hit,
		Ladder
	}
	
	public enum OtherAnims : int
	{
		Free = 1
	}
	[SerializeField]
	public enum LevelEnum : int
	{
		/// <summary>
		/// Level names are the PlayerPrefs keys of each level's saved state, so renaming a level
		/// loses its saved progress.
		/// </summary>
		Preloader = 1,
		Menu,
		Self,
		Level_s01e01,
		Level_s01e02,
		Level_s01e03,
		Level_s01e04,
		Level_s01e05,
		Level_s01e06,
		Level_s01e07,
		Level_s01e08,
		Level_s01e09,
		Level_s01e10,
		Level_s01e11,
		Level_s01e12,
		Level_s01e13,
		Level_s01e14,
		Level_Graphics
	}
}
