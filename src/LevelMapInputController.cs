/*
 * Drags the map horizontally by one-finger touch and moves MapTransform by the finger's x movement
 * since the last touch event. A touch Began records the start point, each Moved event shifts the
 * map by the difference, and when no touch remains lastTouch is cleared once.
 */
using UnityEngine;
using System.Collections;

public class LevelMapInputController : MonoBehaviour
{
	public Transform MapTransform;

	private Vector2 lastTouch;

	private bool touchPhaseEnded;
	private Vector2 moveVector = Vector2.zero;
	private Camera myCam;
	private Vector3 objectPosLastFrame;

	private float fpsAfterRelease = 30;

	void Awake()
	{
		myCam = GetComponent<Camera>();
	}

	//  Update is called once per frame
	void Update()
	{
		if (Input.touchCount >= 1)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				touchPhaseEnded = false;
				lastTouch = Input.GetTouch(0).position;
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				// Only x is taken from the finger, so the map never moves vertically; moveVector.y
				// stays at zero.
				moveVector.x = Input.GetTouch(0).position.x - lastTouch.x;
				objectPosLastFrame = MapTransform.position;
				// Vector2.Lerp clamps t to 1, and Time.time passes 1 after the first second, so
				// from then on the map moves the full finger distance. Assigning the Vector2
				// result to position sets z to 0.
				MapTransform.position =
					Vector2.Lerp(MapTransform.position, (Vector2) MapTransform.position + moveVector,
						Time.time);
				lastTouch = Input.GetTouch(0).position;
			}
		}
		else
		{
			if (!touchPhaseEnded)
			{
				lastTouch = Vector2.zero;
				touchPhaseEnded = true;
			}
		}
	}
	
	IEnumerator MoveAfterRelease()
	{
		Vector2 endPos = -objectPosLastFrame*2;
		float smoother = 5;
		while (true)
		{
			if (Vector2.Distance(MapTransform.position, endPos) < 1)
			{
				StopCoroutine("MoveAfterRelease");
				break;
			}
			MapTransform.position = Vector3.Lerp(MapTransform.position, endPos, smoother*Time.deltaTime);
			yield return new WaitForSeconds(0);
		}
	}
}
