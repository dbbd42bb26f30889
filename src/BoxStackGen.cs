/*
 * Calls Spawn on number randomly chosen child Spawners, each at most once, after capping number at
 * the count of children.
 */
using UnityEngine;

public class BoxStackGen : MonoBehaviour 
{
	
	public int number;
	
	Spawner[] spawnerTab;
	
	//---------------------------------------------------------

	void Start () 
	{
		spawnerTab = GetComponentsInChildren<Spawner>();
		
		if(number > spawnerTab.Length)
		{
			number = spawnerTab.Length;
		}
		
		for(int x=0; x < number; x++)
		{
			int index = Random.Range(0, spawnerTab.Length);
			if(spawnerTab[index] != null)
			{
				spawnerTab[index].Spawn();
				spawnerTab[index] = null;
			}
			else
			{
				// A repeated pick adds one pass to the loop so the draw is retried; number ends up
				// above its capped value by the count of misses.
				number++;
			}
			
		}
	}
}
