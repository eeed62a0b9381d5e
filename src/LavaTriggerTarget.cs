/*
 * When its trigger event starts, starts the LinearMovement on thisGameObject, which must carry
 * that component.
 */
using UnityEngine;

public class LavaTriggerTarget : TriggerTarget {
	
	protected override void initValues() {}

	protected override void childEventStart() {
		LinearMovement thisLavaMove  = (LinearMovement)thisGameObject.GetComponent(typeof(LinearMovement));
		thisLavaMove.StartMovement();
	}
}
