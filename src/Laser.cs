/*
 * Casts a ray up to 110 units along this object's forward axis each frame. On a hit tagged wall,
 * outerwall or Enemy, the LineRenderer's end point moves to the hit distance; with no hit it is
 * set to 100. Hits with other tags leave it unchanged.
 */
using UnityEngine;

public class Laser : MonoBehaviour{
   
	public LineRenderer thisLaser;
	public Transform myParent;
	public Transform thisTransform;
	
	LayerMask wallLayer;
	LayerMask enemyLayer;
	
    void Start(){
        // Bit shifts build the layer mask: layers 9 and 11 give 512 | 2048 = 2560.
        wallLayer = (1 << 9) | (1 << 11);
    }
		
	void Update(){
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        if (Physics.Raycast(transform.position, forward, out hit, 110f, wallLayer))
        {
            if (hit.transform.gameObject.CompareTag("wall") || hit.transform.gameObject.CompareTag("outerwall") || hit.transform.gameObject.CompareTag("Enemy"))
            {
				
				thisLaser.SetPosition(1, new Vector3(0, 0, hit.distance));
            }
        }
        else
        {
			thisLaser.SetPosition(1, new Vector3(0, 0, 100));
        }
	}
	
}
