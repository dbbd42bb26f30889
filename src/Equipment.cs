/*
 * Keeps the player's battery count and cap, and shows the count through batteriesText. At Start
 * the cap gets a bag bonus from GameControl.bagLevel, and batteries is clamped to it.
 */
using UnityEngine;

public class Equipment : MonoBehaviour
{
	public int batteries;
	public int batteriesMax = 5;
	public int[] batteriesMaxLevel;

	private TextCounter batteriesText;
	private GameControl gameControl;

	void Start()
	{
		batteriesText = GameObject.Find ("batteriesText").GetComponent<TextCounter>();
		
		GameObject gameControlObj = GameObject.FindWithTag ("GameControl");
		if (gameControlObj != null)
		{
			gameControl = gameControlObj.GetComponent<GameControl>();
		}
		
		if (gameControl != null)
		{
			int i = gameControl.bagLevel;
			if (i > 0)
			{
				// Level i uses entry i-1, and levels past the table use its last entry. Example:
				// cap 5, table 2 and 4, bagLevel 3 gives 5 + 4 = 9.
				if (batteriesMaxLevel.Length >= i)
				{
					batteriesMax += batteriesMaxLevel[i - 1];
				}
				else if (batteriesMaxLevel.Length > 0)
				{
					batteriesMax += batteriesMaxLevel[batteriesMaxLevel.Length - 1];
				}
			}
		}
		
		
		// The count is clamped here but not sent to the text. The display first updates on
		// AddBattery or TakeBattery.
		if (batteries > batteriesMax)
		{
			batteries = batteriesMax;
		}
	}

	public void AddBattery(int number)
	{
		batteries += number;
		// Example: 4 plus 3 with a cap of 5 leaves 5.
		if (batteries > batteriesMax)
		{
			batteries = batteriesMax;
		}
		batteriesText.Number(batteries);
	}

	public void TakeBattery(int number)
	{
		batteries -= number;
		batteriesText.Number(batteries);
	}
}
