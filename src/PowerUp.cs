using UnityEngine;

/// <summary>
/// Factors of the running power-up, read by PlayerControl, Gun and PlayerHealth; each is 1 while
/// none runs.
/// </summary>
public class PowerUp : MonoBehaviour
{
	public GUITexture powerUpInfo;
	
	[HideInInspector] public float speedFactor = 1f;
	[HideInInspector] public float healthFactor = 1f;
	[HideInInspector] public float bulletFactor = 1f;
	[HideInInspector] public float breakFireFactor = 1f;
	
	//---------------------------------------------------------------
	
	void Start()
	{
		if(powerUpInfo != null)
		{
			powerUpInfo.enabled = false;
		}
	}
	
	//---------------------------------------------------------------
	
	public void PowerAdd(float speedFactor, float healthFactor, float bulletFactor, float breakFireFactor, float time, Texture info)
	{
		this.speedFactor = speedFactor;
		this.healthFactor = healthFactor;
		this.bulletFactor = bulletFactor;
		this.breakFireFactor = breakFireFactor;
		
		if(powerUpInfo != null)
		{
			powerUpInfo.texture = info;
			powerUpInfo.enabled = true;
		}
		
		// A new power-up replaces a running one and starts its time anew.
		CancelInvoke("PowerEnd");
		Invoke("PowerEnd", time);
	}
	
	//---------------------------------------------------------------
	
	void PowerEnd()
	{
		speedFactor = 1f;
		healthFactor = 1f;
		bulletFactor = 1f;
		breakFireFactor = 1f;
		
		if(powerUpInfo != null)
		{
			powerUpInfo.enabled = false;
		}
	}
}
