using UnityEngine;

/// <summary>
/// Fires its trigger chain once on scene start, and only for the tutorial level.
/// </summary>
public class TutorialYesNo : Trigger {
	// Use this for initialization
	void Start () {
	
	if (!hasFired)
        {

            // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install with no saved
            // level also counts as level 0.
            if (PlayerPrefs.GetInt("level") == 0)
            {
                // UnTrigger all other triggers
                UnTriggerMe();

                // Some logic is required to determine what should happen after triggered.
                TriggerMe();

                // Destroy objects
                DestroyObjects();

                // Enable other objects in your scene
                EnableObjects();

                // If it isn't a repeating trigger set its state
                if (OneShot)
                    hasFired = true;
            }
        }
	}

}
