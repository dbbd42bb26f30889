using UnityEngine;

/// <summary>
/// The player's health, 100 when full, shown by the x scale of the object tagged HealthBar. At 0
/// the player's scripts are disabled and the round ends.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
	public float health = 100f;
	
	private Transform healthBar;
	private float healthBarWidth;
	private PowerUp powerUp;
	private WaveControl waveControl;
	
	//---------------------------------------------------------------
	
	void Awake()
	{
		#region HealthBar WaveControl Find...
		healthBar = GameObject.FindWithTag("HealthBar").transform;
		healthBarWidth = healthBar.localScale.x;
		
		GameObject objWaveControl = GameObject.FindWithTag("WaveControl");
		if(objWaveControl != null)
		{
			waveControl = objWaveControl.GetComponent<WaveControl>();
		}
		#endregion
		
		powerUp = GetComponent<PowerUp>();
	}
	
	//---------------------------------------------------------------
	
	/// <summary>
	/// Lowers health by the TakeDamage amount of from, times the power-up's healthFactor.
	/// </summary>
	public void TakeDamage(Transform from)
	{
		// Disabled once dead, so the player dies only once.
		if(!enabled)
		{
			return;
		}
		
		health -= from.GetComponent<TakeDamage>().damage * powerUp.healthFactor;
		if(health < 0f)
		{
			health = 0f;
		}
		UpdateHealthBar();
		
		if(health == 0f)
		{
			Death();
		}
	}
	
	//---------------------------------------------------------------
	
	public void UpdateHealthBar()
	{
		Vector3 scale = healthBar.localScale;
		scale.x = healthBarWidth * health / 100f;
		healthBar.localScale = scale;
	}
	
	//---------------------------------------------------------------
	
	void Death()
	{
		// PlayerControl, the guns, the generators, Equipment, PowerUp and this script all stop.
		foreach(MonoBehaviour script in GetComponentsInChildren<MonoBehaviour>())
		{
			script.enabled = false;
		}
		
		if(waveControl != null)
		{
			waveControl.EndRound();
		}
	}
}
