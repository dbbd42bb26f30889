/*
 * Shows or hides the button by switching its GUITexture between the texture saved at Start and
 * null. Start has to run before Show, or Show puts back null.
 */
using UnityEngine;

public class GUIBullet : MonoBehaviour
{
	Texture bullet;
	
	void Start ()
	{
		bullet = GetComponent<GUITexture>().texture;
	}

	//Show button
	public void Show()
	{
		GetComponent<GUITexture>().texture = bullet;
	}

	//Hide button if necessary
	public void Hide()
	{
		GetComponent<GUITexture>().texture = null;
	}
}
