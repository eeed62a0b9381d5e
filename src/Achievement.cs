/*
 * Holds one achievement's display data plus a check delegate chosen from its enum value at
 * construction. CheckAchievement looks up the matching AchievementState in GameState. It runs the
 * check only while that state is not completed. On success it shows the achievement through the
 * GUI controller, marks both the state and this object completed, and hands the state to
 * GameStateController. The shared AchievementState, not the isCompleted field here, is what stops
 * the check from running again.
 */
using System;
using UnityEngine;


	public class Achievement
	{
	/// <summary>
	/// Key both for choosing the check delegate and for finding the matching AchievementState in
	/// GameState.
	/// </summary>
	public AchievementNameEnum AchievementEnum;

	public string Name;

	public int Points;

	public string Description;
	
	/// <summary>
	/// Set by SetAchievementValues; CheckAchievement reads the AchievementState flag instead of
	/// this one.
	/// </summary>
	public bool isCompleted;

	/// <summary>
	/// Check run by CheckAchievement; the parameterless constructor leaves it null.
	/// </summary>
	AchievementDelegate myCheckAchievementDelegate;

		/// <summary>
		/// Builds an object with no check delegate, so CheckAchievement must only be called on
		/// objects built with the four-argument constructor.
		/// </summary>
		public Achievement ()
	{
		Debug.Log("Default Achievement Constructor called");
	}

	public Achievement(AchievementNameEnum _AchievementEnum, string _Name, int _Points, string _Description)
	{
		AchievementEnum = _AchievementEnum;
		Name = _Name;
		Points = _Points;
		Description = _Description;
		// Must come after AchievementEnum is assigned, because setAchivementDelegate tests the
		// field, not its argument.
		myCheckAchievementDelegate = setAchivementDelegate(_AchievementEnum);

	}

	/// <summary>
	/// Maps each enum member to the same-named static check in AchievementDelegateClass. A value
	/// with no branch throws, so every new enum member needs a branch here.
	/// </summary>
	AchievementDelegate setAchivementDelegate(AchievementNameEnum _AchievementEnum)
	{
		if (AchievementEnum == AchievementNameEnum.CantTouchThis)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkCantTouchThis);
		}
		if (AchievementEnum == AchievementNameEnum.CuriosityKills)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkCuriosityKills);
		}
		if (AchievementEnum == AchievementNameEnum.GoingSchumacher)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkGoingSchumacher);
		}
		if (AchievementEnum == AchievementNameEnum.GoneGold)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkGoneGold);
		}
		if (AchievementEnum == AchievementNameEnum.GreedyBastard)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkGreedyBastard);
		}
		if (AchievementEnum == AchievementNameEnum.ItsAllGood)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkItsAllGood);
		}
		if (AchievementEnum == AchievementNameEnum.SolidBronze)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkSolidBronze);
		}
		if (AchievementEnum == AchievementNameEnum.SolidSilver)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkSolidSilver);
		}
		if (AchievementEnum == AchievementNameEnum.SolidGold)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkSolidGold);
		}
		if (AchievementEnum == AchievementNameEnum.MediumSkilled)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkMediumSkilled);
		}
		if (AchievementEnum == AchievementNameEnum.BabySteps)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkBabySteps);
		}
		if (AchievementEnum == AchievementNameEnum.WorkWork)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkWorkWork);
		}
		if (AchievementEnum == AchievementNameEnum.HalfwayHouse)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkHalfwayHouse);
		}
		if (AchievementEnum == AchievementNameEnum.GettingCloser)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkGettingCloser);
		}
		if (AchievementEnum == AchievementNameEnum.AlmostThere)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkAlmostThere);
		}
		if (AchievementEnum == AchievementNameEnum.FairySavior)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkFairySavior);
		}
		if (AchievementEnum == AchievementNameEnum.NotYetSatisfied)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkNotYetSatisfied);
		}
		if (AchievementEnum == AchievementNameEnum.WatchYourSteps)
		{
			return new AchievementDelegate(AchievementDelegateClass.checkWatchYourSteps);
		}
		else
		{
			throw new Exception("THAT ACHIEVEMENT IS NOT INCOORPORATED");
		}
	}

	/// <summary>
	/// Members after MediumSkilled take implicit values counting on from 10, so BabySteps is 11 and
	/// WatchYourSteps is 18.
	/// </summary>
	public enum AchievementNameEnum
	{
		GoneGold = 1,
		ItsAllGood = 2,
		CantTouchThis = 3,
		GoingSchumacher = 4,
		GreedyBastard = 5,
		SolidBronze =6,
		SolidSilver = 7,
		SolidGold = 8,
		CuriosityKills = 9,
		MediumSkilled = 10,
		BabySteps,
		WorkWork,
		HalfwayHouse,
		GettingCloser,
		AlmostThere,
		FairySavior,
		NotYetSatisfied,
		WatchYourSteps
	}

	
	
	public void CheckAchievement(GameState gameState, LevelState currentLevelState)
	{
		// Dictionary lookup: GameState's achievement dictionary must already hold this enum, or
		// this throws.
		AchievementState myAchievementState = gameState.GetAchievementState(AchievementEnum);
		if (!myAchievementState.IsCompleted)
		{
			if ( myCheckAchievementDelegate.Invoke(gameState,currentLevelState))
			{
				SetAchievementValues (myAchievementState);
			}
		}
	}

		/// <summary>
		/// Shows the popup before marking completion, then passes the updated state to
		/// GameStateController.SetAchievementState.
		/// </summary>
		void SetAchievementValues (AchievementState currentAchievementState)
		{

		SpawnController.ThisSpawnController.GuiControllerObject.ShowAchievement(this);

			currentAchievementState.IsCompleted = true;
			this.isCompleted = true;
			GameStateController.SetAchievementState (currentAchievementState);
		}
	}
