/*
 * Drives a walking 2D enemy. Update tests ground contact and may turn the enemy when the player is
 * behind it, and FixedUpdate keeps it walking while autoControl is set. Hurt is where bullets and
 * explosions deal damage. It lowers HP, lets each EnemyDecay shed parts, and on death swaps the
 * sprite, launches any bonus, spins the body, turns its colliders into triggers and reports the
 * score to WaveControl. Knockback turns autoControl off until inertiaTime has run out and the
 * enemy is grounded again.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	public float moveSpeedMin = 6f;								
	public float moveSpeedMax = 6.7f;
	public float HP = 2f;
	public int scoring = 100;
	public int damageAmount = 10;
	public float deathSpinMin = -100f;
	public float deathSpinMax = 100f;
	public float jumpForce = 1000f;
	public int flipTracking = 90;
	public Sprite deadEnemy;
	public Sprite burntEnemy;
	public ParticleSystem smoke;
	public AudioClip[] deathClips;
	public GameObject hundredPointsUI;
	public float backCheckTime = 3f;

	private SpriteRenderer ren;
	private bool dead		= false;
	[HideInInspector] public bool facingRight	= true;
	[HideInInspector] public bool offNav		= false;
	[HideInInspector] public WaveControl control;
	[HideInInspector] public int lastBulletDir	= 1;
	[HideInInspector] public Transform center;
	private Transform groundCheckA;
	private Transform groundCheckB;
	private Transform groundCheckC;
	private Transform backCheck;
	[HideInInspector] public bool grounded = false;
	private bool autoControl = true;
	private bool onBackCheck = true;
	private float inertiaTime	= 0f;
	private GameObject bonus;
	private EnemyDecay[] decayTab;
	
	void Awake ()
	{
		center = transform.Find("center");
		groundCheckA = transform.Find("groundCheckA");
		groundCheckB = transform.Find("groundCheckB");
		groundCheckC = transform.Find("groundCheckC");
		backCheck = transform.Find("backCheck");
		ren = transform.Find("body").GetComponent<SpriteRenderer>();
		// Each enemy gets its own speed, drawn between the minimum and the inspector maximum (6
		// and 6.7 give a value in that range), and the draw overwrites moveSpeedMax.
		moveSpeedMax = Random.Range(moveSpeedMin, moveSpeedMax);
		
		decayTab = GetComponents<EnemyDecay>();
	}

	void Update()
	{
		//If auto function inactive
		if (!autoControl && inertiaTime > 0f)
		{
			// During knockback the ground test is skipped. In the frame the timer reaches zero,
			// control falls through to the checks below.
			inertiaTime -= Time.deltaTime;
			if (inertiaTime > 0f)
			{
				return;
			}
		}

		if (!dead)
		{
		#region grounded
			// The enemy counts as grounded if any of the three casts from center reaches the
			// Ground layer.
			grounded = Physics2D.Linecast(center.position, groundCheckA.position, 1 << LayerMask.NameToLayer("Ground")) ||
			   		   Physics2D.Linecast(center.position, groundCheckB.position, 1 << LayerMask.NameToLayer("Ground")) ||
			           Physics2D.Linecast(center.position, groundCheckC.position, 1 << LayerMask.NameToLayer("Ground"));

			if (grounded)
			{
				// Landing hands movement back to FixedUpdate and cancels any leftover knockback
				// time.
				autoControl = true;
				inertiaTime = 0f;
				// A player behind the enemy triggers a turn with chance flipTracking out of 100;
				// with 90, rolls 0..89 flip, so 90%.
				if (onBackCheck)
				{
					if (Physics2D.Linecast(center.position, backCheck.position, 1 << LayerMask.NameToLayer("Player")))
					{
						int change = Random.Range(0, 100);
						if (change < flipTracking)
						{
							Flip();
							offNav = true;
							// For 3 seconds offNav is set, so EnemyNavigation zones ignore this
							// enemy unless their perFree is 100.
							Invoke ("OnNav", 3f);
						}
						// Whether or not it turned, the back check pauses for backCheckTime
						// seconds, so one sighting gets only one roll.
						onBackCheck = false;
						Invoke ("OnBackCheck", backCheckTime);
					}
				}
			}
		#endregion
		}
	}

	void FixedUpdate()
	{
		int look = -1;
		if (facingRight) look = 1;

		if (autoControl)
		{
			// Only x is driven. y keeps its physics value, so gravity and Jump still act. While
			// autoControl is false, velocity is left to the knockback.
			rigidbody2D.velocity = new Vector2(look * moveSpeedMax, rigidbody2D.velocity.y);
		}
	}

	/// <summary>
	/// force_x/force_y are the knockback for a surviving enemy and forceD_x/forceD_y for the
	/// killing hit. inertia is how long knockback blocks walking. burnt chooses the burnt corpse
	/// and smoke and is passed on to EnemyTake.
	/// </summary>
	public void Hurt(float damage, float force_x, float force_y, float inertia, float forceD_x, float forceD_y, Transform tran, bool burnt)
	{
		HP -= damage;
		lastBulletDir = 1;
		// lastBulletDir is 1 for a push to the right. An explosion to the right of center flips it
		// to -1. So does a bullet whose quaternion z is 1, which means it is turned 180 degrees
		// about z.
		if (tran.tag == "Explosion")
		{
			if (center.position.x - tran.position.x < 0f)
			{
				lastBulletDir = -1;
			}
		}
		else if (tran.tag == "Bullet")
		{
			if (tran.rotation.z == 1f)
			{
				lastBulletDir = -1;
			}
		}

		//Init the animation of the enemy
		for (int i = 0; i < decayTab.Length; i++)
		{
			// This runs after HP and lastBulletDir are updated, so decay sees the new HP and
			// throws parts the right way.
			decayTab[i].Analyze();
		}

		//Enemy have no hp
		if (HP <= 0f)
		{
			dead = true;

			// Every child sprite is hidden, then only the body renderer is turned back on to show
			// the corpse sprite behind other objects.
			SpriteRenderer[] ren = GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer re in ren)
			{
				re.enabled = false;
			}
			this.ren.enabled = true;

			this.ren.sortingLayerName = "Zero";
			this.ren.sortingOrder = -2;

			if (burnt)
			{
				this.ren.sprite = burntEnemy;
				smoke.Play();
			}
			else
			{
				this.ren.sprite = deadEnemy;
			}

			//Bonus activation
			if (bonus != null)
			{
				bonus.transform.position = center.position;
				float f = 40f;
				if (lastBulletDir == -1)
				{
					f = -f;
				}
				// The bonus is thrown up with 400 and sideways with 40, toward the hit direction.
				bonus.rigidbody2D.AddForce(new Vector2(f, 400f));
			}

			// Rotation is unlocked so the random torque can spin the corpse.
			rigidbody2D.fixedAngle = false;
			rigidbody2D.AddTorque(Random.Range(deathSpinMin, deathSpinMax));

			Collider2D[] coll = GetComponents<Collider2D>();
			foreach (Collider2D col in coll)
			{
				col.isTrigger = true;
			}
			// deathClips needs at least one clip. The int Range excludes its upper bound.
			int i = Random.Range(0, deathClips.Length);

			AudioSource.PlayClipAtPoint(deathClips[i], center.position);
			Vector3 position = center.position;
			position.y += 1.5f;
			Instantiate(hundredPointsUI, position, Quaternion.identity);

			// control is not assigned in this class, so it has to be set before the enemy can die.
			control.EnemyTake(scoring, center.position, burnt);
		}

		// The branch is chosen after the death check, so a killing hit uses the D forces and
		// leaves inertiaTime unchanged.
		float x, y;
		if (dead)
		{
			x = forceD_x;
			y = forceD_y;
		}
		else
		{
			x = force_x;
			y = force_y;
			inertiaTime = inertia;
		}
		// Example: force_x 10 with lastBulletDir -1 gives x = -10. For an explosion above center,
		// y 8 becomes -4, a push down.
		if (x > 0f || y > 0f || inertiaTime > 0f)
		{
			if (lastBulletDir == -1)
			{
				x = -x;
			}
			if (tran.tag == "Explosion")
			{
				if (center.position.y - tran.position.y < 0f)
				{
					y = -(y / 2);
				}
			}
			autoControl = false;
			rigidbody2D.velocity = new Vector2(x, y);
		}
	}

	/// <summary>
	/// Facing is mirrored by negating the x scale. EnemyNavigation reads the sign of localScale.x
	/// as the direction.
	/// </summary>
	public void Flip()
	{
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	public void Jump(float factor)
	{
		// Example: jumpForce 1000 with factor 1.5 adds an upward force of 1500.
		rigidbody2D.AddForce(new Vector2(0, jumpForce * factor));
	}

	public bool Activity()
	{
		return !dead;
	}

	public void BonusAdd(GameObject obj)
	{
		bonus = obj;
	}

	void OnNav()
	{
		offNav = false;
	}

	void OnBackCheck()
	{
		onBackCheck = true;
	}
}
