/*
 * Writes selected GameControl values into this object's GUIText. Each enabled flag appends its
 * value followed by a space, in the fixed order the flags are declared.
 */
using UnityEngine;

public class PrintData : MonoBehaviour
{
	public bool gunLevel_1;
	public bool gunLevel_2;
	public bool gunLevel_3;
	public bool bagLevel;
	public bool topScore;
	public bool topWave;
	public bool topEnemies;
	public bool topKiller;
	public bool topGold;
	public bool lastScore;
	public bool lastWave;
	public bool lastEnemies;
	public bool lastKiller;
	public bool lastGold;
	public bool allGold;
	private GameControl gameControl;
 
	void Start () 
	{
		#region GameControl Find...	
		GameObject objGameControl = GameObject.FindWithTag ("GameControl");

		if (objGameControl != null)		
			gameControl = objGameControl.GetComponent<GameControl> ();
		#endregion

		// The first fill keeps the text set in the scene as a prefix; later calls, such as
		// BtnBuy's refresh, clear it first.
		loadData(false);
	}
	
	public void loadData (bool clear = true)
	{
		// Without a GameControl the text is left unchanged.
		if (gameControl != null)
		{
			// Example: with topScore and topWave enabled and values 120 and 5, a clearing call
			// leaves the text as 120, a space, 5 and a space.
			if (clear)
				guiText.text = string.Empty;
			
			if (gunLevel_1)
				guiText.text += gameControl.gunLevel_1 + " ";
				
			if (gunLevel_2)
				guiText.text += gameControl.gunLevel_2 + " ";
				
			if (gunLevel_3)
				guiText.text += gameControl.gunLevel_3 + " ";
				
			if (bagLevel)
				guiText.text += gameControl.bagLevel + " ";
				
			if (topScore)
				guiText.text += gameControl.topScore + " ";
				
			if (topWave)
				guiText.text += gameControl.topWave + " ";
				
			if (topEnemies)
				guiText.text += gameControl.topEnemies + " ";
				
			if (topKiller)
				guiText.text += gameControl.topKiller + " ";
				
			if (topGold)
				guiText.text += gameControl.topGold + " ";
				
			if (lastScore)
				guiText.text += gameControl.lastScore + " ";
				
			if (lastWave)
				guiText.text += gameControl.lastWave + " ";
				
			if (lastEnemies)
				guiText.text += gameControl.lastEnemies + " ";
				
			if (lastKiller)
				guiText.text += gameControl.lastKiller + " ";
				
			if (lastGold)
				guiText.text += gameControl.lastGold + " ";
				
			if (allGold)
				guiText.text += gameControl.allGold + " ";
		}
	}
}
