/*
 * Medal grades for a level's time, pickups and hits, all starting at NONE.
 */
using UnityEngine;

[System.Serializable]
public class MedalInfo
{
	
	[SerializeField]
	public medalEnum Time;

	[SerializeField]
	public medalEnum Pickups;

	[SerializeField]
	public medalEnum Hits;

	[System.Serializable]
	[SerializeField]
	public enum medalEnum
	{
		NONE = 1,
		BRONZE,
		SILVER,
		GOLD
	}

	public MedalInfo()
	{
		Time = medalEnum.NONE;
		Pickups = medalEnum.NONE;
		Hits = medalEnum.NONE;
	}
}
