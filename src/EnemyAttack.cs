/*
 * Fires an attack animation trigger on this object's Enemy when a line cast from its center to
 * release reaches the Player layer. A cooldown, a random clip and a timed offNav flag are
 * optional. Once the enemy dies, or its HP drops below minHP, the script stops for good, and in
 * the HP case spriteRen shows newSprite.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
	public string anim;
	public float time;
	public Transform release;
	public bool activeAir;
	public bool offNav;
	public float NavTime;
	public float minHP;
	public Sprite newSprite;
	public SpriteRenderer spriteRen;
	public AudioClip[] clips;

	private Enemy enemy;
	private Animator animControler;
	private bool pause = false;
	private bool inactive;
	
	void Start()
	{
		enemy = GetComponent<Enemy>();
		animControler = GetComponent<Animator>();
	}

	void Update()
	{
		// inactive only ever goes from false to true.
		if (inactive)return;

		if (!enemy.Activity())
		{
			inactive = true;
			audio.Stop ();
			return;
		}

		// Example: with minHP 1.5, a hit that takes HP from 2 to 1 ends the attacks.
		if (enemy.HP < minHP)
		{
			inactive = true;
			if (spriteRen != null)
			{
				spriteRen.sprite = newSprite;
			}
			return;
		}

		if (!pause )
		{
			//Proper position of the enemy
			if (activeAir || enemy.grounded)
			{
				//Looking for player
				bool look = Physics2D.Linecast(enemy.center.transform.position, release.position, 1 << LayerMask.NameToLayer("Player"));
				if (look)
				{
					//Inactive time between attacks
					if (time > 0f)
					{
						pause = true;
						Invoke ("PauseFalse", time);
					}
					if (offNav)
					{
						enemy.offNav = true;
						Invoke ("OnNav", NavTime);
					}
					animControler.SetTrigger(anim);
					if (clips.Length > 0)
					{
						int i = Random.Range(0, clips.Length);
						audio.clip = clips[i];
						audio.Play();
					}
				}
			}
		}
	}

	public void PauseFalse()
	{
		pause = false;
	}

	public void OnNav()
	{
		enemy.offNav = false;
	}
}
