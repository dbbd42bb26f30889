/*
 * xUnit facts that check game rules against a simulated engine. Each test builds its objects
 * through Scenes or Level, advances time with Engine.Frame or Engine.Frames, and fires triggers by
 * hand with SendMessage. It then asserts on Game, Player, PlayerPrefs or GUIText values. Setup
 * runs before the frames, so components receive their start-up calls before they are poked.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : Host
{
	[Fact]
	public void GameControl_UpgradeRefusesAndRecordsOnlyRise()
	{
		Scenes.Persistent();
		Engine.Frame();
		GameControl game = Game;
		// The 100 gold is the budget for every refusal below; only the Bag upgrade at price 50
		// goes through, leaving 50.
		game.AddGold(100);
		game.gunLevel_1 = 2;
		game.upItem = "Gun-1";
		game.upLevel = 3;
		game.upPrice = 150;
		// Price 150 exceeds the 100 held, so the upgrade is refused.
		Assert.False(game.Upgrade());
		game.upPrice = 50;
		// Level 2 does not rise above gunLevel_1 of 2, so nothing is bought.
		game.upLevel = 2;
		Assert.False(game.Upgrade());
		game.upItem = "Boots";
		game.upLevel = 3;
		Assert.False(game.Upgrade());
		game.upItem = "Bag";
		game.upLevel = 1;
		Assert.True(game.Upgrade());
		// Repeating the same Bag level 1 request is refused once bagLevel is already 1.
		Assert.False(game.Upgrade());
		Assert.Equal(new[] { 2, 1, 50 }, new[] { game.gunLevel_1, game.bagLevel, game.allGold });
		// Taking 60 from 50 fails and leaves the gold untouched.
		Assert.False(game.TakeGold(60));
		Assert.Equal(50, game.allGold);

		// The record fields keep only rises: 3 then 1 stays 3, 4 then 2 stays 4, and the stored
		// preference holds 3.
		game.frenzyLevel = 3;
		game.frenzyLevel = 1;
		game.burnEnemies = 4;
		game.burnEnemies = 2;
		Assert.Equal(new[] { 3, 4 }, new[] { game.frenzyLevel, game.burnEnemies });
		Assert.Equal(3, PlayerPrefs.GetInt("frenzyLevel"));
	}

	[Fact]
	public void PersistentObjects_KeepTheFirstInstanceAcrossLoads()
	{
		// The builder recreates the persistent objects on every load, so the asserts show that the
		// new copies are dropped and the first ones survive.
		Engine.sceneBuilder = name => Scenes.Persistent();
		Scenes.Persistent();
		Engine.Frame();
		GameControl game = Game;
		StatisticsControl statistics = Engine.FindAll<StatisticsControl>().Single();
		BannersControl banners = Engine.FindAll<BannersControl>().Single();
		// Pausing before the load checks that loading a level resets timeScale to 1 and clears
		// pause.
		Time.timeScale = 0f;
		game.pause = true;
		Application.LoadLevel("Menu");
		Engine.Frames(2);
		Assert.Same(game, Engine.FindAll<GameControl>().Single());
		Assert.Same(statistics, Engine.FindAll<StatisticsControl>().Single());
		Assert.Same(banners, Engine.FindAll<BannersControl>().Single());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(game.pause);
	}

	[Fact]
	public void StatisticsControl_FailedSignInShowsNothing()
	{
		Scenes.Persistent();
		Engine.Frame();
		PlayGamesPlatform games = PlayGamesPlatform.Instance;
		// With sign-in failing, both display calls print nothing and a new last score is not
		// posted, so the leaderboard entry stays 0.
		games.signInFails = true;
		StatisticsControl statistics = Engine.FindAll<StatisticsControl>().Single();
		Assert.Equal("", Output(() => statistics.DisBestScore()) + Output(() => statistics.DisAchievements()));
		Game.lastScore = 100;
		Assert.Equal(0, games.scores["leaderboard-score"]);
	}

	[Fact]
	public void BtnLoad_WithoutGameControlLoadsTheTargetAfterItsDelay()
	{
		// No GameControl exists in this scene, so the button must load the target by itself.
		BtnLoad button = Scenes.Button("load", null, 0.5f, 0.5f).gameObject.AddComponent<BtnLoad>();
		button.load = "Level";
		button.loading = "Loading";
		button.delayLoad = 0.5f;
		Engine.Frame();
		Touch("load", 20);
		// Nothing is loaded straight after the touch; the target appears only after ten further
		// frames.
		Assert.Equal("", Application.loadedLevelName);
		Engine.Frames(10);
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void Guns_UnlimitedReserveCapAndSwitchRefusals()
	{
		Level();
		// Five shots empty the clip, and 55 frames later it shows five icons again; a second round
		// refills to the same five, so the reserve never runs out.
		Shoot(5);
		Assert.Equal(0, Icons(1));
		Engine.Frames(55);
		Assert.Equal(5, Icons(1));
		Shoot(5);
		Engine.Frames(55);
		Assert.Equal(5, Icons(1));

		// A disabled current gun blocks the switch to gun 2; re-enabling it lets the switch
		// activate.
		Find<Gun>("gunFire_1").enabled = false;
		Touch("changeGun_2");
		Assert.False(Find<GUIChangeGun>("changeGun_2").activate);
		Find<Gun>("gunFire_1").enabled = true;
		Touch("changeGun_2");
		Assert.True(Find<GUIChangeGun>("changeGun_2").activate);
		// Adding 200 ammo shows 100, so the reserve is capped there, with six icons loaded.
		Find<Gun>("gunFire_2").AddAmount(200);
		Assert.Equal("100", Find<GUIText>("amuText_2").text);
		Assert.Equal(6, Icons(2));

		// Showing gun index 9 still leaves the gun 2 switch texture enabled.
		Find<GUIGunSlot>("gunSlotB").ShowGun(9);
		Assert.True(Find<GUITexture>("changeGun_2").enabled);
	}

	[Fact]
	public void Levels_PastTheTableReuseTheLastEntry()
	{
		// Saved levels of 9 lie past the tables, so the last entries apply: 13 icons, and 20 added
		// grenades show as 9.
		PlayerPrefs.SetInt("gunLevel_1", 9);
		PlayerPrefs.SetInt("bagLevel", 9);
		Level();
		Assert.Equal(13, Icons(1));
		Find<GrenadeGen>("grenadeGen").AddGrenade(20);
		Assert.Equal("9", Find<GUIText>("grenadeText").text);
	}

	[Fact]
	public void Pickups_StayWhileTheirReceiverIsDisabled()
	{
		// Each pickup targets a receiver that is disabled below, so none should be consumed.
		string[] pickups = { "ammo", "gold", "grenades", "health", "mines", "power", "transmitters" };
		Level(() =>
		{
			AddAmmu ammo = Pickup<AddAmmu>("ammo");
			ammo.ID = new[] { 2, 3 };
			ammo.numberAmmu = new[] { 5, 5 };
			Pickup<AddGrenade>("grenades").number = 1;
			Pickup<AddHealth>("health");
			Pickup<AddMine>("mines").number = 1;
			Pickup<AddPowerUp>("power").speedFactor = 2f;
			Pickup<AddTransmitter>("transmitters").number = 1;
		});
		foreach (string receiver in new[] { "gunFire_3", "grenadeGen", "mineGen", "transmitterGen" })
			GameObject.Find(receiver).GetComponent<MonoBehaviour>().enabled = false;
		Player.GetComponent<PowerUp>().enabled = false;
		Player.GetComponent<PlayerControl>().enabled = false;
		Player.GetComponent<PlayerHealth>().health = 50f;
		// Triggers are sent directly, then one frame lets any destruction take effect before
		// counting.
		foreach (string pickup in pickups)
			GameObject.Find(pickup).SendMessage("OnTriggerEnter2D", PlayerCollider);
		Engine.Frame();
		Assert.All(pickups, p => Assert.Equal(1, Count(p)));
		// Ammo, grenade, mine and transmitter counts keep their starting values, health stays 50
		// and speed stays 1.
		Assert.Equal(new[] { "12", "12", "2", "2", "2" }, new[] { "amuText_2", "amuText_3", "grenadeText", "mineText", "transmitterText" }.Select(t => Find<GUIText>(t).text));
		Assert.Equal(50f, Player.GetComponent<PlayerHealth>().health);
		Assert.Equal(1f, Player.GetComponent<PowerUp>().speedFactor);
	}

	[Fact]
	public void PowerUp_ANewOneRestartsTheTime()
	{
		Level();
		PowerUp power = Player.GetComponent<PowerUp>();
		// The second power-up 40 frames later restarts the timer: 20 frames on its factor 3 holds,
		// and 40 more frames end it.
		power.PowerAdd(2f, 1f, 1f, 1f, 1f, null);
		Engine.Frames(40);
		power.PowerAdd(3f, 1f, 1f, 1f, 1f, null);
		Engine.Frames(20);
		Assert.Equal(3f, power.speedFactor);
		Engine.Frames(40);
		Assert.Equal(1f, power.speedFactor);
	}

	[Fact]
	public void EnemyNavigation_FacingFilterAndTrackingBoxes()
	{
		EnemyNavigation none = null, left = null, tracking = null;
		Enemy enemy = SpawnOneEnemy(() =>
		{
			none = Pickup<EnemyNavigation>("none", -6f);
			none.perFree = 100;
			left = Pickup<EnemyNavigation>("left", -6f);
			left.facingLeft = true;
			left.perFree = 100;
			tracking = Pickup<EnemyNavigation>("tracking", -6f);
			tracking.facingRight = true;
			// perFree of -1 and perTracking of 100 force the tracking branch on that waypoint.
			tracking.perFree = -1;
			tracking.perTracking = 100;
			tracking.jump = true;
			tracking.jumpFactor = 0.5f;
			tracking.coordinatesTab = new[] { new EnemyNavigation.coordinates(
				Scenes.Make("top", null, 0f, 0f).transform, Scenes.Make("bottom", null, 0f, -2f).transform,
				Scenes.Make("left", null, -1f, 0f).transform, Scenes.Make("right", null, 1f, 0f).transform) };
			foreach (EnemyNavigation waypoint in new[] { none, left, tracking })
				waypoint.flip = true;
		});
		Collider2D body = enemy.collider2D;
		// The none and left waypoints leave the enemy facing right; tracking turns it left and
		// jumps it to a vertical speed of 10.
		none.SendMessage("OnTriggerEnter2D", body);
		left.SendMessage("OnTriggerEnter2D", body);
		Assert.True(enemy.facingRight);
		tracking.SendMessage("OnTriggerEnter2D", body);
		Assert.False(enemy.facingRight);
		Assert.Equal(10f, enemy.rigidbody2D.velocity.y, 3);
		left.SendMessage("OnTriggerEnter2D", body);
		Assert.True(enemy.facingRight);
		// With the player moved to x 5, tracking turns the enemy right again.
		Player.transform.position = new Vector3(5f, 0f);
		tracking.SendMessage("OnTriggerEnter2D", body);
		Assert.True(enemy.facingRight);
	}

	[Fact]
	public void Enemy_KnockbackFollowsWhereTheHitCameFrom()
	{
		Explosion blast = null;
		Bullet shot = null;
		Enemy enemy = SpawnOneEnemy(() =>
		{
			// The blast sits above and to the left of the enemy, giving a knockback of (-4, -3);
			// the shot, rotated 180 degrees, gives (-4, 6).
			blast = Scenes.Make("blast", null, -5f, 1f, "Explosion").AddComponent<Explosion>();
			blast.enemyDamage = 0.5f;
			blast.force_x = 4f;
			blast.force_y = 6f;
			shot = Scenes.Make("shot", null, -7f, 0f, "Bullet").AddComponent<Bullet>();
			shot.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
			shot.damage = 0.5f;
			shot.force_x = 4f;
			shot.force_y = 6f;
			shot.enemyHit = Scenes.Prefab("spark");
		});
		blast.SendMessage("OnTriggerEnter2D", enemy.collider2D);
		Assert.Equal(new Vector2(-4f, -3f), enemy.rigidbody2D.velocity);
		Engine.Frame();
		shot.SendMessage("OnTriggerEnter2D", enemy.collider2D);
		Assert.Equal(new Vector2(-4f, 6f), enemy.rigidbody2D.velocity);
		// Two 0.5 hits leave HP at 1.
		Assert.Equal(1f, enemy.HP);
	}

	[Fact]
	public void WaveControl_CleanedWavesEndAndFrenziesBreakOnAPause()
	{
		Level();
		Engine.Frames(60);
		GameObject cleaner = GameObject.Find("cleaner");
		// Enemies removed by the cleaner end wave 1 without kills, and wave 2 spawns three
		// enemies.
		foreach (Enemy enemy in Engine.FindAll<Enemy>())
			cleaner.SendMessage("OnTriggerEnter2D", enemy.collider2D);
		Engine.Frames(90);
		Enemy[] wave2 = Engine.FindAll<Enemy>();
		Assert.Equal(3, wave2.Length);

		Explosion fire = Scenes.Make("fire", null, 0f, 0f, "Explosion").AddComponent<Explosion>();
		fire.enemyDamage = 5f;
		Engine.Frame();
		fire.SendMessage("OnTriggerEnter2D", wave2[0].collider2D);
		// The 200-frame gap between kills breaks the frenzy, so the recorded frenzyLevel is 1 and
		// burnEnemies is 3.
		Engine.Frames(200);
		fire.SendMessage("OnTriggerEnter2D", wave2[1].collider2D);
		fire.SendMessage("OnTriggerEnter2D", wave2[2].collider2D);
		Find<WaveControl>("waveControl").EndRound();
		Assert.Equal(new[] { 300, 2, 3, 2 }, new[] { Game.lastScore, Game.lastWave, Game.lastEnemies, Game.lastKiller });
		Assert.Equal(new[] { 1, 3 }, new[] { Game.frenzyLevel, Game.burnEnemies });
	}
}
