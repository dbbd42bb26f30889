/*
 * Health pickup that, when a Player whose PlayerControl is enabled touches it, adds health to that
 * collider's PlayerHealth, refreshes the bar, plays clip and destroys itself.
 */
using UnityEngine;

public class AddHealth : MonoBehaviour 
{
	public int health = 35;
	public AudioClip clip;
	
	//---------------------------------------------------------
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player" && col.GetComponent<PlayerControl>().enabled == true)
		{
			PlayerHealth playerHealth = col.GetComponent<PlayerHealth>();
			
			playerHealth.health += health;
			// Caps the total to the range 0 to 100: 80 plus the default 35 gives 115, which
			// becomes 100.
			playerHealth.health = Mathf.Clamp(playerHealth.health,0f,100f);		
			playerHealth.UpdateHealthBar();
			
			if(clip != null)
			{
				AudioSource.PlayClipAtPoint(clip, transform.position);
			}
			
			Destroy(gameObject);
		}
	}
}
