/*
 * Holds the enums that identify level prefabs and room types; the trailing comments give each
 * member's integer value.
 */
using UnityEngine;

public class GameEnum {
	
	/// <summary>
	/// Members take their values from their position, so inserting or removing one changes the
	/// number behind every later member; removing Wall_Rock, for example, would move Wall_DisW from
	/// 2 to 1.
	/// </summary>
	public enum PrefabEnum{//only remove prefabs after removing all instances in levels
        Wall_Earth,//0
        Wall_Rock,//1
        Wall_DisW,//2
        Enemy_Ran1,//3
        Enemy_Ran2,//4
        Pickup_Gold,//5
        Pickup_Heart,//6
        Pickup_Bomb,//7
		Chest_Random,//8
		Pickup_Random,//9
		StartDoor,//10
        EndDoor,//11
        Key,//12
        ShopDoor,//13
        Wall_Casttle,//14
        Torch,//15
        Chandelier,//16
        Ladder,//17
        PilarMiddle,//18
        PilarButtom,//19
		Cell,//20
        Window,//21
        PilarTop,//22
        PortalRed,//23
        PortalBlue,//24
        ShopItem_Ran,//25
        Chest_RandomHB,//26
        TutorialStuff,//27
        FirePlace,//28
        Banner,//29
        Sheild,//30
        Enemy_Boss01,//31
        PilarDestroyed,//32
        Enemy_Boss02,//33
        Enemy_Boss03,//34
        None,//35
        Wall_Trap,//36 
        Enemy_Boss04,//37
        Enemy_Boss05,//38
        Enemy_Boss06,//39
        Enemy_Boss07,//40
        Enemy_Boss08A,//41
        Enemy_Boss09,//42
        Enemy_Boss10,//43
        MovementPath,//44
        MovementPathDevil,//45
        DevilControl,//46
        LootGoblin//47
    
	};
	
		/// <summary>
		/// RoomEnum also numbers from 0 in declaration order.
		/// </summary>
		public enum RoomEnum{
        RoomEasy,//0
        RoomMedium,//1
        RoomHard,//2
        RoomShop,//3
        RoomBoosFight01,//4
    
	};
}
