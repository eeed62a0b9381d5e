using UnityEngine;
using System.Collections;

/// <summary>
/// The main camera's scrolling: it follows the player through the level in x and y and keeps its
/// own z. The doors call Shop() when the player is moved into the side room (the object tagged
/// Shop) and ExitShop() when the player comes back.
/// </summary>
public class CameraScrolling : MonoBehaviour
{
	/// <summary>
	/// The object followed; the object tagged Player when left empty.
	/// </summary>
	public Transform target;
	// How fast the camera catches up with the player; 0 snaps it onto the player every frame.
	public float damping = 6;
	// Where the camera looks relative to the player, e.g. a little above the feet.
	public Vector2 offset;
	/// <summary>
	/// Half the size of the side room around the object tagged Shop; the camera stays inside it
	/// while the player is in the room.
	/// </summary>
	public Vector2 shopHalfSize = new Vector2(10, 5);
	public bool inShop;

	Transform thisTransform;
	Transform shopRoom;

	void Start()
	{
		thisTransform = transform;
		FindTarget();
		// The level starts with the camera on the player rather than sliding to it.
		Snap();
	}

	void FindTarget()
	{
		if (target == null)
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player != null)
			{
				target = player.transform;
			}
		}
	}

	/// <summary>
	/// Runs after the player has moved this frame, so the camera does not trail one frame behind.
	/// </summary>
	void LateUpdate()
	{
		FindTarget();
		if (target == null)
		{
			return;
		}
		Vector3 goal = Goal();
		if (damping <= 0)
		{
			thisTransform.position = goal;
		}
		else
		{
			thisTransform.position = Vector3.Lerp(thisTransform.position, goal, damping * Time.deltaTime);
		}
	}

	/// <summary>
	/// The player's x and y plus the offset, held inside the room while in the shop, at the
	/// camera's own z.
	/// </summary>
	Vector3 Goal()
	{
		float x = target.position.x + offset.x;
		float y = target.position.y + offset.y;
		if (inShop && shopRoom != null)
		{
			x = Mathf.Clamp(x, shopRoom.position.x - shopHalfSize.x, shopRoom.position.x + shopHalfSize.x);
			y = Mathf.Clamp(y, shopRoom.position.y - shopHalfSize.y, shopRoom.position.y + shopHalfSize.y);
		}
		return new Vector3(x, y, thisTransform.position.z);
	}

	void Snap()
	{
		if (target != null)
		{
			thisTransform.position = Goal();
		}
	}

	/// <summary>
	/// The player has just been moved into the side room: the camera jumps there and follows inside
	/// it.
	/// </summary>
	public void Shop()
	{
		if (thisTransform == null)
		{
			thisTransform = transform;
		}
		GameObject room = GameObject.FindWithTag("Shop");
		shopRoom = room != null ? room.transform : null;
		inShop = true;
		FindTarget();
		Snap();
	}

	/// <summary>
	/// The player is back at the entrance door: the camera jumps back and follows through the level
	/// again.
	/// </summary>
	public void ExitShop()
	{
		if (thisTransform == null)
		{
			thisTransform = transform;
		}
		inShop = false;
		FindTarget();
		Snap();
	}
}
