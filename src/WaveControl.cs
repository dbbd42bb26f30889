using UnityEngine;

/// <summary>
/// Runs a level's waves and the round's figures: spawns each wave's enemies, counts kills,
/// frenzies and gold, and at the round's end stores them in GameControl and loads the end scene.
/// </summary>
public class WaveControl : MonoBehaviour
{
	public GameObject[] enemies;
	public Transform[] spawnPoints;
	public int enemiesWave = 5;
	public int enemiesIncrease = 2;
	public float spawnTime = 1f;
	public GameObject[] bonuses;
	public int bonusChance = 10;
	public float frenzyTime = 2f;
	public int frenzyKills = 5;
	public string endScene;
	
	private int wave;
	private Enemy[] waveEnemies;
	private int spawned;
	private int score;
	private int kills;
	private int burnKills;
	private int frenzy;
	private int killer;
	private float lastKill;
	private int gold;
	private bool roundEnd;
	private GameControl gameControl;
	
	//---------------------------------------------------------
	
	void Start ()
	{
		#region GameControl Find...
		GameObject objGameControl = GameObject.FindWithTag ("GameControl");
		
		if (objGameControl != null)
			gameControl = objGameControl.GetComponent<GameControl> ();
		#endregion
		
		NextWave ();
	}
	
	//---------------------------------------------------------
	
	void Update ()
	{
		if (roundEnd || spawned < waveEnemies.Length)
			return;
		
		// The wave is over when none of its enemies is alive: dead, or destroyed by the Cleaner.
		for (int i = 0; i < waveEnemies.Length; i++)
		{
			if (waveEnemies[i] != null && waveEnemies[i].Activity())
				return;
		}
		NextWave ();
	}
	
	//---------------------------------------------------------
	
	void NextWave ()
	{
		wave++;
		waveEnemies = new Enemy[enemiesWave + (wave - 1) * enemiesIncrease];
		spawned = 0;
		InvokeRepeating ("Spawn", spawnTime, spawnTime);
	}
	
	//---------------------------------------------------------
	
	void Spawn ()
	{
		Transform point = spawnPoints[Random.Range (0, spawnPoints.Length)];
		GameObject enemy = Instantiate (enemies[Random.Range (0, enemies.Length)], point.position, point.rotation) as GameObject;
		waveEnemies[spawned] = enemy.GetComponent<Enemy> ();
		waveEnemies[spawned].control = this;
		
		// A carried bonus waits at the spawn point; Enemy.Hurt throws it out when the enemy dies.
		if (bonuses.Length > 0 && Random.Range (0, 100) < bonusChance)
		{
			GameObject bonus = Instantiate (bonuses[Random.Range (0, bonuses.Length)], point.position, point.rotation) as GameObject;
			waveEnemies[spawned].BonusAdd (bonus);
		}
		
		spawned++;
		if (spawned == waveEnemies.Length)
			CancelInvoke ("Spawn");
	}
	
	//---------------------------------------------------------
	
	public void EnemyTake (int scoring, Vector3 position, bool burnt)
	{
		score += scoring;
		
		// A kill within frenzyTime of the one before continues the frenzy; the longest frenzy is
		// the round's killer figure.
		if (kills > 0 && Time.time - lastKill <= frenzyTime)
			frenzy++;
		else
			frenzy = 1;
		lastKill = Time.time;
		
		if (frenzy > killer)
			killer = frenzy;
		
		kills++;
		if (burnt)
			burnKills++;
	}
	
	//---------------------------------------------------------
	
	public void GoldAdd (int number)
	{
		gold += number;
	}
	
	//---------------------------------------------------------
	
	/// <summary>
	/// Once a round, though the Cleaner and a death may both call it.
	/// </summary>
	public void EndRound ()
	{
		if (roundEnd)
			return;
		roundEnd = true;
		CancelInvoke ("Spawn");
		
		if (gameControl != null)
		{
			// The last setters raise the records, which report to Play Games.
			gameControl.lastScore = score;
			gameControl.lastWave = wave;
			gameControl.lastEnemies = kills;
			gameControl.lastKiller = killer;
			gameControl.lastGold = gold;
			gameControl.AddGold (gold);
			gameControl.burnEnemies += burnKills;
			gameControl.frenzyLevel = killer / frenzyKills;
		}
		
		Application.LoadLevel (endScene);
	}
}
