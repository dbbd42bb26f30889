/*
 * Spawns a random cloud prefab at the generator every time seconds after an initial delay, parents
 * it to the generator and sets its Animator speed.
 */
using UnityEngine;

public class CloudGenerator : MonoBehaviour 
{
	
	public GameObject[] clouds;
	
	[HideInInspector]
	public bool pause;
	
	public float time = 20f;
	public float delay = 3f;
	public float speed = 1f;

	//---------------------------------------------------------------------------

	void Start () 
	{
		InvokeRepeating("Generate", delay, time);
	}

	//---------------------------------------------------------------------------

	void Generate()
	{
		// The repeating timer keeps running while paused and only the spawns are skipped, so
		// spawning resumes on the first tick after pause clears.
		if(pause)
		{
			return;
		}
		
		int index = Random.Range(0, clouds.Length);
		GameObject go = Instantiate(clouds[index], transform.position, transform.rotation) as GameObject;
		
		go.transform.parent = transform;
		
		go.GetComponent<Animator>().speed = speed;
	}
}
