/*
 * Each frame this object is put at the player's position plus a fixed offset. The player is found
 * by tag once, in Awake.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
	public Vector3 offset;
	
	private Transform player;
	
	void Awake ()
	{
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	void Update ()
	{
		transform.position = player.position + offset;
	}
}
