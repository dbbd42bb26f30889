using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for a test: each test starts as a new run of the program, with its own
/// PlayerPrefs file, and builds its scene with the example's Scenes.
/// </summary>
public abstract class Host : System.IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".prefs");

	protected Host()
	{
		PlayerPrefs.path = prefs;
		Engine.Restart();
		UnityEngine.Random.seed = 1;
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	protected static GameControl Game { get { return GameObject.FindWithTag("GameControl").GetComponent<GameControl>(); } }
	protected static GameObject Player { get { return GameObject.FindWithTag("Player"); } }
	protected static Collider2D PlayerCollider { get { return Player.GetComponent<Collider2D>(); } }

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>The persistent objects and a level; before adds to the scene; then one frame.</summary>
	protected static void Level(System.Action before = null)
	{
		Scenes.Persistent();
		Scenes.Level();
		if (before != null)
			before();
		Engine.Frame();
	}

	/// <summary>A level whose wave 1 is one enemy at the left spawn point, spawned and awake.</summary>
	protected static Enemy SpawnOneEnemy(System.Action before = null)
	{
		Level(() =>
		{
			WaveControl waves = Find<WaveControl>("waveControl");
			waves.spawnPoints = new[] { waves.spawnPoints[0] };
			waves.enemiesWave = 1;
			if (before != null)
				before();
		});
		Engine.Frames(27);
		return Engine.FindAll<Enemy>().Single();
	}

	/// <summary>A touch that begins on the named button, then frames.</summary>
	protected static void Touch(string button, int frames = 1)
	{
		Engine.Touch(Find<GUITexture>(button));
		Engine.Frames(frames);
	}

	/// <summary>Touches fire, a shot apart (the guns' breakFire is 0.2 s).</summary>
	protected static void Shoot(int shots)
	{
		for (int i = 0; i < shots; i++)
			Touch("GUIFire", 12);
	}

	protected static int Count(string name)
	{
		return Engine.FindAll<Transform>().Count(t => t.name == name);
	}

	/// <summary>Magazine icons still showing.</summary>
	protected static int Icons(int gun)
	{
		return Find<Transform>("magazine_" + gun).GetComponentsInChildren<GUIBullet>().Count(b => b.guiTexture.texture != null);
	}

	protected static T Pickup<T>(string name, float x = 2f) where T : Component, new()
	{
		GameObject go = Scenes.Make(name, null, x, -1f);
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		return go.AddComponent<T>();
	}

	protected static string Output(System.Action action)
	{
		TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			System.Console.SetOut(console);
		}
		return output.ToString();
	}
}
