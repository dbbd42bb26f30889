/*
 * Mine pickup that, on Player contact, gives number mines through the MineGen on the object named
 * mineGen, plays clip and destroys itself. While that MineGen is disabled the contact is ignored
 * and the pickup stays in the scene.
 */
using UnityEngine;

public class AddMine : MonoBehaviour 
{
	public int number;
	public AudioClip clip;
	
	MineGen mineGen;
	
	//---------------------------------------------------------------------
	
	void Awake()
	{
		GameObject gen = GameObject.Find("mineGen");
		if(gen != null)
		{
			mineGen = gen.GetComponent<MineGen>();
		}	
	}
	
	//---------------------------------------------------------------------
	
	void OnTriggerEnter2D(Collider2D col) 
	{		
		if(col.gameObject.tag == "Player")
		{
			if(mineGen.enabled == true)
			{
				mineGen.AddMine(number);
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
