using UnityEngine;

public class Rotator : MonoBehaviour {
	public Transform BaseTransform;
    Quaternion rotation;
    float currentRotation = 0f;
    public float speed = 0f;  //speed of rotation
    public Vector3 radius = new Vector3(3.0f, 0, 0); //rotate transform's 0 position instead of object position
	
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
    {
        // speed is scaled by 100, so a speed of 1 turns 100 degrees per second.
        currentRotation += speed * Time.deltaTime * 100;
        rotation.eulerAngles = new Vector3(0f, 0f, currentRotation);
        // Orbits at the radius around the base's x and y with z forced to 0; the object's own
        // rotation is untouched.
        transform.position = rotation * radius + new Vector3(BaseTransform.position.x, BaseTransform.position.y, 0f);
	}
}
