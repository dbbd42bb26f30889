/*
 * Trigger that deletes whatever enters it and spawns effect at the victim's position. For the
 * Player it also stops the camera's FollowPlayer, hides the HealthBar, destroys the player and
 * calls EndRound on the WaveControl found by tag in Start. Enemies get a full-size effect and
 * other objects one scaled to 70 percent.
 */
using UnityEngine;

public class Cleaner : MonoBehaviour 
{
	WaveControl waveControl;

	public GameObject effect;

	//---------------------------------------------------------
	// Use this for initialization
	void Start () 
	{
		waveControl = GameObject.FindWithTag("WaveControl").GetComponent<WaveControl>();
	}
	
	//---------------------------------------------------------
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<FollowPlayer>().enabled = false;
			
			if(GameObject.FindGameObjectWithTag("HealthBar").activeSelf)
			{
				GameObject.FindGameObjectWithTag("HealthBar").SetActive(false);
			}
			
			if(effect != null)
			{
				Instantiate(effect, col.transform.position, transform.rotation);
			}
			
			Destroy(col.gameObject);
			
			waveControl.EndRound();
		}
		else if(col.gameObject.tag == "Enemy")
		{
			if(effect != null)
			{
				Instantiate(effect, col.transform.position, transform.rotation);
			}
			Destroy(col.gameObject);
		}
		else
		{
			if(effect != null)
			{
				GameObject go = Instantiate(effect, col.transform.position, transform.rotation) as GameObject;
				// Scales the effect to 70 percent on X and Y and sets its Z scale to 0.
				go.transform.localScale = new Vector3(go.transform.localScale.x * 0.7f, go.transform.localScale.y * 0.7f, 0);
			}
			Destroy(col.gameObject);
		}
	}
}
