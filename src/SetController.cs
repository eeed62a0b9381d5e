/*
 * Toggles controller input and keeps three things in step: a local flag, the saved "Controller"
 * preference and the button's animation. Start finds the weapon and orb objects in the scene and
 * reads the preference. Controller flips the flag and pushes the new setting to both objects.
 */
using UnityEngine;

public class SetController : MonoBehaviour {
	
	private bool controllerOn;
	
	public PackedSprite controllerButton;
	
	public WeaponSelected myWeapon;
	
	public OrbShoter myOrb;
	
	void Start () {
		
		myWeapon = ((WeaponSelected)FindObjectOfType(typeof(WeaponSelected)));
		myOrb = ((OrbShoter)FindObjectOfType(typeof(OrbShoter)));
		
		// GetInt returns 0 for a missing key, so an unset preference counts as off; any value
		// other than 0 or 1 leaves the flag false with no animation played.
		if(PlayerPrefs.GetInt("Controller") == 1)
		{
			controllerOn = true;
			controllerButton.PlayAnim("Active");
		}
		else if(PlayerPrefs.GetInt("Controller")== 0)
		{
			controllerOn = false;
			controllerButton.PlayAnim("Disabled");
		}
			
	}
	
	public void Controller(){
		
		if(controllerOn == true)
		{
			controllerOn = false;
			PlayerPrefs.SetInt("Controller", 0);
			controllerButton.PlayAnim("Disabled");
			// The orb shooter may not exist in the scene, so it is only updated when found.
			if(myOrb != null)
			{
				myOrb.UseXboxController = false;
			}
			myWeapon.SetControllerOnOff();
		}
		else if(controllerOn == false)
		{
			controllerOn = true;
			PlayerPrefs.SetInt("Controller", 1);
			controllerButton.PlayAnim("Active");
			if(myOrb != null)
			{
				myOrb.UseXboxController = true;
			}
			myWeapon.SetControllerOnOff();
		}
			
	}
	
}
