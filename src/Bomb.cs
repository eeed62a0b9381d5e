/*
 * Counts down for waitfor seconds, then shakes the main camera, spawns explosion and smoke at the
 * bomb's spot and destroys the bomb. StartBubble lets it float upward until then.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Bomb: MonoBehaviour
{
    public bool InBubble = false;
    private int upForce = 20;
    private GameObject myCameraGO;
    public GameObject Explosion;
    public GameObject Smoke;
    public float waitfor = 2f;
    void Start()
    {
        myCameraGO = GameObject.FindGameObjectWithTag ("MainCamera");
		StartCoroutine(Explode());
    }

    void FixedUpdate()
    {
        if (InBubble)
        {
            // Moves 20 units per second in local up; with a 0.02 s step that is 0.4 units per
            // step.
            transform.Translate(Vector3.up * Time.deltaTime * upForce);
        }
        
    }

    IEnumerator<WaitForSeconds> Explode()
    {
        yield return new WaitForSeconds(waitfor);
        iTween.ShakePosition(myCameraGO, new Vector3(2f,2f,0f),.5f);

        Instantiate(Explosion, transform.position, transform.rotation);
        Instantiate(Smoke, transform.position, transform.rotation);
        Destroy(gameObject);

    }

    public void StartBubble()
    {
        // With no BubbleSprite child, the call changes nothing.
        if (gameObject.GetComponentInChildren<BubbleSprite>())
        {
            InBubble = true;
            this.rigidbody.isKinematic = false;
            this.rigidbody.useGravity = false;
            this.rigidbody.mass = 0.5f;
        }
    }
}
