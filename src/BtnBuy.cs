/*
 * Applies a pending upgrade when a touch begins on this object's GUITexture by calling
 * GameControl.Upgrade. Only when that succeeds does it play its sound, refresh the gold display
 * and load the scene named load, either at once or after delayLoad seconds.
 */
using UnityEngine;

public class BtnBuy : MonoBehaviour
{
	public string load;
	public float delayLoad;
	public PrintData allGold;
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
				   // Upgrade returns false when gold is short or the pending item or level is not
				   // valid, and then nothing else happens.
				   if (gameControl != null && gameControl.Upgrade())
				   {
					    if (audio != null)
					        audio.Play();
					    
					    if (allGold != null)
					    	allGold.loadData();
					
						if (delayLoad > 0)
							Invoke("Loading", delayLoad);
						else				   
				        	Application.LoadLevel(load);
				   }
		       }
		       
    		}
		}
	}
	
	private void Loading()
	{
		Application.LoadLevel(load);
	}
}
