/*
 * Gun pickup that, while the Player stays inside its trigger, asks the GunManager to activate
 * gunID and, once that returns true, plays clip and removes itself or its whole root. The stay
 * callback repeats the request on each physics step until it succeeds. After that, bonusActive
 * stops further attempts before the destruction takes effect.
 */
using UnityEngine;

public class ChangeGun : MonoBehaviour 
{
	public int gunID;
	public bool removeRoot;
	public bool remove = true;
	public AudioClip clip;
	
	GunManager gunManager;
	
	bool bonusActive = true;
	
	//---------------------------------------------------------------------
	
	void Start () 
	{
		gunManager = GameObject.FindGameObjectWithTag("GunManager").GetComponent<GunManager>();	
	}
	
	//---------------------------------------------------------------
	void OnTriggerStay2D(Collider2D col)
	{
		if(bonusActive && col.tag == "Player" && gunManager.Activation(gunID))
		{
			bonusActive = false;
			
			if(clip != null)
			{
				AudioSource.PlayClipAtPoint(clip, transform.position);
			}
						
			// removeRoot takes precedence over remove. With both false the pickup stays, kept
			// inert only by bonusActive.
			if(removeRoot)
			{
				Destroy(gameObject.transform.root.gameObject);
			}
			else if(remove)
			{
				Destroy(gameObject);
			}
		}
	}
}
