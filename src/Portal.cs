using UnityEngine;

/// <summary>
/// Marks the portal level pieces (PortalRed, PortalBlue); shots test for it.
/// </summary>
public class Portal : LevelPrefab
{
}
