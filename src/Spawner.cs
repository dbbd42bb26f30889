/*
 * Copies the prefab at this object's position and rotation on each Spawn call.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
	public GameObject prefab;
	
	//---------------------------------------------------------
	
	public void Spawn()
	{
		Instantiate(prefab, transform.position, transform.rotation);
	}
}
