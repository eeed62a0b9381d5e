/*
 * Sets the button's target scene after the base Awake runs. Self reloads the current scene by
 * name, and any other LevelEnumToLoad value uses the enum member's name as the scene.
 */
using UnityEngine;

[AddComponentMenu("EZ GUI/Controls/Load Scene Button Inherited")]
class UIBtnLoadSceneInherited : UIBtnLoadScene {
	
	public GameEnums.LevelEnum LevelEnumToLoad = GameEnums.LevelEnum.Self;
	
	protected override void Awake() {
		base.Awake();
		
		if (LevelEnumToLoad == GameEnums.LevelEnum.Self){
			scene = Application.loadedLevelName;
		}
		else {
			scene = LevelEnumToLoad.ToString();
		}
	}
}
