/*
 * An enemy projectile that explodes on a timer, on reaching the player while PlayerControl is
 * enabled, on Ground when groundExp is set, or on touching an Explosion. A BulletDestroyer removes
 * it without any explosion. Trigger and solid contacts both go through Collision.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
	public GameObject explosion;
	public float delayExp;
	public bool groundExp;

	void Start()
	{
		if (delayExp > 0f)
		{
			Invoke("Explosion", delayExp);
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		Collision(col.gameObject);
	}	

	void OnCollisionEnter2D(Collision2D col)
	{
		Collision(col.gameObject);
	}

	void Collision(GameObject col)
	{
		//Bullet destroyer detection
		if (col.gameObject.tag == "BulletDestroyer")
		{
			Destroy(gameObject);
			return;
		}

		//Player detection
		if (col.tag == "Player")
		{
			if (col.GetComponent<PlayerControl>().enabled)
			{
				// Damage needs a TakeDamage component on the bullet, but the explosion happens
				// either way.
				if (GetComponent<TakeDamage>())
				{
					col.GetComponent<PlayerHealth>().TakeDamage(transform);
				}
				Explosion();
			}
		}
		
		//Ground decetion
		if (groundExp && col.tag == "Ground")
		{
			Explosion();
		}
		
		//Explosion detection
		if (col.tag == "Explosion")
		{
			Explosion();
		}
	}

	//Explosion generation
	void Explosion()
	{
		// Destroy takes effect at the end of the frame, so transform.position can still be read
		// below.
		Destroy(gameObject);
		if (explosion != null)
		{
			Quaternion rotation = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));
			Instantiate(explosion, transform.position, rotation);
		}
	}
}
