/// <summary>
/// Holds four separate integer score parts: time, pickups, hits and time bonus.
/// </summary>
public struct ScoreStruct{
	
	public int TimeScore;
	
	public int PickupsScore;
	
	public int HitsScore;
	
	public int TimeBonusScore;
	
}
