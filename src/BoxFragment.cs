/*
 * Per-fragment multipliers that Box applies to the knockback velocity on each axis and to the
 * torque when the fragment breaks loose.
 */
using UnityEngine;

public class BoxFragment : MonoBehaviour 
{
	public float factor_x;
	public float factor_y;
	public float factor_r;
}
