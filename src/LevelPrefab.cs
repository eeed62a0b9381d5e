/*
 * Base component for level pieces, holding only a per-object prefab type value.
 */
using UnityEngine;

public class LevelPrefab : MonoBehaviour 
{
	public GameEnum.PrefabEnum PrefabType;
}
