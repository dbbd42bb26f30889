/*
 * A blast area. On trigger contact it hurts the player once, calls Enemy.Hurt with burnt set on
 * each living enemy, and pushes Box objects. Enemies that survive go into enemyHit, so this
 * explosion never hits them again. Killed ones are kept out by the Activity check instead.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
	public float enemyDamage;
	public float force_x;
	public float force_y;
	public float forceD_x;
	public float forceD_y;
	public float inertiaTime = 0.03f;

	private bool playerActive = true;
	private GameObject[] enemyHit;
	private int enemyHitIndex = -1;

	void Start()
	{
		// Room for 20 surviving enemies per explosion; it doubles when full.
		enemyHit = new GameObject[20];
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		//Player detection
		if (playerActive && col.gameObject.tag == "Player")
		{
			if (GetComponent<TakeDamage>())
			{
				col.GetComponent<PlayerHealth>().TakeDamage(transform);
				playerActive = false;
			}
		}
		
		//Enemy detection
		if (col.gameObject.tag == "Enemy")
		{
			//Enemy already hit
			for (int i = 0; i <= enemyHitIndex; i++)
			{
				// This is a linear search by instance ID through the recorded survivors.
				if (col.gameObject.GetInstanceID() == enemyHit[i].GetInstanceID())
				{
					return;
				}
			}

			Enemy enemy = col.gameObject.GetComponent<Enemy>();
			if (enemy.Activity())
			{
				enemy.Hurt(enemyDamage, force_x, force_y, inertiaTime, forceD_x, forceD_y, transform, true);
			}

			// Activity is checked again after Hurt, so only survivors are recorded.
			if (enemy.Activity())
			{
				enemyHitIndex ++;
				// The index grows before the check, so the 21st survivor makes it 20, equal to
				// Length, and the array grows to 40.
				if (enemyHitIndex == enemyHit.Length)
				{
					System.Array.Resize(ref enemyHit, enemyHit.Length * 2);
				}
				enemyHit[enemyHitIndex] = col.gameObject;
			}
		}
		
		if (col.gameObject.tag == "Box")
		{
			// Boxes get the surviving-enemy forces, never the D forces.
			col.GetComponent<Box>().Impact(force_x, force_y, transform);
		}
	}
}
