/*
 * Toggles sound when a touch begins here, then hands the new value to GameControl.Settings. The
 * button shows btnOff while the setting is 1 and its starting texture while it is 0.
 */
using UnityEngine;

public class BtnSound : MonoBehaviour
{
	public Texture btnOff;
	private int value;
	private Texture btnOn;
	private GameControl gameControl;
	
	void Start () 
	{
		// The texture set in the scene is kept as the on image so it can be restored later.
		btnOn = guiTexture.texture;

		#region GameControl Find...		
		GameObject objGameControl = GameObject.FindWithTag ("GameControl");
		if (objGameControl != null)
		{
			gameControl = objGameControl.GetComponent<GameControl> ();
			value = gameControl.settingsSound;

			if (value == 1)
				guiTexture.texture = btnOff;
		}
		#endregion
	}
	
	void Update ()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
		    if (guiTexture.HitTest (Input.GetTouch(i).position))
		    {
		       if (Input.GetTouch(i).phase == TouchPhase.Began)
		       {
		    	   if (value == 0)
		    	   {
		    	   	 value = 1;
		    	   	 guiTexture.texture = btnOff;
		    	   }
		    	   else
		    	   {
		    	   	 value = 0;
		    	   	 guiTexture.texture = btnOn;
		    	   }
				   
				   if (gameControl != null)
					   gameControl.Settings ("sound", value);
			   }
			}
		}
	}
}
