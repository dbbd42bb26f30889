/*
 * Opens the link URL each time a touch begins on this object's GUITexture.
 */
using UnityEngine;

public class BtnWebsite : MonoBehaviour
{
	public string link;
		
	void Update ()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
		    if (guiTexture.HitTest (Input.GetTouch(i).position))
		    {
		       if (Input.GetTouch(i).phase == TouchPhase.Began)
		       {
					Application.OpenURL(link);
				}
    		}
		}
	}
}
