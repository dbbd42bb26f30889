/*
 * Acts as the tap target of an upgrade slot. Unless BtnUpgrade set btnOff, a touch that begins
 * here stores item, level and price as GameControl's pending upgrade and loads the scene named
 * load, where BtnBuy can apply it through Upgrade.
 */
using UnityEngine;

public class BtnUpgradeAct : MonoBehaviour
{
	[HideInInspector] public string load;
	[HideInInspector] public int level;
	[HideInInspector] public int price;
	[HideInInspector] public string item;
	[HideInInspector] public bool btnOff;
	private GameControl gameControl;

	void Start ()
	{
		#region GameControl Find...
		GameObject objGameControl = GameObject.FindWithTag ("GameControl");
		
		if (objGameControl != null)
			gameControl = objGameControl.GetComponent<GameControl> ();			
		#endregion
	}
	
	void Update ()
	{
		if (btnOff)
			return;			
		else
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (guiTexture.HitTest (Input.GetTouch (i).position))
				{
					if (Input.GetTouch (i).phase == TouchPhase.Began)
					{
						// Nothing is bought here; the values only wait in GameControl.
						if (gameControl != null)
						{
							gameControl.upItem = item;
							gameControl.upLevel = level;
							gameControl.upPrice = price;
						}							
						
						Application.LoadLevel (load);
					}
				}
			}
		}
	}
}
