/*
 * Breaks parts off an enemy as its HP falls. HP[i] is the threshold for items[i], and Enemy.Hurt
 * calls Analyze after every hit. Each part whose threshold is above the current HP is either
 * detached and thrown with physics toward the last hit, or destroyed.
 */
using UnityEngine;

public class EnemyDecay : MonoBehaviour
{
	public float[] HP;
	public bool physics;
	public float speed_x;
	public float speed_y;
	public float rotation;
	public GameObject[] items;
	public AudioClip[] clips;

	Enemy enemy;
	
	void Start()
	{
		enemy = GetComponent<Enemy>();
	}

	public void Analyze()
	{
		float hp = enemy.HP;

		for (int i = 0; i < HP.Length; i++)
		{
			// The test is strict, and several parts can fall in one hit. Example: thresholds 1.5
			// and 0.5 with HP going from 2 to 0 drop both.
			if (HP[i] > hp)
			{
				//Using physics
				if (physics)
				{
					Vector3 scale = transform.localScale;
					// The scale is worked out before unparenting, using the enemy's scale times
					// the item's and its parent's. The detached part keeps its size, and a
					// mirrored enemy gives a mirrored part.
					scale.x *= (items[i].transform.localScale.x * items[i].transform.parent.localScale.x);
					scale.y *= (items[i].transform.localScale.y * items[i].transform.parent.localScale.y);

					items[i].transform.parent = null;
					items[i].transform.localScale = scale;

					items[i].layer = 24;
					Rigidbody2D rigid = items[i].AddComponent<Rigidbody2D>();
					// Example: speed_x 3 with lastBulletDir -1 flies left at -3, and the torque
					// sign flips too.
					rigid.velocity = new Vector2(speed_x * enemy.lastBulletDir, speed_y);
					rigid.AddTorque (-rotation * enemy.lastBulletDir);

					BoxCollider2D collider = items[i].AddComponent<BoxCollider2D>();
					collider.isTrigger = true;

					SpriteRenderer[] ren = items[i].GetComponentsInChildren<SpriteRenderer>();
					foreach (SpriteRenderer re in ren)
					{
						re.sortingLayerName = "Zero";
						re.sortingOrder = -1;
					}
				}
				else
				{
					//Simple destroy function
					Destroy(items[i]);
				}

				// A threshold of -100 stops this part from passing the test again while HP stays
				// above -100.
				HP[i] = -100f;
				// A single clip is shared by all parts. With more than one, clips[i] pairs with
				// the part, so clips needs as many entries as HP.
				if (clips.Length == 1)
				{
					AudioSource.PlayClipAtPoint(clips[0], transform.position);
				}
				else if (clips.Length > 1)
				{
					AudioSource.PlayClipAtPoint(clips[i], transform.position);
				} 
			}
		}
	}
}
