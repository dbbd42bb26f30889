/*
 * Projectile that damages enemies on contact or, when an explosion prefab is set, spawns that
 * explosion instead. Start destroys it after 7 seconds and, for a positive delayExp, schedules a
 * timed explosion. Contacts are sorted by tag: enemies, BulletDestroyer, then everything else.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{	
	public float damage = 1f;
	public float inertiaTime = 0.03f;
		
	public GameObject enemyHit;
	public GameObject notHit;
	
	public float force_x;
	public float force_y;
	
	public float forceD_x;
	public float forceD_y;
	
	public bool burnt;
		
	public GameObject explosion;
	public float delayExp;
	public bool groundExp;
	
	private bool exploded = false;
	
	//---------------------------------------------------------

	void Start () 
	{
		Destroy(gameObject, 7f);		
		if(delayExp > 0f)
		{
			Invoke("Explosion", delayExp);
		}
	}

	//---------------------------------------------------------

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "Enemy")
		{
			Enemy enemy = col.gameObject.GetComponent<Enemy>();
			
			// When enemy.Activity() is false the bullet ignores the contact and keeps flying.
			if(enemy.Activity())
			{
				if(explosion != null)
				{
					Explosion();
				}
				else
				{
					enemy.Hurt(damage, force_x, force_y, inertiaTime, forceD_x, forceD_y, transform, burnt);
					Hit(enemyHit);
					Destroy(gameObject);
				}
			}
		}
		else if(col.tag == "BulletDestroyer")
		{
			// Removed without any hit effect.
			Destroy(gameObject);
		}
		else
		{
			// Explosive bullets ignore non-enemy contacts except Ground when groundExp is set.
			// Plain bullets show notHit and are destroyed by anything else.
			if(explosion != null)
			{
				if(col.tag == "Ground" && groundExp)
				{
					Explosion();
				}
			}
			else
			{
				Hit(notHit);
				Destroy(gameObject);
			}
		}
	}
	
	//---------------------------------------------------------
	
	void Hit(GameObject hit)
	{
		// Each effect gets a random rotation about Z between 0 and 360 degrees.
		Quaternion random = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));
		Instantiate(hit, transform.position, random);
	}
	
	//---------------------------------------------------------
	
	void Explosion()
	{
		// Destroy takes effect after this frame, so transform is still readable below; later
		// contacts or the timer in it explode no more.
		if(exploded)
		{
			return;
		}
		exploded = true;
		Destroy(gameObject);	
		
		Quaternion random = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));
		Instantiate(explosion, transform.position, random);
	}
}
