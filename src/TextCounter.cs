using UnityEngine;

/// <summary>
/// Counter on a GUIText: ammunition, grenades, mines, batteries and transmitters.
/// </summary>
public class TextCounter : MonoBehaviour
{
	public void Number(int number)
	{
		guiText.text = number.ToString();
	}
	
	public void Position(Vector3 position)
	{
		transform.position = position;
	}
	
	public void opacity(float alpha)
	{
		Color temp = guiText.color;
		temp.a = alpha;
		guiText.color = temp;
	}
}
