/*
 * Loads a scene when a touch begins on this object's GUITexture. It first swaps in the btnAct
 * texture and plays its sound, then loads at once or after delayLoad seconds.
 */
using UnityEngine;

public class BtnLoad : MonoBehaviour
{
	public string load;
	public Texture btnAct;
	public string loading = string.Empty;
	public float delayLoad;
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
		for (int i = 0; i < Input.touchCount; i++)
		{
		    if (guiTexture.HitTest (Input.GetTouch(i).position))
		    {
		       if (Input.GetTouch(i).phase == TouchPhase.Began)
		       {
					if (btnAct != null)
						(GetComponent<GUITexture> ()).texture = btnAct;
					
					if (audio != null)
						audio.Play();
					
					if (delayLoad > 0)
						Invoke("Loading", delayLoad);
					else
						Loading();
			   }		       
    		}
		}
	}
	
	private void Loading()
	{
		// When an intermediate scene is named in loading, the real target is parked in
		// GameControl.loadScene, where the Loading component reads it, and the intermediate scene
		// opens first. Otherwise load is opened directly.
		if (loading != string.Empty && gameControl != null)
		{
			gameControl.loadScene = load;
			Application.LoadLevel(loading);
		}
		else
			Application.LoadLevel (load);
	}
}
