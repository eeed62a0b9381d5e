/*
 * Moves the object back and forth at Speed units per second, horizontally when LeftRight is set
 * and vertically when UpDown is set, together giving diagonal motion; each frame a ray of length
 * 10 is cast ahead in the travel direction, and any collider it hits flips that direction.
 */
using UnityEngine;

public class SimpleMoveScript : MonoBehaviour {

    public bool LeftRight;
    public bool UpDown;
    public int Speed;
    /// <summary>
    /// Both start false, so motion begins leftward and downward.
    /// </summary>
    private bool GoRight;
    private bool GoUp;
	// Use this for initialization
	void Start () {
 
	}
	
	// Update is called once per frame
	void Update () {
        if (LeftRight)
        {
            if (GoRight)
            {
                // Translate uses local axes while the ray uses world axes, so they agree only
                // while the object is unrotated.
                transform.Translate(Vector3.right * Time.deltaTime * Speed);
                RaycastHit hit;
                if (Physics.Raycast(transform.position, Vector3.right, out hit, 10))
                {
                    GoRight = false;
                }
            }
            else
            {
                transform.Translate(Vector3.left * Time.deltaTime * Speed);
                RaycastHit hit;
                if (Physics.Raycast(transform.position, Vector3.left, out hit, 10))
                {
                    GoRight = true;
                }
            }
        }
        if (UpDown)
        {
            if (GoUp)
            {
                transform.Translate(Vector3.up * Time.deltaTime * Speed);
                RaycastHit hit;
                if (Physics.Raycast(transform.position, Vector3.up, out hit, 10))
                {
                    GoUp = false;
                }
            }
            else
            {
                transform.Translate(Vector3.down * Time.deltaTime * Speed);
                RaycastHit hit;
                if (Physics.Raycast(transform.position, Vector3.down, out hit, 10))
                {
                    GoUp = true;
                }
            }
        }
	}
}
