using UnityEngine;

/// <summary>
/// Marks an enemy bullet or explosion that hurts the player, and holds how much.
/// </summary>
public class TakeDamage : MonoBehaviour
{
	public float damage = 10f;
}
