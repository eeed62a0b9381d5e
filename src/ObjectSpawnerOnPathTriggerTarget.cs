/*
 * Spawns objects that follow a spline through SplineControlPoints, which the editor draws in blue.
 * When a pooled object is activated and has no PathMovement, it receives one initialised with the
 * points, AnimTime and ShouldDestroyOnComplete. Resetting a pool slot removes that PathMovement,
 * so the next activation adds a fresh one.
 */
using UnityEngine;

public class ObjectSpawnerOnPathTriggerTarget: ObjectSpawnerTriggerTarget {
	
	public Transform[] SplineControlPoints;
	private PathMovement myPathMovement;
	private bool ShouldDestroyOnComplete = true;
	public float AnimTime;
    void OnDrawGizmos()
    {
        iTween.DrawPath (SplineControlPoints, Color.blue);
    }
	
	protected override void initValuesOnSpawned(GameObject instantiatedObject, int indexNum) {
		base.initValuesOnSpawned(instantiatedObject, indexNum);
	}
	
	protected override void setToActive(GameObject gameObjectToActivate, bool active) {
		
		base.setToActive(gameObjectToActivate, active);
		PathMovement tempPathMovement = (PathMovement)gameObjectToActivate.GetComponent(typeof(PathMovement));
		if (tempPathMovement == null) {
			myPathMovement = (PathMovement)gameObjectToActivate.AddComponent(typeof(PathMovement));
			myPathMovement.initMovement(SplineControlPoints, AnimTime, ShouldDestroyOnComplete);
		}
	}
	public override void ResetSpawnedObject(int mySpawnerPoolIndex) {
		base.ResetSpawnedObject(mySpawnerPoolIndex);
		Destroy(objectPool[mySpawnerPoolIndex].GetComponent(typeof(PathMovement)));
	}
}
