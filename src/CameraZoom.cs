/*
 * Grows a camera's orthographic size from StartSize to EndSize at speed units per second, then
 * holds it at EndSize, skipping all of this in the SelectDungeon scene.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    public Camera myCam;
    public float StartSize;
    public float EndSize;
    bool done = false;

    public float speed; 

    void Start()
    {
        if (Application.loadedLevelName != "SelectDungeon")
        {
            myCam.orthographicSize = StartSize;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!done)
        {
            if (Application.loadedLevelName != "SelectDungeon")
            {
                // Only growth is handled: if EndSize is below StartSize, the check passes on the
                // first frame and the size snaps to EndSize.
                myCam.orthographicSize += Time.deltaTime * speed;
                if (myCam.orthographicSize >= EndSize)
                {
                    done = true;
                    myCam.orthographicSize = EndSize;
                }
            }
        }
    }
}
