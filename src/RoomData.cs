/*
 * Records which prefab to spawn, and where, for each object in a named room. SpawnType keeps the
 * position as three floats, and GetVector3 rebuilds the vector from them.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameEnum;

public class RoomData
{
    public string Name;
    public List<SpawnType> ObjectsToSpawn = new List<SpawnType>();

    public void AddNewPrefab(GameObject newObj, PrefabEnum prefabEnum)
    {
        // The position is read once, at this call, so later movement of newObj is not recorded.
        ObjectsToSpawn.Add(new SpawnType(prefabEnum, newObj.transform.position));
    }
}

public class SpawnType
{
    public PrefabEnum PrefabType;

    public float PosX;
    public float PosY;
    public float PosZ;

    public SpawnType()
    {
    }

    public SpawnType(PrefabEnum prefabEnum, Vector3 position)
    {
        PrefabType = prefabEnum;
        PosX = position.x;
        PosY = position.y;
        PosZ = position.z;
    }

    public Vector3 GetVector3()
    {
        return new Vector3(PosX, PosY, PosZ);
    }
}
