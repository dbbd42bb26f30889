/*
 * Hurts the player once per object, on the first trigger contact, if the object carries
 * TakeDamage.
 */
using UnityEngine;

public class EnemyBulletExp : MonoBehaviour
{
	private bool activeDamage = true;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (activeDamage && col.gameObject.tag == "Player")
		{
			if (GetComponent<TakeDamage>())
			{
				col.GetComponent<PlayerHealth>().TakeDamage(transform);
				activeDamage = false;
			}
		}
	}
}
