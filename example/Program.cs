// The start. Unity is the host that loads the game's scripts; here this program does its part with
// the stand-ins of stubs/: it builds the first scene's persistent objects and a level, plays one
// round (frames, touches on the fire button, the contacts a physics engine would report) and prints
// what came of it. PlayerPrefs.txt beside the program keeps the records for the next run.
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;

UnityEngine.Random.seed = 1;
Scenes.Persistent();
Scenes.Level();
Engine.Frame();

GameControl game = GameObject.FindWithTag("GameControl").GetComponent<GameControl>();
System.Console.WriteLine("-- stored before the round (" + PlayerPrefs.path + ")");
game.Print();

GUITexture fire = GameObject.Find("GUIFire").GetComponent<GUITexture>();
GUIChangeGun slot = GameObject.Find("changeGun_1").GetComponent<GUIChangeGun>();
Collider2D player = GameObject.FindWithTag("Player").GetComponent<Collider2D>();
HashSet<int> shots = new HashSet<int>();
int spawned = 0, killed = 0;

System.Console.WriteLine("-- the round");
for (int frame = 0; frame < 3000 && Engine.FindAll<Enemy>().Count(e => !e.Activity()) < 4; frame++)
{
	if (frame % 15 == 0)
		Engine.Touch(fire);
	Engine.Frame();
	Enemy[] enemies = Engine.FindAll<Enemy>();
	for (; spawned < enemies.Length; spawned++)
		System.Console.WriteLine("t=" + Time.time.ToString("0.00") + " enemy " + (spawned + 1) + " spawned at " + enemies[spawned].transform.position);
	// Each bullet in flight reaches the first live enemy.
	foreach (Bullet bullet in Engine.FindAll<Bullet>())
	{
		shots.Add(bullet.GetInstanceID());
		Enemy target = enemies.FirstOrDefault(e => e.Activity());
		if (target != null)
			bullet.SendMessage("OnTriggerEnter2D", target.collider2D);
	}
	for (; killed < enemies.Count(e => !e.Activity()); killed++)
		System.Console.WriteLine("t=" + Time.time.ToString("0.00") + " kill " + (killed + 1));
}
System.Console.WriteLine("shots fired: " + shots.Count + ", ammunition left: " + (slot.ammunition < 0 ? "unlimited" : slot.ammunition.ToString()));

GameObject.Find("gold").SendMessage("OnTriggerEnter2D", player);
Engine.Frame();
System.Console.WriteLine("the player falls into the Cleaner");
GameObject.Find("cleaner").SendMessage("OnTriggerEnter2D", player);
Engine.Frame();

System.Console.WriteLine("-- after the round");
System.Console.WriteLine("kills: " + game.lastEnemies + ", wave reached: " + game.lastWave);
game.Print();
System.Console.WriteLine("Play Games scores: " + string.Join(", ", PlayGamesPlatform.Instance.scores.Select(s => s.Key + " " + s.Value)));
System.Console.WriteLine("Play Games achievements: " + string.Join(", ", PlayGamesPlatform.Instance.achievements));
System.Console.WriteLine("scene loaded: " + Application.loadedLevelName);
