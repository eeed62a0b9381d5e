/*
 * Numbers the music tracks from 1 upward. Members without an explicit value are one more than the
 * previous one, so inserting or reordering members shifts every later number.
 */
using System;

namespace UnityEngine {
	[Serializable]
	public enum MusicEnum : int
	{
		Menu = 1,
		MainTheme,
		
		ThemeDungeon01,
		ThemeDungeon02,
		ThemeDungeon03,
		ThemeDungeon04,
		ThemeDungeon05,
		ThemeDungeon06,
		ThemeDungeon07,
		ThemeDungeon08,
		ThemeDungeon09,
		ThemeDungeon10,
		
		ThemeBossFight01,
		
		ShopTheme,
		
		OverTime,
		
		BossfightIntro,
		
		ThemeBossFight02,
		
		SecretRoom,
		
		CasinoInferno,
		
		/// <summary>
		/// Boss themes 03 to 10 take values 20 to 27, while 01 is 13 and 02 is 17.
		/// </summary>
		ThemeBossFight03,
		ThemeBossFight04,
		ThemeBossFight05,
		ThemeBossFight06,
		ThemeBossFight07,
		ThemeBossFight08,
		ThemeBossFight09,
		ThemeBossFight10,
		
		Elevator,
		
		ThemeBossFight08A,
		ThemeBossFight08B,
		ThemeBossFight08C,
		ThemeBossFight08D,
		
		Epilog,
		
		Satan6,
		Satan14,
		Satan30
		
	}
	
}
