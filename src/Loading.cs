/*
 * Shows an interstitial through BannersControl at start, if one is found, then loads the scene
 * stored in GameControl.loadScene, such as the one BtnLoad parks there.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	private GameControl gameControl;
	private BannersControl banners;
	
	void Start () 
	{
		#region BannersControl Find...
		GameObject objBannersControl = GameObject.FindWithTag ("BannersControl");
		
		if (objBannersControl != null)
			banners = objBannersControl.GetComponent<BannersControl> ();
		#endregion
		
		if (banners != null)
			banners.ShowInterstitial();
	
		#region GameControl Find...
		GameObject objGameControl = GameObject.FindWithTag ("GameControl");

		if (objGameControl != null)
		{
			gameControl = objGameControl.GetComponent<GameControl> ();
			// Nothing is loaded when no GameControl object is found.
			Application.LoadLevel (gameControl.loadScene);			
		}
		#endregion
	}	
}
