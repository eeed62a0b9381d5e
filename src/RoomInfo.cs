/*
 * Marks a GameObject with the room it belongs to, as a GameEnum.RoomEnum value.
 */
using UnityEngine;
using static GameEnum;

public class RoomInfo : MonoBehaviour
{
    public RoomEnum Room;
}
