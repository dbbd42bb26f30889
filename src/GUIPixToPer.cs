/*
 * Reads a GUITexture's pixel inset size and a GUIText's font size as percentages of the screen and
 * turns them into pixel values once, at start.
 */
using UnityEngine;

public class GUIPixToPer : MonoBehaviour {

    public bool texture;
    public bool text;

	// Use this for initialization
	void Start () {
        if (texture){
            float w = Screen.width/100.0f;
            float width = guiTexture.pixelInset.width*w;
            float h = Screen.height/100.0f;
            float height = guiTexture.pixelInset.height*h;
            // A zero height keeps the texture's aspect ratio: a width of 192 px on a 64x32 texture
            // gives a height of 96.
            if (guiTexture.pixelInset.height == 0)
                height = width/guiTexture.texture.width*guiTexture.texture.height;
            guiTexture.pixelInset = new Rect(0, 0, width, height);
        }
        if (text){
            float h = Screen.height/100.0f;
            // Only whole percents count: a 1080 px screen gives a factor of 10.
            guiText.fontSize *= (int)h;
        }
	}
}
