/*
 * A trigger zone that may make a living enemy entering it turn and/or jump. The chance is perFree
 * percent, raised to perTracking when the player's groundCheckA point lies inside any
 * coordinatesTab rectangle. facingLeft/facingRight choose which walking direction the zone reacts
 * to. Enemies flagged offNav are skipped unless perFree is 100.
 */
using UnityEngine;

public class EnemyNavigation : MonoBehaviour
{
	[System.Serializable]
	public struct coordinates
	{
		/// <summary>
		/// Only one axis of each is used: top.y, bottom.y, left.x and right.x.
		/// </summary>
		public Transform top;
		public Transform bottom;
		public Transform left;
		public Transform right;

		public coordinates(Transform corTop, Transform corBottom, Transform corLeft, Transform corRight)
		{
			top = corTop;
			bottom = corBottom;
			left = corLeft;
			right = corRight;
		}
	}

	public bool jump;
	public bool flip;
	public bool facingRight;
	public bool facingLeft;
	public bool actAir;
	public int perFree = 10;
	public int perTracking = 90;
	public coordinates[] coordinatesTab;
	public float jumpFactor = 1f;
	
	private Transform playerPos;
	
	void Awake ()
	{
		playerPos = GameObject.FindGameObjectWithTag ("Player").transform.Find("groundCheckA");
		// Any bound left unset falls back to the zone's own position. An unset top, for example,
		// puts the rectangle's upper edge at the zone's y.
		for (int i = 0; i < coordinatesTab.Length; i ++)
		{
			if (coordinatesTab[i].top == null)
			{
				coordinatesTab[i].top = transform;
			}
			if (coordinatesTab[i].bottom == null)
			{
				coordinatesTab[i].bottom = transform;
			}
			if (coordinatesTab[i].left == null)
			{
				coordinatesTab[i].left = transform;
			}
			if (coordinatesTab[i].right == null)
			{
				coordinatesTab[i].right = transform;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "Enemy")
		{
			Enemy enemy = col.gameObject.GetComponent<Enemy>();

			// The zone skips the enemy when neither flag is set, when only facingLeft is set and
			// the enemy faces right (positive x scale), or when only facingRight is set and it
			// faces left. With both flags set it reacts to either direction.
			if (!facingLeft && !facingRight || (facingLeft && !facingRight && col.transform.localScale.x > 0f ||
				facingRight && !facingLeft && col.transform.localScale.x < 0f))
			{
				return;
			}

			//If active
			if (enemy.Activity())
			{
				//Inactive in the air
				if (enemy.grounded || actAir)
				{
					//Inactive without watching of player
					if (!enemy.offNav || perFree == 100)
					{
						// The roll is made before the percent is chosen. Example: perFree 10,
						// perTracking 90, player inside a rectangle and n 42 means 42 < 90, so the
						// enemy reacts.
						int n = Random.Range(0, 100);
						int percent = perFree;

						//Looking for player
						if (perTracking > 0 && playerPos != null)
						{
							// The first rectangle that holds the player decides, and its edges
							// count as inside.
							for (int i = 0; i < coordinatesTab.Length; i ++)
							{
								if (playerPos.position.y <= coordinatesTab[i].top.position.y)
								{
									if (playerPos.position.y >= coordinatesTab[i].bottom.position.y)
									{
										if (playerPos.position.x >= coordinatesTab[i].left.position.x)
										{
											if (playerPos.position.x <= coordinatesTab[i].right.position.x)
											{
												percent = perTracking;
												break;
											}
										}
									}
								}
							}
						}

						// Range(0,100) gives 0..99, so a percent of p passes p rolls out of 100.
						if (n < percent)
						{
							//Flip
							if (flip)
							{
								col.gameObject.GetComponent<Enemy>().Flip();
							}
							
							//Jump
							if (jump)
							{
								col.gameObject.GetComponent<Enemy>().Jump(jumpFactor);
							}
						}
					}
				}
			}
		}
	}
}
