/*
 * Each touch that begins on this object's GUITexture calls DisAchievements on the
 * StatisticsControl found by tag at start.
 */
using UnityEngine;

public class BtnDisAchievements : MonoBehaviour
{
	private StatisticsControl statisticsControl;
	
	void Start () 
	{
	    #region StatisticsControl Find...	
		GameObject objStatisticsControl = GameObject.FindWithTag ("StatisticsControl");

		if (objStatisticsControl != null)		
			statisticsControl = objStatisticsControl.GetComponent<StatisticsControl> ();
		#endregion
	}
	
	void Update ()
	{
		// Touches are checked one by one, so two touches starting here in one frame make two
		// calls.
		for (int i = 0; i < Input.touchCount; i++)
		{
		    if (guiTexture.HitTest (Input.GetTouch(i).position))
		    {
		       if (Input.GetTouch(i).phase == TouchPhase.Began)
		       {
				   statisticsControl.DisAchievements();
				}
			}
		}
	}
}
