/*
 * Relays to the parent's EnemyObject whenever an object carrying a Player component enters or
 * leaves this trigger; other colliders are ignored.
 */
using UnityEngine;

public class EnemyObjectRangeRangeCollision : MonoBehaviour {
	
	private EnemyObject parentEnemy;
	
	// Use this for initialization
	private void Awake () {
		// This object needs a parent carrying EnemyObject before any trigger callback runs.
		parentEnemy = (EnemyObject)gameObject.transform.parent.gameObject.GetComponent(typeof(EnemyObject));
	}
	private void Start () {
	
	}
	
	private void OnTriggerEnter(Collider newCollider) {
		if (newCollider.GetComponent(typeof(Player)) != null) {
			parentEnemy.ChildTriggerEntered();
		}
		return;
	}
	private void OnTriggerExit(Collider collider) {
		if (collider.GetComponent(typeof(Player)) != null) {
			parentEnemy.ChildTriggerExited();
		}
		return;
	}
}
