// Stand-in for the MotionBlur image effect (Unity's standard assets): a camera behaviour the game
// only turns on and off through enabled; nothing is drawn.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
