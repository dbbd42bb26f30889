/*
 * Keeps the player's progress for the whole run: one instance survives scene loads, reads levels,
 * records, gold and the sound setting from PlayerPrefs in Awake, and saves each change at once.
 * Setters also pass new values to StatisticsControl, and beating a record with a last-game value
 * raises the matching top value. Buttons leave a pending upgrade in upItem, upLevel and upPrice,
 * which Upgrade checks against gold and the current level before applying. The sound setting uses
 * 1 for muted and 0 for on, and AudioListener.pause follows it together with the pause flag.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
	/// <summary>
	/// Pending upgrade filled by BtnUpgradeAct and consumed by Upgrade, which clears it after a
	/// purchase.
	/// </summary>
	[HideInInspector] public string upItem;
	[HideInInspector] public int upLevel;
	[HideInInspector] public int upPrice;
	/// <summary>
	/// Target scene held for the Loading component while an intermediate scene is shown.
	/// </summary>
	[HideInInspector] public string loadScene;
	/// <summary>
	/// Set by BtnPause and cleared on each scene load.
	/// </summary>
	[HideInInspector] public bool pause;
	
	private int _gunLevel_1;
	private int _gunLevel_2;
	private int _gunLevel_3;
	private int _bagLevel;
	private int _topScore;
	private int _topWave;
	private int _topEnemies;
	private int _topKiller;
	private int _topGold;
	private int _frenzyLevel;
	private int _burnEnemies;
	private int _lastScore;
	private int _lastWave;
	private int _lastEnemies;
	private int _lastKiller;
	private int _lastGold;
	private int _allGold;
	private int _settingsSound;
	private StatisticsControl statisticsControl;

	/// <summary>
	/// Cap applied to allGold in AddGold; TakeGold and the value read in Awake are not capped.
	/// </summary>
	private int _maxGold = 900;
	/// <summary>
	/// Static, so it records that an instance already exists across all scene loads.
	/// </summary>
	private static bool created = false;
	
	public int gunLevel_1
	{
		get 
		{ 
			return _gunLevel_1; 
		}

		set 
		{ 
			_gunLevel_1 = value; 
			PlayerPrefs.SetInt("gunLevel_1", _gunLevel_1);
			// Changing any upgrade level lets StatisticsControl check for a full upgrade.
			statisticsControl.CheckFullUpgrade();
		}
	}
	
	public int gunLevel_2
	{
		get 
		{ 
			return _gunLevel_2; 
		}
	
		set 
		{ 
			_gunLevel_2 = value; 
			PlayerPrefs.SetInt("gunLevel_2", _gunLevel_2);
			statisticsControl.CheckFullUpgrade();
		}
	}
	
	public int gunLevel_3
	{
		get 
		{ 
			return _gunLevel_3; 
		}

		set 
		{ 
			_gunLevel_3 = value;
			PlayerPrefs.SetInt("gunLevel_3", _gunLevel_3);
			statisticsControl.CheckFullUpgrade();
		}
	}
	
	public int bagLevel
	{
		get 
		{ 
			return _bagLevel; 
		}

		set 
		{ 
			_bagLevel = value; 
			PlayerPrefs.SetInt("bagLevel", _bagLevel);
			statisticsControl.CheckFullUpgrade();
		}
	}
	
	public int topScore
	{
		get 
		{ 
			return _topScore; 
		}

		set 
		{ 
			_topScore = value; 
			PlayerPrefs.SetInt("topScore", _topScore);
			statisticsControl.SetBestScore(_topScore);
		}
	}
	
	public int topWave
	{
		get 
		{ 
			return _topWave; 
		}

		set 
		{ 
			_topWave = value; 
			PlayerPrefs.SetInt("topWave", _topWave);
			statisticsControl.SetBestWave(_topWave);
			statisticsControl.SetWave(_topWave);
		}
	}
	
	public int topEnemies
	{
		get 
		{ 
			return _topEnemies; 
		}
		
		set 
		{ 
			_topEnemies = value; 
			PlayerPrefs.SetInt("topEnemies", _topEnemies);
		}
	}
	
	public int topKiller
	{
		get 
		{ 
			return _topKiller; 
		}
		
		set 
		{ 
			_topKiller = value; 
			PlayerPrefs.SetInt("topKiller", _topKiller);
			statisticsControl.SetBestFrenzy(_topKiller);
			statisticsControl.SetFrenzy(_topKiller);
		}
	}
	
	public int topGold
	{
		get 
		{ 
			return _topGold; 
		}

		set 
		{ 
			_topGold = value; 
			PlayerPrefs.SetInt("topGold", _topGold);
		}
	}
	
	public int frenzyLevel
	{
		get 
		{ 
			return _frenzyLevel; 
		}

		set 
		{
		    // The value only rises: a lower or equal value is ignored and not saved.
		    if (value > _frenzyLevel)
			{
				_frenzyLevel = value;
				PlayerPrefs.SetInt("frenzyLevel", _frenzyLevel);
				statisticsControl.SetFrenzyLevel(_frenzyLevel);
			}
		}
	}
	
	public int burnEnemies
	{
		get 
		{ 
			return _burnEnemies; 
		}

		set 
		{
		    if (value > _burnEnemies)
			{
				_burnEnemies = value;
				PlayerPrefs.SetInt("burnEnemies", _burnEnemies);
				statisticsControl.SetBurn(_burnEnemies);
			}
		}
	}
	
	public int lastScore
	{
		get 
		{ 
			return _lastScore; 
		}

		set 
		{ 
			// Kept in memory only; a value above the record goes to topScore, which saves it and
			// updates the statistics.
			_lastScore = value;
			
			if (_lastScore > topScore)
				topScore = _lastScore;
		}
	}
	
	public int lastWave
	{
		get 
		{ 
			return _lastWave; 
		}

		set 
		{ 
			_lastWave = value;
			
			if (_lastWave > topWave)
				topWave = _lastWave;
		}
	}
	
	public int lastEnemies
	{
		get 
		{ 
			return _lastEnemies; 
		}

		set 
		{ 
			_lastEnemies = value;
			
			if (_lastEnemies > topEnemies)
				topEnemies = _lastEnemies;
		}
	}

	public int lastKiller
	{
		get 
		{ 
			return _lastKiller; 
		}

		set 
		{ 
			_lastKiller = value;
			
			if (_lastKiller > topKiller)
				topKiller = _lastKiller;
		}
	}
	
	public int lastGold
	{
		get 
		{ 
			return _lastGold; 
		}

		set 
		{ 
			_lastGold = value;
			
			if (_lastGold > topGold)
				topGold = _lastGold;
		}
	}
	
	/// <summary>
	/// Read-only; gold changes through AddGold and TakeGold, which save it.
	/// </summary>
	public int allGold
	{
		get 
		{ 
			return _allGold; 
		}
	}
	
	public int settingsSound
	{
		get 
		{ 
			return _settingsSound; 
		}

		set 
		{ 
			_settingsSound = value; 
			PlayerPrefs.SetInt("settingsSound", _settingsSound);
		}
	}
	
	
	
	void Awake ()
	{
		// Any later copy destroys itself so the first instance and its loaded state stay the only
		// ones.
		if (created)
		{
			Destroy(gameObject);
			return;
		}
		created = true;
		
		DontDestroyOnLoad (gameObject);
		
		#region StatisticsControl Find...
		// Looked up once here; the setters above use this reference.
		GameObject objStatisticsControl = GameObject.FindWithTag ("StatisticsControl");

		if (objStatisticsControl != null)
			statisticsControl = objStatisticsControl.GetComponent<StatisticsControl> ();
		#endregion
		
		// Fields are read without their setters, so nothing is written back or sent to statistics;
		// missing keys read as 0.
		_gunLevel_1 = PlayerPrefs.GetInt("gunLevel_1");
		_gunLevel_2 = PlayerPrefs.GetInt("gunLevel_2");
		_gunLevel_3 = PlayerPrefs.GetInt("gunLevel_3");
		_bagLevel = PlayerPrefs.GetInt("bagLevel");
		_topScore = PlayerPrefs.GetInt("topScore");
		_topWave = PlayerPrefs.GetInt("topWave");
		_topEnemies = PlayerPrefs.GetInt("topEnemies");
		_topKiller = PlayerPrefs.GetInt("topKiller");
		_topGold = PlayerPrefs.GetInt("topGold");
		_frenzyLevel = PlayerPrefs.GetInt("frenzyLevel");
		_burnEnemies = PlayerPrefs.GetInt("burnEnemies");
		_allGold = PlayerPrefs.GetInt("allGold");
		_settingsSound = PlayerPrefs.GetInt("settingsSound");
		SettingsEnter ();
	}
	
	void OnLevelWasLoaded()
	{	
		SettingsEnter ();
		// Undoes a pause that was active when the scene changed.
		Time.timeScale = 1;
		pause = false;
	}
	
	void OnApplicationPause (bool pauseStatus)
	{
		// Mutes whenever the app pauses or resumes if sound is off or the game is paused; it never
		// unmutes, and leaves that to SettingsEnter and the pause button.
		if (settingsSound == 1 || pause)
			AudioListener.pause = true;
	}

	public void Settings (string name, float value)
	{
		// The value is compared with the int setting. For example, 1 while settingsSound is 0
		// saves 1 and mutes at once, while 0 unmutes only if the game is not paused.
		if (name == "sound" && value != settingsSound)
		{
			settingsSound = (int)value;
			
			if (value == 1)
				AudioListener.pause = true;
			else if (!pause)
				AudioListener.pause = false;						
		}
	}
	
	public void SettingsEnter ()
	{
		if (settingsSound == 1)
			AudioListener.pause = true;			
		else
			AudioListener.pause = false;			
	}
	
	public void AddGold (int number)
	{
		// Example: 850 plus 100 gives 950, which is cut back to the 900 cap before saving.
		_allGold += number;
		
		if (_allGold > _maxGold)
			_allGold = _maxGold;

		PlayerPrefs.SetInt ("allGold", _allGold);
	}
	
	public bool TakeGold (int number)
	{
		// Returns false and leaves gold unchanged when it is short.
		if (_allGold >= number)
		{
			_allGold -= number;
			PlayerPrefs.SetInt ("allGold", _allGold);			
 			return true;
		}
		else
			return false;
	}
	
	public bool Upgrade()
	{
		// Example: Gun-1 at upLevel 2 for 100, with 250 gold and gunLevel_1 at 1, sets gunLevel_1
		// to 2 through its setter, leaves 150 gold and clears the pending values. A level at or
		// below the current one returns false and takes no gold.
		if (upPrice > allGold || upItem == string.Empty)
			return false;

		if (upItem == "Gun-1")
		{
			if (upLevel > gunLevel_1)
				gunLevel_1 = upLevel;
			else
				return false;
		}
		else if (upItem == "Gun-2")
		{
			if (upLevel > gunLevel_2)
				gunLevel_2 = upLevel;
			else
				return false;
		}
		else if (upItem == "Gun-3")
		{
			if (upLevel > gunLevel_3)
				gunLevel_3 = upLevel;
			else
				return false;
		}
		else if (upItem == "Bag")
		{
			if (upLevel > bagLevel)
				bagLevel = upLevel;
			else
				return false;
		}
		else
			return false;
		
		// Gold is taken only after the level was raised; the price check above ensures this
		// succeeds.
		TakeGold(upPrice);
		
		upItem = string.Empty;
		upLevel = 0;
		upPrice = 0;
		
		return true;
	}
	
	/// <summary>
	/// IDs other than 1 to 3 give 0.
	/// </summary>
	public int GunLevel(int ID)
	{
		if (ID == 1)
			return gunLevel_1;
		else if (ID == 2)
			return gunLevel_2;
		else if (ID == 3)
			return gunLevel_3;
		else
			return 0;			
	}
	
	public void Reset()
	{
		// Writes zeros to the stored keys only; the fields read in Awake keep their values in this
		// instance.
		PlayerPrefs.SetInt ("gunLevel_1", 0);
		PlayerPrefs.SetInt ("gunLevel_2", 0);
		PlayerPrefs.SetInt ("gunLevel_3", 0);
		PlayerPrefs.SetInt ("bagLevel", 0);
		PlayerPrefs.SetInt ("topScore", 0);
		PlayerPrefs.SetInt ("topWave", 0);
		PlayerPrefs.SetInt ("topEnemies", 0);
		PlayerPrefs.SetInt ("topKiller", 0);
		PlayerPrefs.SetInt ("topGold", 0);
		PlayerPrefs.SetInt ("allGold", 0);
	}
	
	public void SetLevel(int level)
	{
		// Also writes the stored keys only, leaving the fields unchanged.
		PlayerPrefs.SetInt ("gunLevel_1", level);
		PlayerPrefs.SetInt ("gunLevel_2", level);
		PlayerPrefs.SetInt ("gunLevel_3", level);
		PlayerPrefs.SetInt ("bagLevel", level);		
	}

	public void Print()
	{
		print ("gunLevel_1: " + gunLevel_1);
		print ("gunLevel_2: " + gunLevel_2);
		print ("gunLevel_3: " + gunLevel_3);
		print ("bagLevel: " + bagLevel);
		
		print ("topScore: " + topScore);
		print ("topWave: " + topWave);
		print ("topEnemies: " + topEnemies);
		print ("topKiller: " + topKiller);
		print ("topGold: " + topGold);
		
		print ("lastScore: " + lastScore);
		print ("lastWave: " + lastWave);
		print ("lastEnemies: " + lastEnemies);
		print ("lastKiller: " + lastKiller);
		print ("lastGold: " + lastGold);
		
		print ("allGold: " + allGold);
	}
}
