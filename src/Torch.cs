using UnityEngine;

/// <summary>
/// Tag-only level prefab; its type comes from PrefabType.
/// </summary>
public class Torch : LevelPrefab
{
	//Not Needed
	
	// Use this for initialization
	void Start ()
	{
	
	}
}
