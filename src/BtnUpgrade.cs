/*
 * Sets up an upgrade slot for one item and level. At start it hands item, target level, price and
 * scene to the child BtnUpgradeAct, appends price and level to its labels and fills the level
 * icons. It then shows the slot active, greyed out or not at all, based on the stored item level
 * and the current gold.
 */
using UnityEngine;

public class BtnUpgrade : MonoBehaviour
{
	public int level;
	public int price;
	public string item;	
	public string load;

	public GUITexture btnTexture;
	public Texture btnActive;
	public Texture btnInactive;

	public GUIText priceText;
	public GUIText priceTextShadow;
	public GUIText upgradeText;
	public GUIText upgradeTextShadow;
	public GUIText levelText;
	public GUIText levelTextShadow;
	public GUIText priceTextOff;
	public GUIText upgradeTextOff;
	public GUIText levelTextOff;

	public Texture levelIcon;
	public GUITexture[] levelIcons;

	public AudioClip activeClip;
	public AudioClip inactiveClip;
	
	public GameObject parent;
	
	private BtnUpgradeAct btnAct;
	private GameControl gameControl;
	
	void Start ()
	{
		#region GameControl Find...
		GameObject objGameControl = GameObject.FindWithTag ("GameControl");

		if (objGameControl != null)
			gameControl = objGameControl.GetComponent<GameControl> ();
		#endregion
		
		btnAct = GetComponentInChildren<BtnUpgradeAct> ();
		btnAct.load = load;
		btnAct.item = item;
		// The child receives level-1 as the level to store when bought; a configured level of 3
		// gives 2.
		btnAct.level = level-1;
		btnAct.price = price;
		
		priceText.text += price.ToString();
		priceTextOff.text += price.ToString();
		
		levelText.text += level.ToString ();
		levelTextOff.text += level.ToString ();
		
		// levelIcons must hold at least level entries.
		for (int i=0; i<level; i++)
			levelIcons[i].texture = levelIcon;
		
		level--;
		Analysis ();
	}
	
	private void Analysis()
	{
		if (gameControl != null)
		{
			int lvl = GetLevel();

			// Here level is the configured level minus one, so the slot shows only when the stored
			// level is two below the configured one. For configured 3, level is 2: stored 1 shows
			// it, stored 0 hides it as too far ahead, and stored 2 or more hides it as reached. A
			// configured 0 is always hidden.
			if (level == -1 || level-1 > lvl || level <= lvl)
				parent.SetActive(false);
			else if (gameControl.allGold >= price )
			{				
				btnTexture.texture = btnActive;
				btnAct.btnOff = false;
				
				priceText.enabled = true;
				priceTextShadow.enabled = true;
				upgradeText.enabled = true;
				upgradeTextShadow.enabled = true;
				levelText.enabled = true;
				levelTextShadow.enabled = true;
				priceTextOff.enabled = false;
				upgradeTextOff.enabled = false;
				levelTextOff.enabled = false;
			} 
			else
			{				
				btnTexture.texture = btnInactive;
				btnAct.btnOff = true;
				
				priceText.enabled = false;
				priceTextShadow.enabled = false;
				upgradeText.enabled = false;
				upgradeTextShadow.enabled = false;
				levelText.enabled = false;
				levelTextShadow.enabled = false;
				priceTextOff.enabled = true;
				upgradeTextOff.enabled = true;
				levelTextOff.enabled = true;
			}
		}
	}
	
	private int GetLevel()
	{
		if (item == "Gun-1")
			return gameControl.gunLevel_1;
		else if (item == "Gun-2")
			return gameControl.gunLevel_2;
		else if (item == "Gun-3")
			return gameControl.gunLevel_3;
		else if (item == "Bag")
			return gameControl.bagLevel;
		else
			return -1;
	}
}
