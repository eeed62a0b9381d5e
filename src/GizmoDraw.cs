/*
 * Draws an editor icon at this object's position in the Scene view.
 */
using UnityEngine;

public class GizmoDraw : MonoBehaviour {
	
	string gizmoTexturePos = "ControlPointGizmo.png";
	
	void OnDrawGizmos(){
		Gizmos.DrawIcon(gameObject.transform.position, gizmoTexturePos);
	}
	
}
