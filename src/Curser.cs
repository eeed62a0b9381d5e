/*
 * Hides the system cursor in Start, then on every GUI pass draws the assigned texture centred on
 * the mouse, flipping y into GUI coordinates.
 */
using UnityEngine;

public class Curser : MonoBehaviour
{
    public Texture cursorImage ;

    void Start()
    {
        Screen.showCursor = false;
    }

    void OnGUI()
    {
        Vector3 point = Input.mousePosition;
        Rect rect = new Rect(point.x - (cursorImage.width / 2), Screen.height - point.y - (cursorImage.height / 2), cursorImage.width, cursorImage.height);
        GUI.Label(rect, cursorImage);
    }
}
