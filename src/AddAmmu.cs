/*
 * Ammo pickup that, when the Player-tagged collider touches it, gives each listed gun its own
 * amount and then stops working. ID and numberAmmu are parallel arrays: the gun found by the name
 * "gunFire_" plus ID[i] gets numberAmmu[i]. Awake looks up the guns once and stores null for any
 * name that is not found in the scene.
 */
using UnityEngine;

public class AddAmmu : MonoBehaviour 
{
	public int[] ID;
	public int[] numberAmmu;
	public AudioClip clip;
	public bool remove = true;
	
	Gun[] guns;
	
	bool bonusActive = true;
	
	//---------------------------------------------------------------
	
	void Awake()
	{
		// Sized to ID; numberAmmu is read at the same indexes, so it needs at least as many
		// entries.
		guns = new Gun[ID.Length];
		
		for(int x=0; x < ID.Length; x++)
		{
			GameObject gun = GameObject.Find("gunFire_" + ID[x]);
			if(gun != null)
			{
				guns[x] = gun.GetComponent<Gun>();
			}
			else
			{
				guns[x] = null;
			}
		}
	}
	
	//---------------------------------------------------------------
	
	void OnTriggerEnter2D(Collider2D col) 
	{
		if(bonusActive)
		{
			if(col.gameObject.tag == "Player")
			{	
				// Any missing or disabled gun stops the pickup before a gun gets ammo; it stays active
				// for a later contact.
				for(int i=0; i < guns.Length; i++)
				{
					if(guns[i] == null || guns[i].enabled == false)
					{
						return;
					}
				}
				
				for(int i=0; i < guns.Length; i++)
				{
					guns[i].AddAmount(numberAmmu[i]);
				}
				
				// Stops further awards while the object stays in the scene, which it does for good
				// when remove is false.
				bonusActive = false;
				
				if(clip != null)
				{
					AudioSource.PlayClipAtPoint(clip, transform.position);
				}
				
				if(remove)
				{
					Destroy(gameObject);
				}
			}
		}
	}
}
