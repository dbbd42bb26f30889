/*
 * Transmitter pickup that, on Player contact, gives number transmitters through the TransmitterGen
 * on the object named transmitterGen, plays clip and destroys itself. While that TransmitterGen is
 * disabled the contact is ignored and the pickup stays for a later one.
 */
using UnityEngine;

public class AddTransmitter : MonoBehaviour 
{
	public int number;
	public AudioClip clip;
	
	TransmitterGen transmitterGen;
	
	//---------------------------------------------------------------------
	
	void Awake()
	{
		GameObject gen = GameObject.Find("transmitterGen");
		if(gen != null)
		{
			transmitterGen = gen.GetComponent<TransmitterGen>();
		}	
	}
	
	//---------------------------------------------------------------------
	
	void OnTriggerEnter2D(Collider2D col) 
	{		
		if(col.gameObject.tag == "Player")
		{
			if(transmitterGen.enabled == true)
			{
				transmitterGen.AddTransmitter(number);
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
