/*
 * Runs each gameplay job end to end by building minimal scenes from code, stepping frames through
 * the test host, and asserting on scene objects, PlayerPrefs-backed Game values and captured
 * console output. Tests that change scenes install Engine.sceneBuilder, which receives each loaded
 * scene's name and populates it, so Application.LoadLevel drives the flow the way the game's own
 * buttons would. Restart and Scenes.Persistent reset the engine and recreate the persistent
 * objects, so saved values are read back only through a restart. Helpers such as UpgradeButton,
 * LevelIcons and BoxLevel build one wired component group each, and the tests then fill in only
 * the fields under test.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>One test per job of JOBS.md, through the scripts as the game joins them.</summary>
public class JobTests : Host
{
	/// <summary>
	/// Reboots the engine and rebuilds the persistent objects, then runs one frame so their
	/// start-up code loads saved values before a test reads them.
	/// </summary>
	static void Restart()
	{
		Engine.Restart();
		Scenes.Persistent();
		Engine.Frame();
	}

	[Fact]
	public void Job01_SavedProgress()
	{
		Restart();
		// These values must survive the Restart below, so the test shows that each assignment is
		// persisted and not only held in memory.
		Game.gunLevel_1 = 2;
		Game.bagLevel = 3;
		Game.lastScore = 500;
		Game.AddGold(850);
		// The test expects allGold to be 900 after the restart, not the 950 that the two calls add
		// up to.
		Game.AddGold(100);

		Restart();
		Assert.Equal(2, Game.gunLevel_1);
		Assert.Equal(3, Game.bagLevel);
		// Setting lastScore to 500 raised topScore to 500, and the value survives the restart.
		Assert.Equal(500, Game.topScore);
		Assert.Equal(900, Game.allGold);
		Game.lastScore = 300;
		// A lower lastScore of 300 leaves topScore at 500, so the top value only moves upward.
		Assert.Equal(500, Game.topScore);
		Game.SetLevel(4);
		// SetLevel(4) does not change bagLevel right away; the asserts after the next Restart show
		// gunLevel_3 and bagLevel at 4.
		Assert.Equal(3, Game.bagLevel);

		Restart();
		Assert.Equal(4, Game.gunLevel_3);
		Assert.Equal(4, Game.bagLevel);
		// Reset followed by Restart must bring the scores and gold back to zero, and Print must
		// then list gunLevel_1 as 0 on its own line.
		Game.Reset();
		Restart();
		Assert.Equal(0, Game.topScore);
		Assert.Equal(0, Game.allGold);
		Assert.Contains("gunLevel_1: 0" + System.Environment.NewLine, Output(() => Game.Print()));
	}

	/// <summary>
	/// Builds five icon buttons for the levelIcons arrays that upgrade buttons and info panels
	/// expect.
	/// </summary>
	static GUITexture[] LevelIcons()
	{
		return Enumerable.Range(0, 5).Select(i => Scenes.Button("icon", null, 0f, 0f)).ToArray();
	}

	/// <summary>
	/// Builds one shop entry: a parent named "item level", a BtnUpgrade child that loads the "Buy"
	/// scene, and a touchable "item level act" button with BtnUpgradeAct. Every public GUIText
	/// field of BtnUpgrade is filled through reflection, so a new text field needs no change here.
	/// </summary>
	static void UpgradeButton(string item, int level, int price, float x)
	{
		GameObject parent = Scenes.Make(item + " " + level);
		BtnUpgrade button = Scenes.Make("upgrade", parent.transform).AddComponent<BtnUpgrade>();
		button.item = item;
		button.level = level;
		button.price = price;
		button.load = "Buy";
		button.parent = parent;
		button.btnTexture = Scenes.Button("texture", parent.transform, x, 0.5f);
		button.btnActive = new Texture();
		button.btnInactive = new Texture();
		// Only fields whose declared type is exactly GUIText are filled; fields of other types
		// keep whatever the component gives them.
		foreach (System.Reflection.FieldInfo field in typeof(BtnUpgrade).GetFields().Where(f => f.FieldType == typeof(GUIText)))
			field.SetValue(button, Scenes.Text(field.Name, parent.transform));
		button.levelIcons = LevelIcons();
		Scenes.Button(item + " " + level + " act", button.transform, x, 0.5f).gameObject.AddComponent<BtnUpgradeAct>();
	}

	[Fact]
	public void Job02_UpgradeShop()
	{
		Texture gunIcon = new Texture();
		Restart();
		// The builder runs on every scene load, so the Shop entries and the Buy panel are rebuilt
		// fresh each time the test moves between the two scenes.
		Engine.sceneBuilder = name =>
		{
			if (name == "Shop")
			{
				UpgradeButton("Gun-1", 2, 10, 0.1f);
				UpgradeButton("Gun-1", 3, 50, 0.3f);
				UpgradeButton("Gun-1", 4, 90, 0.5f);
				UpgradeButton("Bag", 2, 500, 0.7f);
				// Builds full-upgrade markers for levels 2 and 3 so the test can check which ones
				// the shop keeps once gunLevel_1 is 1.
				foreach (int level in new[] { 2, 3 })
				{
					UpgradeFull full = Scenes.Make("full").AddComponent<UpgradeFull>();
					full.item = "Gun-1";
					full.level = level;
					full.parent = Scenes.Make("full " + level);
					full.levelIcons = LevelIcons();
				}
			}
			if (name == "Buy")
			{
				UpgradeInfo info = Scenes.Make("info").AddComponent<UpgradeInfo>();
				info.levelText = Scenes.Text("level", null, "Level ");
				info.priceText = Scenes.Text("price");
				info.itemIco = Scenes.Button("ico", null, 0f, 0f);
				info.icoTab = new[] { new UpgradeInfo.ItemIco { item = "Gun-1", ico = gunIcon } };
				info.levelIcon = new Texture();
				info.levelIcons = LevelIcons();
				BtnBuy buy = Scenes.Button("buy", null, 0.5f, 0.1f).gameObject.AddComponent<BtnBuy>();
				buy.load = "Shop";
				buy.allGold = Scenes.Text("gold").gameObject.AddComponent<PrintData>();
				buy.allGold.allGold = true;
			}
		};
		// Stored gun level 1 matches the button for level 2 as owned. The "Gun-1 2" entry is
		// removed, level 3 (price 10 < 50 <= 100 gold) is offered, and level 4 is hidden.
		Game.gunLevel_1 = 1;
		Game.AddGold(100);
		Application.LoadLevel("Shop");
		Engine.Frames(2);
		Assert.Null(GameObject.Find("Gun-1 2"));
		Assert.Null(GameObject.Find("Gun-1 4"));
		Assert.False(Find<BtnUpgradeAct>("Gun-1 3 act").btnOff);
		// The Bag button costs 500 and only 100 gold is held, so it is switched off, and touching
		// it below keeps the Shop scene loaded.
		Assert.True(Find<BtnUpgradeAct>("Bag 2 act").btnOff);
		Assert.NotNull(GameObject.Find("full 2"));
		// Only the marker for a level already reached stays: "full 2" is kept and "full 3" is
		// removed.
		Assert.Null(GameObject.Find("full 3"));
		Touch("Bag 2 act");
		Assert.Equal("Shop", Application.loadedLevelName);

		Touch("Gun-1 3 act", 2);
		Assert.Equal("Buy", Application.loadedLevelName);
		// The Buy panel shows the chosen item: "Level " prefix plus level 3, price 50, and the
		// icon taken from the icoTab entry whose item is "Gun-1".
		Assert.Equal("Level 3", Find<GUIText>("level").text);
		Assert.Equal("50", Find<GUIText>("price").text);
		Assert.Same(gunIcon, Find<GUITexture>("ico").texture);
		// The gold readout carries a trailing space after the number.
		Assert.Equal("100 ", Find<GUIText>("gold").text);
		Engine.Touch(Find<GUITexture>("buy"));
		// One frame after the touch, the purchase is applied: gunLevel_1 goes from 1 to 2 and gold
		// from 100 to 100 - 50 = 50.
		Engine.Frame();
		Assert.Equal(2, Game.gunLevel_1);
		Assert.Equal(50, Game.allGold);
		// The next frame loads the Shop scene again; there the level 4 button (price 90) is off
		// because only 50 gold is left.
		Engine.Frame();
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.True(Find<BtnUpgradeAct>("Gun-1 4 act").btnOff);

		// Sets the pending purchase by hand to test a price higher than the gold held: 500 against
		// 50.
		Game.upItem = "Bag";
		Game.upLevel = 1;
		Game.upPrice = 500;
		Application.LoadLevel("Buy");
		Engine.Frames(2);
		Touch("buy");
		// The refused purchase changes neither bagLevel nor gold, and the scene stays on Buy.
		Assert.Equal(0, Game.bagLevel);
		Assert.Equal(50, Game.allGold);
		Assert.Equal("Buy", Application.loadedLevelName);
	}

	[Fact]
	public void Job03_SceneButtonsAndAds()
	{
		// "Loading" gets a Loading component and "Level" gets a direct button to "End". Both are
		// created only when the matching scene loads.
		Engine.sceneBuilder = name =>
		{
			if (name == "Loading")
				Scenes.Make("loading").AddComponent<Loading>();
			if (name == "Level")
				Scenes.Button("direct", null, 0.1f, 0.1f).gameObject.AddComponent<BtnLoad>().load = "End";
		};
		Scenes.Persistent();
		BtnLoad viaLoading = Scenes.Button("viaLoading", null, 0.3f, 0.1f).gameObject.AddComponent<BtnLoad>();
		viaLoading.load = "Level";
		viaLoading.loading = "Loading";
		Scenes.Button("website", null, 0.5f, 0.1f).gameObject.AddComponent<BtnWebsite>().link = "https://example.org/game";
		Banners banners = Scenes.Make("banners").AddComponent<Banners>();
		banners.showBanner = true;
		banners.delay = 1f;

		// The banner starts hidden on the first frame and is reported shown once 55 more frames
		// have passed its 1-second delay.
		Assert.Contains("banner banner-unit hidden", Output(() => Engine.Frame()));
		Assert.Contains("banner banner-unit shown", Output(() => Engine.Frames(55)));
		Assert.Contains("OpenURL: https://example.org/game", Output(() => Touch("website")));

		// An interstitial is requested first, so the trip through the loading scene shows it
		// before moving on.
		GameObject.FindWithTag("BannersControl").GetComponent<BannersControl>().RequestInterstitial();
		// Going through "Loading" records the target in Game.loadScene, and the loading scene then
		// goes on to "Level".
		string loading = Output(() => Touch("viaLoading", 2));
		Assert.Contains("interstitial interstitial-unit shown", loading);
		Assert.Equal("Level", Game.loadScene);
		Assert.Equal("Level", Application.loadedLevelName);

		Engine.Frame();
		Touch("direct");
		Assert.Equal("End", Application.loadedLevelName);

		// With the ads controller gone, a new Loading object must still go on to the scene stored
		// in Game.loadScene ("Level") without an ad.
		UnityEngine.Object.Destroy(GameObject.FindWithTag("BannersControl"));
		Engine.Frame();
		Scenes.Make("loadingWithoutAds").AddComponent<Loading>();
		Engine.Frame();
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void Job04_SoundSetting()
	{
		Texture off = new Texture();
		Scenes.Persistent();
		GUITexture button = Scenes.Button("sound", null, 0.5f, 0.5f);
		Texture on = button.texture;
		// The button's starting texture is kept as the "on" image, and the off texture is swapped
		// in while sound is muted.
		button.gameObject.AddComponent<BtnSound>().btnOff = off;
		Engine.Frame();

		Touch("sound");
		Assert.Same(off, button.texture);
		// Muting stores settingsSound as 1 and pauses the AudioListener, and touching again stores
		// 0 and resumes it.
		Assert.Equal(1, PlayerPrefs.GetInt("settingsSound"));
		Assert.True(AudioListener.pause);
		Touch("sound");
		Assert.Same(on, button.texture);
		Assert.Equal(0, PlayerPrefs.GetInt("settingsSound"));
		Assert.False(AudioListener.pause);

		// Stores the muted setting directly and clears the pause by hand, so the next scene load
		// must pause audio again from the stored value alone.
		Game.Settings("sound", 1f);
		AudioListener.pause = false;
		Application.LoadLevel("Next");
		Engine.Frame();
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void Job05_Pause()
	{
		GameObject overlay = null;
		// Level builds the playable scene, and this callback adds a pause button whose overlay and
		// GUI root the test inspects.
		Level(() =>
		{
			BtnPause pause = Scenes.Button("pause", null, 0.5f, 0.9f).gameObject.AddComponent<BtnPause>();
			pause.InPause = overlay = Scenes.Make("inPause");
			pause.GUI = GameObject.FindWithTag("GUI");
		});
		Rect fireButton = Find<GUITexture>("GUIFire").GetScreenRect();
		// A point one unit inside the fire button's screen rect, used to try firing while paused.
		Vector2 fire = new Vector2(fireButton.x + 1f, fireButton.y + 1f);
		// Pausing shows the banner, stops time, shows the overlay, keeps the pause button usable,
		// and moves the GUI root to x = 1000 so the other controls are out of the way.
		Assert.Contains("banner banner-unit shown", Output(() => Touch("pause")));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(overlay.activeSelf);
		Assert.True(Find<GUITexture>("pause").enabled);
		Assert.Equal(1000f, GameObject.FindWithTag("GUI").transform.position.x);
		Assert.True(AudioListener.pause);
		Assert.True(Game.pause);
		Engine.Touch(fire);
		// With timeScale at 0, a fire touch and 20 frames must produce no bullets.
		Engine.Frames(20);
		Assert.Empty(Engine.FindAll<Bullet>());

		// Unpausing hides the banner and puts back timeScale 1, the hidden overlay, the GUI at x =
		// 0, and unpaused audio.
		Assert.Contains("banner banner-unit hidden", Output(() => Touch("pause")));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(overlay.activeSelf);
		Assert.Equal(0f, GameObject.FindWithTag("GUI").transform.position.x);
		Assert.False(AudioListener.pause);
		Assert.False(Game.pause);

		// With sound muted in the settings, a pause and unpause round trip must leave audio
		// paused.
		Game.settingsSound = 1;
		Touch("pause");
		Touch("pause");
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void Job06_PlayGames()
	{
		// Saved records are set before the persistent objects start, so their first frame reports
		// these values to Play Games.
		PlayerPrefs.SetInt("topScore", 300);
		PlayerPrefs.SetInt("topWave", 5);
		PlayerPrefs.SetInt("topKiller", 5);
		PlayerPrefs.SetInt("frenzyLevel", 1);
		foreach (string level in new[] { "gunLevel_1", "gunLevel_2", "gunLevel_3", "bagLevel" })
			PlayerPrefs.SetInt(level, 4);
		Scenes.Persistent();
		Scenes.Button("bestScore", null, 0.1f, 0.5f).gameObject.AddComponent<BtnDisBestScore>();
		Scenes.Button("achievements", null, 0.3f, 0.5f).gameObject.AddComponent<BtnDisAchievements>();
		Engine.Frame();

		PlayGamesPlatform games = PlayGamesPlatform.Instance;
		Assert.Equal(300, games.scores["leaderboard-score"]);
		Assert.Equal(5, games.scores["leaderboard-wave"]);
		Assert.Equal(5, games.scores["leaderboard-frenzy"]);
		// Achievements are compared after sorting, so the order in which they unlock does not
		// matter.
		Assert.Equal(new[] { "frenzy-2", "frenzy-5", "frenzy-level-1", "full-upgrade", "wave-above-1" }, games.achievements.OrderBy(a => a));

		// Setting the last-round values reports right away: score 450 replaces 300 on the
		// leaderboard, and wave 6 unlocks the wave-above-5 achievement.
		Game.lastScore = 450;
		Game.lastWave = 6;
		Assert.Equal(450, games.scores["leaderboard-score"]);
		Assert.Contains("wave-above-5", games.achievements);
		Assert.Contains("Play Games leaderboards: leaderboard-score 450", Output(() => Touch("bestScore")));
		Assert.Contains("Play Games achievements: ", Output(() => Touch("achievements")));
	}

	[Fact]
	public void Job07_PlayerMovement()
	{
		Level();
		Rigidbody2D body = Player.rigidbody2D;
		PlayerControl control = Player.GetComponent<PlayerControl>();
		// Holding left faces the player left at speed 5; holding right flips localScale.x back to
		// 1 at speed 5.
		Touch("GUILeft", 2);
		Assert.False(control.facingRight);
		Assert.Equal(-5f, body.velocity.x);
		// Velocity is cleared between checks so each assert reads only the speed set by the latest
		// input.
		body.velocity = Vector2.zero;
		Touch("GUIRight", 2);
		Assert.True(control.facingRight);
		Assert.Equal(1f, Player.transform.localScale.x);
		Assert.Equal(5f, body.velocity.x);
		body.velocity = Vector2.zero;
		// With the 1.5 speed power-up the test expects 7.3 after the first two frames of holding
		// right and 7.5 (5 × 1.5) after two more.
		Player.GetComponent<PowerUp>().PowerAdd(1.5f, 1f, 1f, 1f, 10f, null);
		Touch("GUIRight", 2);
		Assert.Equal(7.3f, body.velocity.x, 3);
		Touch("GUIRight", 2);
		Assert.Equal(7.5f, body.velocity.x, 3);

		Touch("GUIJump", 2);
		Assert.Equal(20f, body.velocity.y, 3);
		body.velocity = Vector2.zero;
		GameObject ground = GameObject.Find("ground");
		// With the ground disabled the player counts as airborne, so a jump touch must leave
		// vertical velocity at 0.
		ground.SetActive(false);
		Touch("GUIJump", 2);
		Assert.Equal(0f, body.velocity.y);
		ground.SetActive(true);

		// Switches off the private controlActive flag by reflection so that input comes from the
		// Horizontal axis and the Jump button rather than the on-screen buttons.
		typeof(GUIControl).GetField("controlActive", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(Find<GUIControl>("GUI"), false);
		Engine.Axis("Horizontal", -1f);
		Engine.Press("Jump");
		Engine.Frames(2);
		Assert.False(control.facingRight);
		Assert.True(body.velocity.x < 0f);
		Assert.Equal(20f, body.velocity.y, 3);

		// Moving the player to (4, 1) must bring the camera to x = 4 and the health bar to y = 2.5
		// after one frame.
		Player.transform.position = new Vector3(4f, 1f);
		Engine.Frame();
		Assert.Equal(4f, GameObject.FindWithTag("MainCamera").transform.position.x);
		Assert.Equal(2.5f, GameObject.FindWithTag("HealthBar").transform.position.y);
	}

	[Fact]
	public void Job08_Shooting()
	{
		// A saved gunLevel_2 of 1 sets up gun 2, which the test expects to show 8 ammo icons once
		// selected.
		PlayerPrefs.SetInt("gunLevel_2", 1);
		Level();
		Touch("changeGun_2");
		Assert.Equal(8, Icons(2));
		Player.GetComponent<PowerUp>().PowerAdd(1f, 1f, 2f, 1f, 30f, null);
		Shoot(1);
		Bullet[] bullets = Engine.FindAll<Bullet>();
		// One shot with the power-up fires three bullets, each with damage 2, force_x 7 and x
		// velocity 20, and uses one icon and one round.
		Assert.Equal(3, bullets.Length);
		Assert.All(bullets, b => Assert.Equal(2f, b.damage));
		Assert.All(bullets, b => Assert.Equal(7f, b.force_x, 3));
		Assert.All(bullets, b => Assert.Equal(20f, b.rigidbody2D.velocity.x));
		Assert.Equal(7, Icons(2));
		Assert.Equal("11", Find<GUIText>("amuText_2").text);

		Touch("GUILeft", 2);
		Shoot(1);
		Bullet[] left = Engine.FindAll<Bullet>().Where(b => b.rigidbody2D.velocity.x < 0f).ToArray();
		Assert.Equal(3, left.Length);
		// Facing left, the test expects bullets moving left with a rotation z component of 1.
		Assert.All(left, b => Assert.Equal(1f, b.transform.rotation.z));

		// Six more shots use up the icons and start a reload; 50 frames later 4 icons show.
		Shoot(6);
		Assert.Equal(0, Icons(2));
		Assert.True(Find<Gun>("gunFire_2").isReload());
		Engine.Frames(50);
		Assert.Equal(4, Icons(2));
		Shoot(4);
		Assert.Equal("0", Find<GUIText>("amuText_2").text);
		int before = Engine.FindAll<Bullet>().Length;
		Touch("GUIFire");
		// Gun 2 reads "0", yet a fire touch still adds exactly one bullet.
		Assert.Equal(before + 1, Engine.FindAll<Bullet>().Length);

		Find<Gun>("gunFire_2").AddAmount(500);
		// Adding 500 rounds shows 120, so the displayed ammo stops at 120.
		Assert.Equal("120", Find<GUIText>("amuText_2").text);
	}

	[Fact]
	public void Job09_SwitchingGuns()
	{
		ChangeGun pickup = null, emptyPickup = null;
		Level(() =>
		{
			// Two pickups for gun 3: one is collected right away and the other is used later,
			// after gun 3 has been emptied.
			pickup = Pickup<ChangeGun>("pickup");
			pickup.gunID = 3;
			emptyPickup = Pickup<ChangeGun>("emptyPickup");
			emptyPickup.gunID = 3;
		});
		GUIChangeGun slot1 = Find<GUIChangeGun>("changeGun_1"), slot2 = Find<GUIChangeGun>("changeGun_2"), slot3 = Find<GUIChangeGun>("changeGun_3");
		Assert.True(slot2.guiTexture.enabled);
		Assert.False(slot3.guiTexture.enabled);

		// Collecting the gun 3 pickup activates slot 3, swaps its GUI texture in for slot 2's, and
		// removes the pickup.
		pickup.SendMessage("OnTriggerStay2D", PlayerCollider);
		Engine.Frame();
		Assert.True(slot3.activate);
		Assert.False(slot1.activate);
		Assert.True(slot3.guiTexture.enabled);
		Assert.False(slot2.guiTexture.enabled);
		Assert.Equal(0, Count("pickup"));

		// Emptying gun 3, waiting 50 frames and firing 5 more makes slot 1 the active gun again,
		// with slot 2's texture back in place.
		Shoot(7);
		Engine.Frames(50);
		Shoot(5);
		Assert.True(slot1.activate);
		Assert.False(slot3.activate);
		Assert.True(slot2.guiTexture.enabled);
		Assert.False(slot3.guiTexture.enabled);

		// A pickup for gun 3 that is touched now plays slot 3's sound, stays in the scene, and
		// leaves slot 1 active.
		emptyPickup.SendMessage("OnTriggerStay2D", PlayerCollider);
		Engine.Frame();
		Assert.True(slot3.audio.isPlaying);
		Assert.Equal(1, Count("emptyPickup"));
		Assert.True(slot1.activate);

		// The "Gun_2" button selects slot 2. After six shots, touching slot 1 does not take the
		// selection away from slot 2.
		Engine.Press("Gun_2");
		Engine.Frame();
		Assert.True(slot2.activate);
		Shoot(6);
		Touch("changeGun_1");
		Assert.True(slot2.activate);
		Assert.False(slot1.activate);

		// With slot 2 set as the default gun, emptying it keeps slot 2 active; topping it up by 10
		// shows 6 icons after 55 frames.
		Find<GunManager>("gunManager").defaultGun = slot2;
		Engine.Frames(50);
		Shoot(6);
		Assert.True(slot2.activate);
		Find<Gun>("gunFire_2").AddAmount(10);
		Engine.Frames(55);
		Assert.Equal(6, Icons(2));
	}

	[Fact]
	public void Job10_GrenadesMinesTransmitters()
	{
		// Bag level 1 sets up the throwables for this test. The first grenade touch leaves 1
		// grenade, so 2 are held at the start.
		PlayerPrefs.SetInt("bagLevel", 1);
		Level();
		Touch("GUIGrenade");
		Assert.Equal(1, Count("grenade(Clone)"));
		Assert.Equal("1", Find<GUIText>("grenadeText").text);
		// The test expects no second grenade while the touch is held for the first 55 frames, and
		// one more after the next 55.
		Touch("GUIGrenade", 55);
		Assert.Equal(1, Count("grenade(Clone)"));
		Touch("GUIGrenade", 55);
		Assert.Equal(2, Count("grenade(Clone)"));
		// With both grenades thrown the button is disabled, and touching it throws nothing.
		Assert.False(Find<GUITexture>("GUIGrenade").enabled);
		Touch("GUIGrenade");
		Assert.Equal(2, Count("grenade(Clone)"));
		// Adding 10 grenades enables the button again but shows 6, so the stock stops at 6 at this
		// bag level.
		Find<GrenadeGen>("grenadeGen").AddGrenade(10);
		Assert.True(Find<GUITexture>("GUIGrenade").enabled);
		Assert.Equal("6", Find<GUIText>("grenadeText").text);

		Touch("GUIMine");
		Assert.Equal(1, Count("mine(Clone)"));
		Assert.Equal("1", Find<GUIText>("mineText").text);

		// Placing a transmitter leaves 1 transmitter and 0 batteries, and a second touch places
		// none.
		Touch("GUIBombs", 55);
		Assert.Equal(1, Count("transmitter(Clone)"));
		Assert.Equal("1", Find<GUIText>("transmitterText").text);
		Assert.Equal("0", Find<GUIText>("batteriesText").text);
		Touch("GUIBombs");
		Assert.Equal(1, Count("transmitter(Clone)"));
		Assert.Equal("1", Find<GUIText>("transmitterText").text);
	}

	[Fact]
	public void Job11_Pickups()
	{
		Level(() =>
		{
			AddAmmu ammo = Pickup<AddAmmu>("ammo");
			ammo.ID = new[] { 3 };
			ammo.numberAmmu = new[] { 500 };
			Pickup<AddBatteries>("batteries").number = 2;
			Pickup<AddGrenade>("grenades").number = 2;
			Pickup<AddHealth>("health");
			Pickup<AddMine>("mines").number = 1;
			AddPowerUp power = Pickup<AddPowerUp>("power");
			power.speedFactor = 2f;
			power.time = 5f;
			Pickup<AddTransmitter>("transmitters").number = 1;
		});
		string[] pickups = { "ammo", "batteries", "gold", "grenades", "health", "mines", "power", "transmitters" };
		Equipment equipment = Player.GetComponent<Equipment>();
		// With Equipment disabled, the batteries pickup is still not removed from the scene.
		equipment.enabled = false;
		GameObject.Find("batteries").SendMessage("OnTriggerEnter2D", PlayerCollider);
		Engine.Frame();
		Assert.Equal(1, equipment.batteries);
		Assert.Equal(1, Count("batteries"));

		equipment.enabled = true;
		// Health starts at 80 so the test can see the health pickup bring it to 100.
		Player.GetComponent<PlayerHealth>().health = 80f;
		foreach (string pickup in pickups)
			GameObject.Find(pickup).SendMessage("OnTriggerEnter2D", PlayerCollider);
		Engine.Frame();
		// Once every pickup is removed, each counter shows its new total. Gun 3's ammo reads 100
		// after 500 rounds were offered.
		Assert.All(pickups, p => Assert.Equal(0, Count(p)));
		Assert.Equal("100", Find<GUIText>("amuText_3").text);
		Assert.Equal("3", Find<GUIText>("batteriesText").text);
		Assert.Equal("4", Find<GUIText>("grenadeText").text);
		Assert.Equal(100f, Player.GetComponent<PlayerHealth>().health);
		Assert.Equal("3", Find<GUIText>("mineText").text);
		Assert.Equal(2f, Player.GetComponent<PowerUp>().speedFactor);
		Assert.Equal("3", Find<GUIText>("transmitterText").text);
		// Ending the round records the collected gold as 25.
		Find<WaveControl>("waveControl").EndRound();
		Assert.Equal(25, Game.lastGold);
	}

	[Fact]
	public void Job12_PowerUps()
	{
		AddPowerUp pickup = null;
		Texture info = new Texture();
		Level(() =>
		{
			pickup = Pickup<AddPowerUp>("power");
			pickup.speedFactor = 1.5f;
			pickup.bulletFactor = 2f;
			pickup.breakFireFactor = 0.5f;
			pickup.healthFactor = 0.5f;
			pickup.time = 5f;
			pickup.powerUpInfo = info;
		});
		PowerUp power = Player.GetComponent<PowerUp>();
		GUITexture shown = Find<GUITexture>("powerUpInfo");
		Assert.False(shown.enabled);
		// The power-up takes effect when the pickup is touched: the info texture is shown right
		// away and the health factor becomes 0.5.
		pickup.SendMessage("OnTriggerEnter2D", PlayerCollider);
		Assert.True(shown.enabled);
		Assert.Same(info, shown.texture);
		Assert.Equal(0.5f, power.healthFactor);

		// After the seven-frame fire touch and one more, two bullets exist, each with the doubled
		// damage of 2.
		Touch("GUIFire", 7);
		Touch("GUIFire");
		Assert.Equal(2, Engine.FindAll<Bullet>().Length);
		Assert.All(Engine.FindAll<Bullet>(), b => Assert.Equal(2f, b.damage));
		Touch("GUIRight");
		Touch("GUIRight", 2);
		// Speed reaches 7.5 (5 × 1.5) while the power-up lasts.
		Assert.Equal(7.5f, Player.rigidbody2D.velocity.x, 3);

		// Once 250 frames have covered the 5-second duration, all four factors are back to 1 and
		// the info texture is hidden.
		Engine.Frames(250);
		Assert.Equal(new[] { 1f, 1f, 1f, 1f }, new[] { power.speedFactor, power.bulletFactor, power.breakFireFactor, power.healthFactor });
		Assert.False(shown.enabled);
	}

	[Fact]
	public void Job13_PlayerDamage()
	{
		Level();
		PlayerHealth health = Player.GetComponent<PlayerHealth>();
		Transform bar = GameObject.FindWithTag("HealthBar").transform;
		GameObject bullet = Scenes.Make("enemyBullet");
		bullet.AddComponent<TakeDamage>().damage = 30f;
		bullet.AddComponent<EnemyBullet>();
		// A 30-damage enemy bullet brings health from 100 to 70, and the bar's x scale becomes
		// 1.4.
		bullet.SendMessage("OnTriggerEnter2D", PlayerCollider);
		Assert.Equal(70f, health.health);
		Assert.Equal(1.4f, bar.localScale.x, 3);
		// An EnemyBullet with no TakeDamage component leaves health unchanged.
		Scenes.Make("harmless").AddComponent<EnemyBullet>().SendMessage("OnTriggerEnter2D", PlayerCollider);
		Assert.Equal(70f, health.health);

		GameObject blast = Scenes.Make("blast");
		blast.AddComponent<TakeDamage>().damage = 40f;
		blast.AddComponent<EnemyBulletExp>();
		// Two triggers from one exploding bullet take only 40 in total (70 to 30), so this bullet
		// deals damage once.
		blast.SendMessage("OnTriggerEnter2D", PlayerCollider);
		blast.SendMessage("OnTriggerEnter2D", PlayerCollider);
		Assert.Equal(30f, health.health);

		// After this power-up a 40-damage explosion removes only 20 (30 to 10).
		Player.GetComponent<PowerUp>().PowerAdd(1f, 0.5f, 1f, 1f, 10f, null);
		GameObject explosion = Scenes.Make("explosion", null, 0f, 0f, "Explosion");
		explosion.AddComponent<TakeDamage>().damage = 40f;
		explosion.AddComponent<Explosion>();
		explosion.SendMessage("OnTriggerEnter2D", PlayerCollider);
		Assert.Equal(10f, health.health);

		// Gold earned this round is added before the fatal hit so the test can check it is banked
		// into allGold when the round ends.
		Find<WaveControl>("waveControl").GoldAdd(25);
		bullet = Scenes.Make("lastBullet");
		bullet.AddComponent<TakeDamage>().damage = 30f;
		bullet.AddComponent<EnemyBullet>().SendMessage("OnTriggerEnter2D", PlayerCollider);
		// The fatal hit clamps health and the bar at 0 and disables movement and the gun, and the
		// player touching the cleaner then leads to "End".
		Assert.Equal(0f, health.health);
		Assert.Equal(0f, bar.localScale.x);
		Assert.False(Player.GetComponent<PlayerControl>().enabled);
		Assert.False(Find<Gun>("gunFire_1").enabled);
		GameObject.Find("cleaner").SendMessage("OnTriggerEnter2D", PlayerCollider);
		Engine.Frame();
		Assert.Equal("End", Application.loadedLevelName);
		Assert.Equal(25, Game.allGold);
	}

	[Fact]
	public void Job14_Enemies()
	{
		EnemyNavigation waypoint = null;
		// SpawnOneEnemy runs this setup on the enemy prefab and level before one enemy appears,
		// adding an attack, a gun, a decay stage and a waypoint.
		Enemy enemy = SpawnOneEnemy(() =>
		{
			WaveControl waves = Find<WaveControl>("waveControl");
			waves.bonuses = new[] { Scenes.Prefab("bonus").AddComponent<Rigidbody2D>().gameObject };
			// Bonus chance 100 and flipTracking 100 make the enemy's later drop and its turn
			// toward the player show up at each check.
			waves.bonusChance = 100;
			GameObject prefab = waves.enemies[0];
			prefab.GetComponent<Enemy>().flipTracking = 100;
			prefab.AddComponent<Animator>();
			prefab.AddComponent<AudioSource>();
			EnemyAttack attack = prefab.AddComponent<EnemyAttack>();
			attack.anim = "Attack";
			attack.time = 1f;
			attack.release = Scenes.Make("release", prefab.transform, 6f, 0f).transform;
			EnemyBulletGen gun = Scenes.Make("enemyGun", prefab.transform, 0.5f, 0f).AddComponent<EnemyBulletGen>();
			gun.gameObject.AddComponent<AudioSource>();
			gun.bullet = Scenes.Prefab("enemyBullet").AddComponent<Rigidbody2D>();
			gun.release = attack.release;
			gun.time = 1f;
			EnemyDecay decay = prefab.AddComponent<EnemyDecay>();
			// One decay threshold at 1.5 HP with a helmet item; physics adds a Rigidbody2D to the
			// helmet when it comes off.
			decay.HP = new[] { 1.5f };
			decay.items = new[] { Scenes.Make("helmet", prefab.transform, 0f, 1f) };
			decay.physics = true;
			waypoint = Pickup<EnemyNavigation>("waypoint", -6f);
			waypoint.flip = true;
			waypoint.facingRight = true;
			waypoint.perFree = 100;
		});
		Assert.InRange(enemy.rigidbody2D.velocity.x, 6f, 6.7f);
		Assert.Contains("Attack", enemy.GetComponent<Animator>().triggers);
		Assert.Equal(20f, GameObject.Find("enemyBullet(Clone)").rigidbody2D.velocity.x);

		// The waypoint flips the enemy to face left. Moving the player to x = -4 turns it back
		// after one frame.
		waypoint.SendMessage("OnTriggerEnter2D", enemy.collider2D);
		Assert.False(enemy.facingRight);
		Player.transform.position = new Vector3(-4f, 0f);
		Engine.Frame();
		Assert.True(enemy.facingRight);

		Shoot(1);
		Engine.FindAll<Bullet>().Single().SendMessage("OnTriggerEnter2D", enemy.collider2D);
		// The first hit leaves 1 HP, which is below the 1.5 threshold, so the helmet is unparented
		// and has a Rigidbody2D.
		Assert.Equal(1f, enemy.HP);
		GameObject helmet = GameObject.Find("helmet");
		Assert.Null(helmet.transform.parent);
		Assert.NotNull(helmet.rigidbody2D);
		Engine.Frame();
		Shoot(1);
		Engine.FindAll<Bullet>().Single().SendMessage("OnTriggerEnter2D", enemy.collider2D);
		// The second hit kills: the body sprite becomes "dead", a death clip plays, points appear,
		// and a bonus is thrown up at 8 from the enemy's centre.
		Assert.False(enemy.Activity());
		Assert.Equal("dead", enemy.transform.Find("body").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains(Engine.FindAll<AudioSource>(), a => a.clip == enemy.deathClips[0] && a.isPlaying);
		Assert.Equal(1, Count("points(Clone)"));
		GameObject bonus = GameObject.Find("bonus(Clone)");
		Assert.Equal(enemy.center.position.x, bonus.transform.position.x);
		Assert.Equal(8f, bonus.rigidbody2D.velocity.y, 3);
		Find<WaveControl>("waveControl").EndRound();
		// One kill scores 100 for the round.
		Assert.Equal(100, Game.lastScore);
		Assert.Equal(1, Game.lastEnemies);
	}

	[Fact]
	public void Job15_BulletsAndExplosions()
	{
		Box box = null;
		// A shared explosion prefab dealing 1 enemy damage with a (4, 4) push, used by the rocket,
		// the timed bullet and the grenade below.
		GameObject explosion = Scenes.Prefab("explosion", "Explosion");
		Explosion blast = explosion.AddComponent<Explosion>();
		blast.enemyDamage = 1f;
		blast.force_x = 4f;
		blast.force_y = 4f;
		Level(() =>
		{
			box = Scenes.Make("box", null, 2f, 0f, "Box").AddComponent<Box>();
			box.gameObject.AddComponent<Rigidbody2D>();
			box.gameObject.AddComponent<BoxCollider2D>();
			box.resistance = 10f;
			Scenes.Make("destroyer", null, 10f, 0f, "BulletDestroyer").AddComponent<BoxCollider2D>();
		});
		// Sixty frames let the level's first wave appear; the test uses two of the enemies that
		// spawn.
		Engine.Frames(60);
		Enemy[] enemies = Engine.FindAll<Enemy>();
		Collider2D ground = GameObject.Find("ground").GetComponent<Collider2D>();
		Collider2D destroyer = GameObject.Find("destroyer").GetComponent<Collider2D>();

		Shoot(1);
		Engine.FindAll<Bullet>().Single().SendMessage("OnTriggerEnter2D", enemies[0].collider2D);
		// A direct bullet hit leaves 1 HP and knocks the enemy back to x velocity 3.5.
		Assert.Equal(1f, enemies[0].HP);
		Assert.Equal(3.5f, enemies[0].rigidbody2D.velocity.x, 3);
		Shoot(1);
		Engine.FindAll<Bullet>().Single().SendMessage("OnTriggerEnter2D", ground);
		Shoot(1);
		Engine.FindAll<Bullet>().Single().SendMessage("OnTriggerEnter2D", destroyer);
		Engine.Frame();
		Assert.Empty(Engine.FindAll<Bullet>());
		// Bullets hitting the enemy, the ground and the destroyer are all removed, and two hit
		// effects are spawned.
		Assert.Equal(2, Count("hit(Clone)"));

		Bullet rocket = Scenes.Make("rocket", null, 0f, 0f, "Bullet").AddComponent<Bullet>();
		rocket.explosion = explosion;
		// The rocket is set to explode on the ground and the timed bullet after 0.1 s; within six
		// frames both are gone and two explosions exist.
		rocket.groundExp = true;
		Bullet timed = Scenes.Make("timed", null, 0f, 0f, "Bullet").AddComponent<Bullet>();
		timed.explosion = explosion;
		timed.delayExp = 0.1f;
		Engine.Frame();
		rocket.SendMessage("OnTriggerEnter2D", enemies[1].collider2D);
		rocket.SendMessage("OnTriggerEnter2D", ground);
		Engine.Frames(6);
		Assert.Equal(0, Count("rocket") + Count("timed"));
		Assert.Equal(2, Count("explosion(Clone)"));

		Explosion fire = Engine.FindAll<Explosion>().First();
		fire.SendMessage("OnTriggerEnter2D", enemies[1].collider2D);
		// The same explosion triggered twice on one enemy takes only 1 HP, leaving 1.
		fire.SendMessage("OnTriggerEnter2D", enemies[1].collider2D);
		Assert.Equal(1f, enemies[1].HP);
		// An explosion kill uses the "burnt" sprite and starts the enemy's smoke.
		fire.SendMessage("OnTriggerEnter2D", enemies[0].collider2D);
		Assert.False(enemies[0].Activity());
		Assert.Equal("burnt", enemies[0].transform.Find("body").GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(enemies[0].smoke.isPlaying);
		fire.SendMessage("OnTriggerEnter2D", box.collider2D);
		// The box loses 4 resistance (10 to 6) and gets the explosion's (4, 4) velocity.
		Assert.Equal(6f, box.resistance);
		Assert.Equal(new Vector2(4f, 4f), box.rigidbody2D.velocity);

		ExplosionGen grenade = Scenes.Make("grenade").AddComponent<ExplosionGen>();
		grenade.explosion = explosion;
		Engine.Frame();
		// The ground and the already dead enemy do not set off the grenade; the living enemy does,
		// adding a third explosion.
		grenade.SendMessage("OnTriggerEnter2D", ground);
		grenade.SendMessage("OnTriggerEnter2D", enemies[0].collider2D);
		Engine.Frame();
		Assert.Equal(1, Count("grenade"));
		grenade.SendMessage("OnTriggerEnter2D", enemies[1].collider2D);
		grenade.SendMessage("OnTriggerEnter2D", box.collider2D);
		Engine.Frame();
		Assert.Equal(0, Count("grenade"));
		Assert.Equal(3, Count("explosion(Clone)"));
	}

	[Fact]
	public void Job16_WavesAndTheRound()
	{
		Level();
		Engine.Frames(60);
		Enemy[] wave1 = Engine.FindAll<Enemy>();
		Assert.Equal(2, wave1.Length);
		// Doubled damage lets one bullet kill each of the two wave-one enemies.
		Player.GetComponent<PowerUp>().PowerAdd(1f, 1f, 2f, 1f, 100f, null);
		foreach (Enemy enemy in wave1)
		{
			Shoot(1);
			Engine.FindAll<Bullet>().Single().SendMessage("OnTriggerEnter2D", enemy.collider2D);
		}
		// Eighty frames after wave one is cleared, three new enemies appear.
		Engine.Frames(80);
		Enemy[] wave2 = Engine.FindAll<Enemy>().Except(wave1).ToArray();
		Assert.Equal(3, wave2.Length);

		GameObject explosion = Scenes.Make("explosion", null, 0f, 0f, "Explosion");
		explosion.AddComponent<Explosion>().enemyDamage = 5f;
		Engine.Frame();
		// An explosion kill counts as a burn (burnEnemies 1). The cleaner removes one enemy and
		// the level's gold without counting them.
		explosion.SendMessage("OnTriggerEnter2D", wave2[0].collider2D);
		GameObject cleaner = GameObject.Find("cleaner");
		cleaner.SendMessage("OnTriggerEnter2D", wave2[1].collider2D);
		cleaner.SendMessage("OnTriggerEnter2D", GameObject.Find("gold").GetComponent<Collider2D>());
		Engine.Frame();
		Assert.Equal(0, Count("gold"));
		Assert.False(wave2[1]);

		Scenes.Make("coins", null, 3f, -1f).AddComponent<AddGold>().number = 30;
		GameObject.Find("coins").SendMessage("OnTriggerEnter2D", PlayerCollider);
		// The player touching the cleaner ends the round: it posts score 300, stops camera follow
		// and removes the health bar before "End" loads.
		Assert.Contains("Play Games: score 300 on leaderboard-score", Output(() => cleaner.SendMessage("OnTriggerEnter2D", PlayerCollider)));
		Assert.False(GameObject.FindWithTag("MainCamera").GetComponent<FollowPlayer>().enabled);
		Assert.Null(GameObject.FindWithTag("HealthBar"));
		Engine.Frame();
		Assert.Equal("End", Application.loadedLevelName);
		Assert.Null(GameObject.FindWithTag("Player"));
		// Three kills at 100 give score 300; the 30 coins are the only gold, since the cleaner
		// took the level's gold.
		Assert.Equal(new[] { 300, 2, 3, 3, 30 }, new[] { Game.lastScore, Game.lastWave, Game.lastEnemies, Game.lastKiller, Game.lastGold });
		Assert.Equal(new[] { 300, 2, 3, 3, 30 }, new[] { Game.topScore, Game.topWave, Game.topEnemies, Game.topKiller, Game.topGold });
		Assert.Equal(30, Game.allGold);
		Assert.Equal(1, Game.burnEnemies);
		Assert.Equal(1, Game.frenzyLevel);
	}

	/// <summary>
	/// Builds one damage stage for a box: two fragment pieces with an audio source, kept inactive
	/// until the box's resistance falls to res.
	/// </summary>
	static Box.BoxLevel BoxLevel(GameObject box, float res)
	{
		GameObject pieces = Scenes.Make("pieces " + res, box.transform);
		pieces.AddComponent<AudioSource>();
		for (int i = 0; i < 2; i++)
		{
			GameObject piece = Scenes.Make("piece", pieces.transform);
			piece.AddComponent<Rigidbody2D>();
			piece.AddComponent<BoxFragment>().factor_x = 1f;
		}
		pieces.SetActive(false);
		return new Box.BoxLevel { res = res, sprite = new Sprite(), fraLevel = pieces };
	}

	[Fact]
	public void Job17_Boxes()
	{
		GameObject box = Scenes.Prefab("box", "Box");
		box.AddComponent<Rigidbody2D>();
		box.AddComponent<BoxCollider2D>();
		box.AddComponent<SpriteRenderer>();
		Box prefab = box.AddComponent<Box>();
		prefab.resistance = 10f;
		prefab.bonusesTab = new[] { Scenes.Prefab("bonus").AddComponent<Rigidbody2D>().gameObject };
		prefab.boxLevels = new[] { BoxLevel(box, 6f), BoxLevel(box, 3f) };
		foreach (int number in new[] { 3, 9 })
		{
			BoxStackGen stack = Scenes.Make("stack " + number, null, 0f, number).AddComponent<BoxStackGen>();
			stack.number = number;
			for (int i = 0; i < 5; i++)
				Scenes.Make("spawner", stack.transform, i, 0f).AddComponent<Spawner>().prefab = box;
		}
		// Stack 3 fills three of its five spawners and stack 9 fills all five, so the count stops
		// at the number of spawners.
		Engine.Frames(2);
		Box[] boxes = Engine.FindAll<Box>();
		Assert.Equal(3, boxes.Where(b => b.transform.position.y == 3f).Select(b => b.transform.position.x).Distinct().Count());
		Assert.Equal(5, boxes.Where(b => b.transform.position.y == 9f).Select(b => b.transform.position.x).Distinct().Count());

		Box hit = boxes[0];
		Transform from = GameObject.Find("stack 3").transform;
		// An impact of 4 and 2 lowers resistance from 10 to 7 and pushes the box away from the
		// stack, so x velocity is positive.
		hit.Impact(4f, 2f, from);
		Assert.Equal(7f, hit.resistance);
		Assert.True(hit.rigidbody2D.velocity.x > 0f);
		Assert.False(hit.boxLevels[0].fraLevel.activeSelf);
		// Passing the 6 threshold shows stage 0's sprite, starts its fragments and sound, detaches
		// the pieces, and sets res to -100 so this stage does not trigger again.
		hit.Impact(2f, 2f, from);
		Assert.Same(hit.boxLevels[0].sprite, hit.GetComponent<SpriteRenderer>().sprite);
		Assert.True(hit.boxLevels[0].fraLevel.activeSelf);
		Assert.True(hit.boxLevels[0].fraLevel.audio.isPlaying);
		Assert.All(hit.boxLevels[0].fragments, f => Assert.Null(f.transform.parent));
		Assert.Equal(-100f, hit.boxLevels[0].res);
		// The other box still has res 6, so each box keeps its own stage values.
		Assert.Equal(6f, boxes[1].boxLevels[0].res);
		hit.Impact(4f, 4f, from);
		Assert.Same(hit.boxLevels[1].sprite, hit.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(0, Count("bonus(Clone)"));
		// The last impact spawns the bonus and disables the collider, and the box is removed
		// within 101 frames.
		hit.Impact(2f, 2f, from);
		Assert.Equal(1, Count("bonus(Clone)"));
		Assert.False(hit.collider2D.enabled);
		Engine.Frames(101);
		Assert.False(hit);
	}

	[Fact]
	public void Job18_SceneryAndLayout()
	{
		GameObject cloud = Scenes.Prefab("cloud");
		cloud.AddComponent<Animator>();
		CloudGenerator clouds = Scenes.Make("clouds").AddComponent<CloudGenerator>();
		clouds.clouds = new[] { cloud };
		clouds.time = 1f;
		clouds.delay = 0.5f;
		clouds.speed = 2f;
		GameObject parachute = Scenes.Make("parachute", null, 0f, 5f);
		parachute.AddComponent<Animator>();
		parachute.AddComponent<Parachute>();
		Scenes.Make("col", Scenes.Make("load", parachute.transform).transform);
		GameObject ground = Scenes.Make("ground", null, 0f, 0f, "Ground");
		ground.AddComponent<BoxCollider2D>();
		GUITexture sized = Scenes.Button("sized", null, 0f, 0f);
		sized.texture = new Texture(64, 32);
		sized.pixelInset = new Rect(0f, 0f, 10f, 0f);
		// GUIPixToPer scales a 64×32 texture to a 128×64 inset and font size 2 to 14 on the first
		// frame.
		sized.gameObject.AddComponent<GUIPixToPer>().texture = true;
		GUIText text = Scenes.Text("label");
		text.fontSize = 2;
		text.gameObject.AddComponent<GUIPixToPer>().text = true;
		Engine.Frame();
		Assert.Equal(new Rect(0f, 0f, 128f, 64f), sized.pixelInset);
		Assert.Equal(14, text.fontSize);

		Engine.Frames(25);
		Assert.Equal(1, Count("cloud(Clone)"));
		Assert.Equal(2f, GameObject.Find("cloud(Clone)").GetComponent<Animator>().speed);
		Assert.Same(clouds.transform, GameObject.Find("cloud(Clone)").transform.parent);
		// While paused the generator spawns no clouds; 50 frames after resuming, a second cloud
		// appears.
		clouds.pause = true;
		Engine.Frames(100);
		Assert.Equal(1, Count("cloud(Clone)"));
		clouds.pause = false;
		Engine.Frames(50);
		Assert.Equal(2, Count("cloud(Clone)"));

		GameObject load = parachute.transform.Find("load").gameObject;
		Assert.False(load.transform.Find("col").gameObject.activeSelf);
		// Two ground triggers must still land only once: the load is detached, its collider is
		// enabled, it has exactly one Rigidbody2D, and "Landed" is triggered.
		parachute.SendMessage("OnTriggerEnter2D", ground.GetComponent<Collider2D>());
		parachute.SendMessage("OnTriggerEnter2D", ground.GetComponent<Collider2D>());
		Assert.Null(load.transform.parent);
		Assert.True(load.transform.Find("col").gameObject.activeSelf);
		Assert.Single(load.GetComponents<Rigidbody2D>());
		Assert.Contains("Landed", parachute.GetComponent<Animator>().triggers);
	}
}
