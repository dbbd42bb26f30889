/*
 * Gold pickup that credits number through the WaveControl on the object named waveControl, then
 * plays clip and destroys itself. The gate is the touching collider's own PlayerControl: while it
 * is disabled, nothing is credited and the pickup stays.
 */
using UnityEngine;

public class AddGold : MonoBehaviour 
{
	public int number;
	public AudioClip clip;

	WaveControl waveControl;

	//---------------------------------------------------------------
	
	void Awake()
	{
		waveControl = GameObject.Find("waveControl").GetComponent<WaveControl>();	
	}
	
	//---------------------------------------------------------------

	void OnTriggerEnter2D(Collider2D col) 
	{		
		if(col.gameObject.tag == "Player")
		{
			if(col.GetComponent<PlayerControl>().enabled == true)
			{
				waveControl.GoldAdd(number);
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
