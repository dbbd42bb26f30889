/*
 * Power-up pickup that, on Player contact, passes its four factors, its duration and its info
 * texture to the player's PowerUp, may heal the player, plays clip and destroys itself. Awake
 * caches both components from the Player-tagged object. A disabled PowerUp stops the whole pickup
 * and leaves it in place.
 */
using UnityEngine;

public class AddPowerUp : MonoBehaviour 
{
	public float speedFactor = 1f;
	public float bulletFactor = 1f;
	public float breakFireFactor = 1f;
	public float healthFactor = 1f;
	public float health;
	public float time;
	public AudioClip clip;
	public Texture powerUpInfo;
	
	PowerUp powerUp;
	PlayerHealth playerHealth;
	
	//---------------------------------------------------------------
	
	void Awake()
	{	
		GameObject player = GameObject.FindWithTag("Player");
		if(player != null)
		{
			powerUp = player.GetComponent<PowerUp>();
			playerHealth = player.GetComponent<PlayerHealth>();
		}		
	}
	
	//---------------------------------------------------------------
	
	void OnTriggerEnter2D(Collider2D col) 
	{		
		if(col.gameObject.tag == "Player")
		{
			if(powerUp.enabled == true)
			{
				powerUp.PowerAdd(speedFactor, healthFactor, bulletFactor, breakFireFactor, time, powerUpInfo);
			}
			else
			{
				return;
			}
			
			// Healing is separate: it runs only for a positive health value and an enabled
			// PlayerHealth, and is clamped to 0 to 100. A disabled PlayerHealth still lets the
			// power-up be taken.
			if(health > 0f && playerHealth.enabled == true)
			{
				playerHealth.health += health;
				playerHealth.health = Mathf.Clamp(playerHealth.health,0f,100f);		
				playerHealth.UpdateHealthBar();
			}
			
			if(clip != null)
			{
				AudioSource.PlayClipAtPoint(clip, transform.position);
			}
							
			Destroy(gameObject);
		}
	}
}
