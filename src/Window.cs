/*
 * A level piece that adds nothing to the inherited PrefabType field.
 */
using UnityEngine;

public class Window : LevelPrefab
{
}
