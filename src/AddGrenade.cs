/*
 * Grenade pickup that, on Player contact, gives number grenades through the GrenadeGen on the
 * object named grenadeGen, plays clip and destroys itself. While that GrenadeGen is disabled the
 * contact is ignored and the pickup stays for a later one.
 */
using UnityEngine;

public class AddGrenade : MonoBehaviour 
{
	public int number;
	public AudioClip clip;
	
	GrenadeGen grenadeGen;
	
	//---------------------------------------------------------------------
	
	void Awake()
	{
		GameObject gen = GameObject.Find("grenadeGen");
		if(gen != null)
		{
			grenadeGen = gen.GetComponent<GrenadeGen>();
		}	
	}
	
	//---------------------------------------------------------------------

	void OnTriggerEnter2D(Collider2D col) 
	{		
		if(col.gameObject.tag == "Player")
		{
			if(grenadeGen.enabled == true)
			{
				grenadeGen.AddGrenade(number);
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
