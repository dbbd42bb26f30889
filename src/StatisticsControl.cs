/*
 * Bridge to Google Play Games that lasts across scenes and reports leaderboard scores and
 * achievement unlocks from the values kept in GameControl. Awake keeps only the first instance,
 * marks it DontDestroyOnLoad, caches GameControl and activates the Play Games platform so that
 * Social calls go to it. Start signs in with update set, so a successful sign-in pushes the stored
 * bests, the threshold achievements and the full-upgrade check. The two display methods sign in
 * the same way and open the leaderboard or achievements UI from the sign-in callback. Every report
 * callback is empty, so the results are ignored.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class StatisticsControl : MonoBehaviour 
{
	GameControl gameControl;
	/// <summary>
	/// Achievement tied to a threshold: number is compared with the value being reported, and ID
	/// names the Play Games achievement.
	/// </summary>
	[System.Serializable]
	public struct gpAchievement
	{
		public int number;
		public string ID;
	}

	// Setup parameters
	public string gpBestScore;
	public string gpBestWave;
	public string gpBestFrenzy;
	public gpAchievement[] gpAchWave;
	public gpAchievement[] gpAchFrenzy;
	public gpAchievement[] gpAchFrenzyLevel;
	public gpAchievement[] gpAchBurn;
	public string gpFullUpgrade;

	/// <summary>
	/// Static, so it lasts across scene loads and records that one instance already exists; later
	/// copies destroy themselves in Awake.
	/// </summary>
	static bool created = false;
	bool login;

	//---------------------------------------------------------------

	private void Awake() 
	{
		if(created)
		{
			Destroy(gameObject);
			// Returning here keeps a duplicate from running the rest of Awake, which would
			// activate the platform again.
			return;
		}
		
		created = true;
		DontDestroyOnLoad(gameObject);

		GameObject game = GameObject.FindWithTag ("GameControl");
		if(game != null)
		{
			gameControl = game.GetComponent<GameControl>();
		}

		PlayGamesPlatform.Activate();
	}

	//---------------------------------------------------------------

	void Start () 
	{
		UserLogin(true);
	}

	//---------------------------------------------------------------
	public bool UserLogin(bool update=false, System.Action show=null)
	{
		// Authenticate answers through the callback, so the returned login holds whatever result
		// has been stored by the time this method returns; show runs in the callback once signed in.
		Social.localUser.Authenticate((bool success) => 
		{
			if (success) 
			{
				// With update false nothing is reported, and only login changes.
				if(update && gameControl != null)
				{
					SetBestScore(gameControl.topScore);
					SetBestWave(gameControl.topWave);
					SetBestFrenzy(gameControl.topKiller);

					SetWave(gameControl.topWave);
					SetFrenzy(gameControl.topKiller);
					SetFrenzyLevel(gameControl.frenzyLevel);
					
					CheckFullUpgrade();
				}
				Login(true);
				if(show != null)
				{
					show();
				}
			} 
			else 
			{
				Login(false);
			}
		});
		return login;
	}

	//---------------------------------------------------------------
	private void Login(bool value)
	{
		login = value;
	}

	//---------------------------------------------------------------
	public void SetBestScore(long number)
	{
		Social.ReportScore(number, gpBestScore, (bool success) =>
		{});
	}
	
	//---------------------------------------------------------------
	public void SetBestWave(long number)
	{
		Social.ReportScore(number, gpBestWave, (bool success) =>
		{});
	}
	
	//---------------------------------------------------------------
	public void SetBestFrenzy(long number)
	{
		Social.ReportScore(number, gpBestFrenzy, (bool success) =>
		{});
	}
	
	//---------------------------------------------------------------
	public void SetWave(int number)
	{
		for(int x=0; x < gpAchWave.Length; x++)
		{
			// Strictly below: an achievement with threshold 10 unlocks at wave 11, not at 10. The
			// other threshold lists unlock at or above their threshold.
			if(gpAchWave[x].number < number)
			{
				Social.ReportProgress(gpAchWave[x].ID, 100.0, (bool success) =>
				{});
			}
		}
	}

	//---------------------------------------------------------------
	public void SetFrenzy(int number)
	{
		for(int x=0; x < gpAchFrenzy.Length; x++)
		{
			// Every tier at or below number is reported as 100 percent, so earlier tiers are sent
			// again; with thresholds 5 and 20 and number 12, only the first is reported.
			if(gpAchFrenzy[x].number <= number)
			{
				Social.ReportProgress(gpAchFrenzy[x].ID, 100.0, (bool success) =>
				{});
			}
		}
	}

	//---------------------------------------------------------------
	public void SetFrenzyLevel(int number)
	{
		for(int x=0; x < gpAchFrenzyLevel.Length; x++)
		{
			if(gpAchFrenzyLevel[x].number <= number)
			{
				Social.ReportProgress(gpAchFrenzyLevel[x].ID, 100.0, (bool success) =>
				{});
			}
		}
	}

	//---------------------------------------------------------------
	public void SetBurn(int number)
	{
		for(int x=0; x < gpAchBurn.Length; x++)
		{
			if(gpAchBurn[x].number <= number)
			{
				Social.ReportProgress(gpAchBurn[x].ID, 100.0, (bool success) =>
				{});
			}
		}
	}

	//---------------------------------------------------------------
	public void CheckFullUpgrade()
	{
		// Unlocks only when all three gun levels and the bag level are exactly 4.
		if(	gameControl.gunLevel_1 == 4 && 
			gameControl.gunLevel_2 == 4 && 
		    gameControl.gunLevel_3 == 4 && 
		    gameControl.bagLevel   == 4)
		{
			Social.ReportProgress(gpFullUpgrade, 100.0, (bool success) =>
			{});
		}
	}

	//---------------------------------------------------------------
	public void DisBestScore()
	{
		// The leaderboard UI comes from the Play Games instance, while the achievements UI goes
		// through the generic Social API.
		UserLogin(true, PlayGamesPlatform.Instance.ShowLeaderboardUI);
	}
	
	//---------------------------------------------------------------
	public void DisAchievements()
	{
		UserLogin(true, Social.ShowAchievementsUI);
	}
}
