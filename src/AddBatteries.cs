/*
 * Battery pickup that, on Player contact, passes number to the player's Equipment, plays clip at
 * its position and destroys itself. Awake caches that Equipment from the Player-tagged object.
 * While the component is disabled the pickup returns early and stays in place for a later contact.
 */
using UnityEngine;

public class AddBatteries : MonoBehaviour 
{
	public int number;
	public AudioClip clip;
	
	Equipment equipment;
	
	//---------------------------------------------------------------------
	
	void Awake()
	{
		GameObject player = GameObject.FindWithTag("Player");
		if(player != null)
		{
			equipment = player.GetComponent<Equipment>();
		}
	}
	
	//---------------------------------------------------------------------
	
	void OnTriggerEnter2D(Collider2D col) 
	{
		if(col.gameObject.tag == "Player")
		{
			if(equipment.enabled == true)
			{
				equipment.AddBattery(number);
			}
			else
			{
				return;
			}
			
			if(clip != null)
			{
				AudioSource.PlayClipAtPoint(clip, transform.position);
			}
			
			Destroy(gameObject);
		}
	}
}
