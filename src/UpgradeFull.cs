/*
 * Shows an upgrade item's level icons and hides its parent object when the player's stored level
 * for item is too low. Start paints the first level icons with levelIcon, then Analysis reads the
 * matching level from GameControl through GetLevel.
 */
using UnityEngine;

public class UpgradeFull : MonoBehaviour 
{
	public int level;
	public string item;
	public Texture levelIcon;
	
	public GUITexture[] levelIcons;
	
	public GameObject parent;

	private GameControl gameControl;
	
	//---------------------------------------------------------------
	
	void Start () 
	{	
		GameObject game = GameObject.FindWithTag ("GameControl");	
		if(game != null)
		{
			gameControl = game.GetComponent<GameControl>();
		}	
		
		for(int x=0; x < level; x++)
		{
			levelIcons[x].texture = levelIcon;
		}
		Analysis();
	}

	//---------------------------------------------------------------
	void Analysis()
	{
		if(gameControl != null)
		{
			int l = GetLevel();
			// The parent stays visible only from level minus one upward: with level 3 it hides at
			// stored levels 0 and 1 and shows at 2. An unknown item returns -1, which hides the
			// parent whenever level is 1 or more.
			if(l < level - 1)
			{
				parent.SetActive(false);
			}
		}
	}

	//---------------------------------------------------------------
	int GetLevel()
	{
		if(item == "Gun-1")
		{
			return gameControl.gunLevel_1;
		}
		else if(item == "Gun-2")
		{
			return gameControl.gunLevel_2;
		}
		else if(item == "Gun-3")
		{
			return gameControl.gunLevel_3;
		}
		else if(item == "Bag")
		{
			return gameControl.bagLevel;
		}
		else
		{
			return -1;
		}
	}
}
