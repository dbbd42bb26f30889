/*
 * Fills an upgrade panel from GameControl: the next level number, the price, the icon whose item
 * matches upItem, and one level icon for each level up to the next. Without a GameControl the
 * panel keeps its defaults.
 */
using UnityEngine;

public class UpgradeInfo : MonoBehaviour 
{
	public GUIText levelText;
	public GUIText priceText;
	public GUITexture itemIco;
	
	[System.Serializable]
	public struct ItemIco
	{
		public string item;
		public Texture ico;
	}
	public ItemIco[] icoTab;
	
	public Texture levelIcon;
	
	public GUITexture[] levelIcons;
	
	private GameControl gameControl;

	//---------------------------------------------------------------
	
	void Start () 
	{	
		GameObject game = GameObject.FindWithTag ("GameControl");	
		if(game != null)
		{
			gameControl = game.GetComponent<GameControl>();

			// The number is appended to the label's existing text; an upLevel of 2 shows 3.
			levelText.text += (gameControl.upLevel + 1).ToString();
			priceText.text += gameControl.upPrice.ToString();
			
			for(int x=0; x < icoTab.Length; x++)
			{
				if(icoTab[x].item == gameControl.upItem)
				{
					itemIco.texture = icoTab[x].ico;
					break;
				}
			}
			
			// The inclusive bound paints upLevel plus one icons, which matches the level number
			// shown.
			for(int x=0; x <= gameControl.upLevel; x++)
			{
				levelIcons[x].texture = levelIcon;
			}
		}
	}
}
