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
		// Speed up and down a ladder or a web.
		public float climbSpeed = 20;
	}
	/// <summary>
	/// Web writes both speeds to slow the player and puts 35 back when the player leaves it.
	/// </summary>
	public PlatformerControllerMovement movement = new PlatformerControllerMovement();

	// The upward speed a jump starts with; with the gravity of -30 set by Player, 28 gives about 13
	// units of height when the button is held.
	public float jumpSpeed = 28;
	// Letting go of Jump while rising pulls the player down this many times harder, for short hops.
	public float jumpCutGravity = 2;
	// A press this long before landing still jumps on landing.
	public float jumpTimeout = 0.15f;
	// How far below the feet the ground is still counted as stood on.
	public float groundSkin = 0.1f;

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
	float lastJumpButtonTime = -10;
	float h;
	float v;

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
			// The press is remembered here, since a frame may run no physics step to read it.
			if (Input.GetButtonDown("Jump"))
			{
				lastJumpButtonTime = Time.time;
			}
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
			velocity.y = v * movement.climbSpeed;
		}
		else
		{
			thisRigidbody.useGravity = true;
			velocity.x = h * (grounded ? movement.walkSpeed : movement.runSpeed);

			if (canControl && grounded && Time.time - lastJumpButtonTime <= jumpTimeout)
			{
				lastJumpButtonTime = -10;
				velocity.y = jumpSpeed;
				grounded = false;
				jumping = true;
				SendMessage("DidJump");
			}
			else if (jumping && velocity.y > 0 && !Input.GetButton("Jump"))
			{
				velocity.y += Physics.gravity.y * jumpCutGravity * Time.deltaTime;
			}
		}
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
