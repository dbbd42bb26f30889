/*
 * Fires bullet prefabs for the Enemy among its parents. In auto mode it fires on a fixed repeat.
 * Otherwise it fires when a cast from the enemy center to release finds the player, shooting after
 * beginDelay and blocking new shots for time seconds. Generate plays the trigger and the sound,
 * then BulletGen runs after shutDelay and gives the spawned bullet a velocity and spin mirrored to
 * the enemy's facing. Death, or HP below minHP, switches it off for good.
 */
using UnityEngine;

public class EnemyBulletGen : MonoBehaviour
{
	public Rigidbody2D bullet;
	public string anim;
	public bool auto;
	public float speed_x = 20f;
	public float speed_y;
	public float rotation;
	public float time;
	public float shutDelay;
	public float beginDelay;
	public Transform release;
	public bool activeAir;
	public bool offNav;
	public float minHP;
	public Sprite newSprite;
	public SpriteRenderer spriteRen;

	private Enemy parent;
	private Animator animControler;
	private bool pause;
	private bool inactive;
	
	void Start()
	{
		parent = GetComponentInParent<Enemy>();
		// The Animator comes from the hierarchy root, not from this object.
		animControler = transform.root.gameObject.GetComponent<Animator>();

		if (auto)
		{
			// The first shot comes after beginDelay, then one every time seconds. The repeat keeps
			// running after the script goes inactive, but Generate and BulletGen check inactive
			// themselves.
			InvokeRepeating ("Generate", beginDelay, time);
		}
	}

	void Update()
	{
		if (inactive)return;

		if (!parent.Activity())
		{
			inactive = true;
			audio.Stop ();
			return;
		}

		if (parent.HP < minHP)
		{
			inactive = true;
			if (spriteRen != null)
			{
				spriteRen.sprite = newSprite;
			}
			return;
		}

		if (!auto && !pause)
		{
			//Proper position of the enemy
			if (activeAir || parent.grounded)
			{
				//Looking for player
				bool look = Physics2D.Linecast(parent.center.transform.position, release.position, 1 << LayerMask.NameToLayer("Player"));
				if (look)
				{
					parent.offNav = offNav;
					Invoke ("Generate", beginDelay);
					// The pause is set in the same frame, so later frames don't queue more shots.
					// Example: beginDelay 0.5 and time 2 give a shot at 0.5 s, and the next
					// sighting counts from 2 s.
					pause = true;
					Invoke ("PauseFalse", time);
				}
			}
		}
	}

	public void PauseFalse()
	{
		pause = false;
	}

	//Bullet generation init
	void Generate()
	{
		// Grounding is checked again, since the enemy may have left the ground during the delay.
		if (!activeAir && !parent.grounded)
		{
			return;
		}

		if (!inactive)
		{
			if (anim != string.Empty)
			{
				animControler.SetTrigger(anim);
			}
			Invoke ("BulletGen", shutDelay);
			audio.Play();
		}
	}

	//Bullet generation
	void BulletGen()
	{
		if (!inactive)
		{
			Rigidbody2D bull = Instantiate (bullet, 
			                               new Vector3(transform.position.x, transform.position.y, 0f), 
			                               Quaternion.Euler(new Vector3(0f, 0f, 0f))) as Rigidbody2D;

			//Checking enemy direction
			if (parent.facingRight)
			{
				// facingRight is read when the bullet spawns, not when the player was seen.
				bull.velocity = new Vector2(speed_x, speed_y);
				bull.AddTorque(rotation);
			}
			else
			{
				// When facing left, the bullet's x scale, its x speed and its torque are all
				// mirrored, so speed 20, 5 becomes -20, 5.
				Vector3 theScale = bull.transform.localScale;
				theScale.x *= -1;
				bull.transform.localScale = theScale;
				bull.velocity = new Vector2(-speed_x, speed_y);
				bull.AddTorque(-rotation);
			}

			//Disable loop to avoid infinite watching
			parent.offNav = false;
		}
	}
}
