using UnityEngine;
using System.Collections;

/// <summary>
/// The player's movement: walks and jumps from the Horizontal axis and the Jump button, climbs
/// ladders and webs with the Vertical axis, and plays the matching body animation. Player takes the
/// control away while spawning, dying and finishing a level.
/// </summary>
public class PlatformerController : MonoBehaviour
{
	/// <summary>
	/// Set by Player: false until the spawn animation ends, and again on death and level complete.
	/// </summary>
	public bool canControl = true;

	[System.Serializable]
	public class PlatformerControllerMovement
	{
		// Speed on the ground and on ladders, in units per second at full tilt.
		public float walkSpeed = 35;
		// Speed while in the air, so a running jump keeps its pace.
		public float runSpeed = 35;
	}
	/// <summary>
	/// Web writes both speeds to slow the player and puts 35 back when the player leaves it.
	/// </summary>
	public PlatformerControllerMovement movement = new PlatformerControllerMovement();

	// The upward speed a jump starts with; with the gravity of -30 set by Player, 28 gives about 13
	// units of height.
	const float jumpSpeed = 28;
	// Speed up and down a ladder or a web.
	const float climbSpeed = 20;
	// How far below the feet the ground is still counted as stood on.
	const float groundSkin = 0.1f;

	/// <summary>
	/// True while the player hangs on a ladder or a web: no gravity, no jumping, Vertical moves up
	/// and down. Ladder and Web set it and clear it once offLadder is true.
	/// </summary>
	public bool onLadder;
	/// <summary>
	/// True when the player touched no ladder and no web during the last physics step.
	/// </summary>
	public bool offLadder = true;

	Rigidbody thisRigidbody;
	Transform thisTransform;
	Collider thisCollider;
	AnimationController AniCon;

	bool grounded;
	bool jumping;
	bool dead;
	bool hadControl;
	float airTime;
	bool jumpPressed;
	float h;
	float v;
	// The sideways speed the last step gave the body, and whether a push from outside has taken
	// it over until the player lands.
	float givenSpeedX;
	bool pushed;

	// Filled by the trigger messages of one physics step and read by the next FixedUpdate.
	bool touchingLadder;
	bool touchingWeb;

	void Awake()
	{
		thisRigidbody = rigidbody;
		thisTransform = transform;
		thisCollider = collider;
		AniCon = (AnimationController)GetComponent(typeof(AnimationController));
	}

	void Update()
	{
		if (canControl && !dead)
		{
			h = Input.GetAxis("Horizontal");
			v = Input.GetAxis("Vertical");
			// The press is kept for the next physics step, since a frame may run none to read it.
			jumpPressed = jumpPressed || Input.GetButtonDown("Jump");
		}
		else
		{
			h = 0;
			v = 0;
		}
		UpdateAnimation();
	}

	void FixedUpdate()
	{
		if (thisRigidbody == null || thisRigidbody.isKinematic)
		{
			return;
		}

		// Ladders and webs set onLadder themselves and clear it once this reports the player off
		// them; the contacts are those of the last physics step.
		offLadder = !touchingLadder && !touchingWeb;
		touchingLadder = false;
		touchingWeb = false;

		bool wasGrounded = grounded;
		Vector3 velocity = thisRigidbody.velocity;
		grounded = velocity.y <= 0.01f && IsGroundBelow();

		// A sideways speed this controller did not give is a push from outside (an enemy's
		// knock-back); it carries the player until he lands. A wall's stop at 0 is no push.
		pushed = !grounded && (pushed || (velocity.x != givenSpeedX && velocity.x != 0));

		if (grounded)
		{
			if (!wasGrounded && airTime > 0)
			{
				SendMessage("DidLand");
			}
			jumping = false;
			airTime = 0;
		}
		else
		{
			airTime += Time.deltaTime;
		}

		if (onLadder)
		{
			// A ladder or a web holds the player: no gravity, and the player only climbs.
			thisRigidbody.useGravity = false;
			jumping = false;
			velocity.x = h * movement.walkSpeed;
			velocity.y = v * climbSpeed;
		}
		else
		{
			thisRigidbody.useGravity = true;
			if (!pushed)
			{
				velocity.x = h * (grounded ? movement.walkSpeed : movement.runSpeed);
			}

			if (canControl && grounded && jumpPressed)
			{
				velocity.y = jumpSpeed;
				grounded = false;
				jumping = true;
				SendMessage("DidJump");
			}
		}
		jumpPressed = false;
		givenSpeedX = velocity.x;
		thisRigidbody.velocity = velocity;
	}

	/// <summary>
	/// Casts down from the middle and both sides of the body. Triggers (pickups, ladders) are looked
	/// through by casting again from inside them.
	/// </summary>
	bool IsGroundBelow()
	{
		Vector3 centre = thisCollider != null ? thisCollider.bounds.center : thisTransform.position;
		Vector3 extents = thisCollider != null ? thisCollider.bounds.extents : new Vector3(0.5f, 0.5f, 0);
		float[] offsets = { 0, -extents.x * 0.9f, extents.x * 0.9f };
		foreach (float offset in offsets)
		{
			Vector3 origin = new Vector3(centre.x + offset, centre.y, centre.z);
			float distance = extents.y + groundSkin;
			for (int i = 0; i < 4; i++)
			{
				RaycastHit hit;
				if (!Physics.Raycast(origin, Vector3.down, out hit, distance))
				{
					break;
				}
				// The player's own parts and triggers are not ground.
				if (!hit.collider.isTrigger && hit.collider.attachedRigidbody != thisRigidbody)
				{
					return true;
				}
				distance -= hit.distance + 0.001f;
				origin = hit.point + Vector3.down * 0.001f;
			}
		}
		return false;
	}

	void UpdateAnimation()
	{
		if (AniCon == null || dead)
		{
			return;
		}
		if (!canControl)
		{
			// Control taken away (spawning, level complete): the body rests once.
			if (hadControl)
			{
				hadControl = false;
				AniCon.SetBodyIdle();
			}
			return;
		}
		hadControl = true;

		if (onLadder)
		{
			AniCon.LadderAni();
		}
		else if (jumping || (!grounded && airTime > AniCon.hangTimeUntilFallingAnimation))
		{
			// 0 right, 1 left, 2 straight up.
			if (h > 0)
			{
				AniCon.JumpAni(0);
			}
			else if (h < 0)
			{
				AniCon.JumpAni(1);
			}
			else
			{
				AniCon.JumpAni(2);
			}
		}
		else if (h > 0)
		{
			AniCon.MoveAni(0);
		}
		else if (h < 0)
		{
			AniCon.MoveAni(1);
		}
		else
		{
			AniCon.IdleAni();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		NoteClimbable(other);
	}

	void OnTriggerStay(Collider other)
	{
		NoteClimbable(other);
	}

	void NoteClimbable(Collider other)
	{
		if (other.gameObject.GetComponent(typeof(Ladder)) != null)
		{
			touchingLadder = true;
		}
		if (other.gameObject.GetComponent(typeof(Web)) != null)
		{
			touchingWeb = true;
		}
	}

	/// <summary>
	/// Called by Player when the last heart is lost: the body stops where it is and takes no more
	/// input. The death animation is Player's own call.
	/// </summary>
	public void Death()
	{
		dead = true;
		canControl = false;
		onLadder = false;
		jumping = false;
		h = 0;
		v = 0;
		if (thisRigidbody != null && !thisRigidbody.isKinematic)
		{
			thisRigidbody.useGravity = true;
			thisRigidbody.velocity = new Vector3(0, thisRigidbody.velocity.y, 0);
		}
	}
}
