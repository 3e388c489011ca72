/*
 * Drives a keyboard-controlled player body by computing its own velocity on each physics step and
 * writing it to the rigidbody. FixedUpdate calls Move, which sweeps vertically and horizontally to
 * stop or bounce at obstacles and applies gravity. Move also reads the arrow keys for jumping and
 * running and Space for a short attack window, then flips the sprite through the sign of its x
 * scale. Crush throws a spinning death effect, sends the body back to the start point, starts the
 * respawn coroutine and hands one collected item over.
 */
using UnityEngine;

public class Plateformer : Character
{
	public Transform deathAnimation;
	public float jumpForce = GameSystem.jumpForce;
	public float plateformerMovingSpeed = GameSystem.plateformerMovingSpeed;
	public float acceleration = 1;
	public float deceleration = 1;
	public float gravity = 1;
	public float verticalKnockback = 0.5f;
	public float ascendMultiplier = 1;
	public float descendMultiplier = 1;
	public float maximumRunSpeed = 50;
	int contactCountThisFrame = 0;
	float timerWithoutContacts = 0.1f;
	/// <summary>
	/// Built up across steps and copied into rigidbody.velocity at the end of Move, so any other
	/// change to the rigidbody's velocity is overwritten on the next step.
	/// </summary>
	private Vector3 velocity;
	/// <summary>
	/// Measured from the real displacement since the last step rather than taken from velocity, so
	/// it shows how physics actually moved the body.
	/// </summary>
	private Vector3 previousVelocity;
	private Vector3 previousPosition;
	private Vector3 positionBeforeDie;
	
	/// <summary>
	/// Values written to the animator's "Direction" integer parameter.
	/// </summary>
	private const int IDLE = 0;
	private const int JUMP = 1;
	private const int FALLING = 2;
	private const int RUN = 3;
	private const int ATTACK = 4;
	private const int DEAD = 5;
	/// <summary>
	/// Time.time when Space was last held; 0 means no attack is running.
	/// </summary>
	private float startAttack = 0;
	
	private bool isFlipped = false;

	// Use this for initialization
	protected override void Start ()
	{
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	protected override void Update ()
	{

	}
	
	void FixedUpdate()
	{
		Move();
		Display();
	}
	
	protected override void OnCollisionEnter2D(Collision2D collision)
	{
	}
	
	public void Crush(bool isVertical)
	{
		positionBeforeDie = transform.position;
		float explosionForce = 1000f;
		
		// The effect spawns with a random rotation about the z axis.
		Transform death = Instantiate(deathAnimation, transform.position, Quaternion.AngleAxis(Random.Range(0,360), new Vector3(0,0,1))) as Transform;
		int direction;

		// A vertical crush throws the effect sideways at a fixed 1000 and upward at 1000 to 2000.
		// A horizontal crush swaps these, so the random strong push lies along x.
		if(isVertical)
		{
			direction = -1;
			
			if(Random.value > 0.5f)
				direction = 1;
			
			death.rigidbody2D.AddForce(new Vector2(explosionForce * direction, Random.Range(explosionForce, explosionForce * 2.0f) ));
		}
		else
		{
			direction = -1;
			
			if(Random.value > 0.5f)
				direction = 1;
			
			death.rigidbody2D.AddForce(new Vector2(Random.Range(explosionForce, explosionForce * 2.0f) * direction, explosionForce));
		}

		death.rigidbody2D.AddTorque(Random.Range(50,150));
		
		transform.position = GameSystem.startPoint.transform.position;
		GameObject.Find("GameSystem").GetComponent<GameSystem>().StartCoroutine(GameSystem.Repop());
		LooseCollectible();
	}

	protected override void OnCollisionExit2D(Collision2D collision)
	{
	}
	
	protected override void Move()
	{
		// Example: a rise of 0.1 units over a 0.02 s step gives previousVelocity.y = 5.
		previousVelocity = (transform.position - previousPosition) / Time.fixedDeltaTime;
		
		// Only the y part of the velocity is swept here, over the distance it would cover this
		// step.
		Vector3 velocityDirection = velocity;
		velocityDirection.x = 0;
		float distance = velocityDirection.magnitude * Time.fixedDeltaTime;
		velocityDirection.Normalize();
		RaycastHit otherHit;

		// vertical sweeping
		if (rigidbody.SweepTest(velocityDirection, out otherHit, distance))
		{
			float newy = velocity.y;
			
			// A hit while rising reverses the speed scaled by verticalKnockback, so 10 becomes -5
			// with 0.5. A landing sets it to zero, and either contact makes the state normal
			// again, which allows a jump.
			if(velocityDirection.y > 0)
				newy *= -1 * verticalKnockback;
			else
				newy = 0;
			
			velocity = new Vector3(velocity.x, newy, 0);
			state = State.normal;
			animator.SetInteger("Direction", IDLE);
		}
		else
		{			
			// Gravity slows a rise by gravity/ascendMultiplier per second and speeds a fall by
			// gravity/descendMultiplier.
			if(velocity.y > 0)
			{
				velocity.y -= (gravity / ascendMultiplier) * Time.fixedDeltaTime;

			}
			else
				velocity.y -= (gravity / descendMultiplier) * Time.fixedDeltaTime;
		}

		// A jump needs the normal state and a body that was not really moving down. The measured
		// upward speed is added, so a jump from a rising surface goes higher.
		if(Input.GetKey (KeyCode.UpArrow) && state == State.normal && previousVelocity.y >= 0)
		{
			velocity.y += jumpForce + previousVelocity.y;
			state = State.jumping;
			animator.SetInteger("Direction", JUMP);
		}
		if(state == State.jumping && rigidbody.velocity.y < 0)
		{
			animator.SetInteger("Direction", FALLING);
		}

		if(Input.GetKey (KeyCode.LeftArrow))
		{
			// Speed changes by acceleration per second and is clamped to maximumRunSpeed; with 1
			// and a 0.02 s step, each step adds 0.02.
			velocity.x = Mathf.Max(velocity.x + (acceleration * Time.fixedDeltaTime) * -1.0f, -maximumRunSpeed);

			if(state == State.normal)
			{
				animator.SetInteger("Direction", RUN);
			}
		}
		else if(Input.GetKey (KeyCode.RightArrow))
		{
			velocity.x = Mathf.Min(velocity.x + (acceleration * Time.fixedDeltaTime), maximumRunSpeed);

			if(state == State.normal)
			{
				animator.SetInteger("Direction", RUN);
			}
		}
		else
		{
			if(state == State.normal)
			{
				animator.SetInteger("Direction", IDLE);
			}
			
			// With no input, speed moves toward zero by deceleration per second and stops at zero
			// instead of reversing.
			if(velocity.x < 0)
				velocity.x = Mathf.Min (velocity.x + (deceleration * Time.fixedDeltaTime), 0);
			else
				velocity.x = Mathf.Max (velocity.x - (deceleration * Time.fixedDeltaTime), 0);
		}
		
		if(Input.GetKey (KeyCode.Space))
		{
			// Holding Space keeps moving startAttack forward, so the trigger stays on until 0.1 s
			// after release. The sound, one of indices 15 to 17, plays only when the trigger
			// switches on.
			startAttack = Time.time;
			
			if(!transform.FindChild("AttackTrigger").collider.enabled)
			{
				transform.FindChild("AttackTrigger").collider.enabled = true;
				GameObject.Find ("SoundManager").GetComponent<SoundPlayer>().LaunchCoroutSound(Random.Range(15, 18), 0);
			}
			
			animator.SetInteger("Direction", ATTACK);
		}
	
		
		if(startAttack != 0 && Time.time - startAttack > 0.1f)
		{
			startAttack = 0;
			transform.FindChild("AttackTrigger").collider.enabled = false;
			Debug.Log ("unattack");
			animator.SetInteger("Direction", IDLE);
		}
		
		// horizontal sweeping
		Vector3 horizontalDirection = velocity;
		horizontalDirection.y = 0;
		distance = horizontalDirection.magnitude * Time.fixedDeltaTime;
		horizontalDirection.Normalize();
		// A horizontal obstacle within this step's travel stops x motion entirely, with no bounce.
		if(rigidbody.SweepTest(horizontalDirection, out otherHit, distance))
		{
			velocity = new Vector3(0, velocity.y, 0);
		}
		
		rigidbody.velocity = velocity;
		
		// This is recorded before physics moves the body, so the next step's previousVelocity
		// measures this step's motion.
		previousPosition = transform.position;
		
		// Zero x speed leaves isFlipped as it is, so the body keeps facing the same way at rest.
		if(rigidbody.velocity.x > 0)
		{
			isFlipped = false;
		}
		else if(rigidbody.velocity.x < 0)
		{
			isFlipped = true;
		}
		
		if((transform.localScale.x > 0 && isFlipped) || (transform.localScale.x < 0 && !isFlipped))
		{
			Vector3 scale = transform.localScale;
			scale.x *= -1;
			transform.localScale = scale;

		}
	}

	protected override void Display()
	{
	}
	
	protected void LooseCollectible()
	{
	
		// If the player's anchor holds any child, one is added to the mastermind's anchor, and the
		// player's first child is removed and destroyed.
		if(GameSystem.plateformer.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren.Count > 0)
		{
			GameSystem.mastermind.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().Add();
			
			Transform loose = GameSystem.plateformer.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren[0];
			GameSystem.plateformer.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren.Remove(loose);
			Destroy(loose.gameObject);
		}
	}
}
