/*
 * Toggles pause each time a touch begins on this object. Pausing freezes time, mutes audio, shows
 * the InPause overlay and this texture, moves the regular GUI away and shows the banner. Resuming
 * reverses each of these steps.
 */
using UnityEngine;

public class BtnPause : MonoBehaviour 
{
	public GameObject InPause;
	public GameObject GUI;
	private bool pause;
	private GameControl gameControl;
	private BannersControl bannersControl;

	void Start () 
	{
		#region GameControl BannersControl Find...
		GameObject objGameControl = GameObject.FindWithTag ("GameControl");
		if (objGameControl != null)
			gameControl = objGameControl.GetComponent<GameControl> ();
		
		GameObject objBannersControl = GameObject.FindWithTag ("BannersControl");
		if (objBannersControl != null)
			bannersControl = objBannersControl.GetComponent<BannersControl> ();
		#endregion
		
		// The scene starts unpaused with the overlay, this texture and the banner hidden, and an
		// interstitial is requested from BannersControl.
		InPause.SetActive (false);
		guiTexture.enabled = false;
		bannersControl.bannerView.Hide ();
		bannersControl.RequestInterstitial ();	
	}
	
	void Update ()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
		    if (guiTexture.HitTest (Input.GetTouch(i).position))
		    {
		       if (Input.GetTouch(i).phase == TouchPhase.Began)
		       {
				   if (pause)
				   {
						pause = false;
						Time.timeScale = 1;
						guiTexture.enabled = false;
						InPause.SetActive (false);
						// The GUI object was pushed to x = 1000 on pause; this puts it back at the
						// origin.
						GUI.transform.position = new Vector3(0, 0, 0);
		    	   
						if (gameControl != null)
						{
							gameControl.pause = false;

							// Audio resumes only when the sound setting is 0; with 1 the listener
							// stays paused, since 1 is the mute setting.
							if (gameControl.settingsSound == 0)
								AudioListener.pause = false;
						}
						
						bannersControl.bannerView.Hide ();
				   }
				   else
				   {
						pause = true;
						Time.timeScale = 0;
						guiTexture.enabled = true;
						InPause.SetActive (true);
						GUI.transform.position = new Vector3(1000, 0, 0);
						AudioListener.pause = true;
				   
						if (gameControl != null)
							gameControl.pause = true;
							
						bannersControl.bannerView.Show ();
				   }
				}
			}
		}
	}
}
