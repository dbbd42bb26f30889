using UnityEngine;

public class ExplosionGen : MonoBehaviour
{
	public GameObject explosion;
	public float delayExp;
	public bool GroundExp;

	private bool exploded = false;

	void Start()
	{
		if (delayExp > 0f)
		{
			Invoke("Explosion", delayExp);
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		//Colliding with destroyer
		if (col.gameObject.tag == "BulletDestroyer")
		{
			Destroy(gameObject);
			return;
		}
		
		//Colliding with ground
		if (!GroundExp && col.gameObject.tag == "Ground")
		{
			return;
		}

		//Colliding with dead enemy
		if (col.gameObject.tag == "Enemy" && !col.gameObject.GetComponent<Enemy>().Activity())
		{
			return;
		}
		
		Explosion();
	}
	
	//Explosion generation
	void Explosion()
	{
		// Destroy takes effect after this frame; later contacts or the timer in it explode no more.
		if (exploded)
		{
			return;
		}
		exploded = true;
		Destroy(gameObject);
		if (explosion != null)
		{
			Quaternion rotation = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));
			Instantiate(explosion, transform.position, rotation);
		}
	}
}
