/*
 * When an object tagged Player enters, runs the untrigger, trigger, destroy and enable actions in
 * that order; with OneShot set, later entries are ignored.
 */
using UnityEngine;

public class TriggerBoxTrigger : Trigger {
	
	private void OnTriggerEnter(Collider triggerCollider) {
		if(triggerCollider.gameObject.CompareTag("Player") && !hasFired) {
			UnTriggerMe();
			TriggerMe();
			DestroyObjects();
			EnableObjects();
			if(OneShot){ hasFired = true; }		
		}
		return;
	}
}
