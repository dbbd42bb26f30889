// The host's part: builds the objects a scene holds, named and tagged as the scripts look them up.
// Textures, sprites and sounds are blank. The tests build their scenes with it too.
using UnityEngine;

/// <summary>
/// Each builder returns what it made, so callers chain AddComponent and set fields on the result;
/// scripts and Program find objects by the names and tags given here, such as GUIFire, changeGun_1,
/// transmitterText and GameControl.
/// </summary>
public static class Scenes
{
	public static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		// The parent is set before the local position, so x and y are offsets from the parent, or
		// world coordinates when there is none; changeGun_1 at 0, 0 under gunSlotA at 0.3, 0.9
		// under gunManager and GUI at the origin ends up at 0.3, 0.9.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	public static GameObject Prefab(string name, string tag = "Untagged")
	{
		// Built at the origin with no parent, like Make, then flagged as a prefab, so that scripts
		// copy it rather than use it, as WaveControl.Spawn instantiates the enemy prefab.
		GameObject go = Make(name, null, 0f, 0f, tag);
		go.prefab = true;
		return go;
	}

	/// <summary>A GUI element 64 pixels square at x, y (fractions of the screen).</summary>
	public static GUITexture Button(string name, Transform parent, float x, float y)
	{
		GUITexture button = Make(name, parent, x, y).AddComponent<GUITexture>();
		button.texture = new Texture();
		// By GUITexture.GetScreenRect the element starts at x times the screen width and y times
		// its height and reaches 64 pixels further; on a screen 1000 pixels wide, GUIFire at x 0.8
		// covers pixels 800 to 864 across.
		button.pixelInset = new Rect(0f, 0f, 64f, 64f);
		return button;
	}

	public static GUIText Text(string name, Transform parent = null, string text = "")
	{
		GUIText label = Make(name, parent).AddComponent<GUIText>();
		label.text = text;
		return label;
	}

	static TextCounter Counter(string name, Transform parent, int number)
	{
		// The TextCounter goes on the same object as the GUIText it writes to, and the starting
		// number becomes its text.
		return Text(name, parent, number.ToString()).gameObject.AddComponent<TextCounter>();
	}

	static StatisticsControl.gpAchievement Achievement(int number, string id)
	{
		return new StatisticsControl.gpAchievement { number = number, ID = id };
	}

	/// <summary>The first scene's persistent objects: GameControl, StatisticsControl, BannersControl.</summary>
	public static void Persistent()
	{
		Make("gameControl", null, 0f, 0f, "GameControl").AddComponent<GameControl>();

		StatisticsControl statistics = Make("statisticsControl", null, 0f, 0f, "StatisticsControl").AddComponent<StatisticsControl>();
		statistics.gpBestScore = "leaderboard-score";
		statistics.gpBestWave = "leaderboard-wave";
		statistics.gpBestFrenzy = "leaderboard-frenzy";
		statistics.gpAchWave = new[] { Achievement(1, "wave-above-1"), Achievement(5, "wave-above-5") };
		statistics.gpAchFrenzy = new[] { Achievement(2, "frenzy-2"), Achievement(5, "frenzy-5") };
		statistics.gpAchFrenzyLevel = new[] { Achievement(1, "frenzy-level-1") };
		statistics.gpAchBurn = new[] { Achievement(1, "burn-1") };
		statistics.gpFullUpgrade = "full-upgrade";

		// BannersControl.Awake keeps only the first instance in a process through its static flag,
		// so another call of Persistent adds a BannersControl that destroys itself.
		BannersControl banners = Make("bannersControl", null, 0f, 0f, "BannersControl").AddComponent<BannersControl>();
		banners.bannerID = "banner-unit";
		banners.interstitialID = "interstitial-unit";
	}

	/// <summary>
	/// A level: ground, the player with three guns and the throwables, the GUI with its buttons,
	/// counters, magazines and gun slots, the camera and health bar, waveControl with an enemy
	/// prefab and two spawn points, a Cleaner and a gold pickup.
	/// </summary>
	public static void Level()
	{
		GameObject ground = Make("ground", null, 0f, -2f, "Ground");
		// NameToLayer gives 8 for Ground; Physics2D.Linecast tests a layer against a mask by the
		// bit 1 << layer.
		ground.layer = LayerMask.NameToLayer("Ground");
		// The 200-by-1 box centred at y -2 spans y -2.5 to -1.5, so groundCheck points at y -1.6
		// under a body at y 0 lie inside it and a Linecast to them finds the ground.
		ground.AddComponent<BoxCollider2D>().size = new Vector2(200f, 1f);

		// Prefabs the scripts copy.
		GameObject hit = Prefab("hit");
		Rigidbody2D bullet = Prefab("bullet", "Bullet").AddComponent<Rigidbody2D>();
		// A trigger collider, because bullets hear of enemies through OnTriggerEnter2D, the
		// message Program sends them.
		bullet.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		Bullet bulletScript = bullet.gameObject.AddComponent<Bullet>();
		bulletScript.enemyHit = hit;
		bulletScript.notHit = hit;
		bulletScript.force_x = 5f;
		GameObject icon = Prefab("bulletIcon");
		icon.AddComponent<GUITexture>().texture = new Texture();
		icon.AddComponent<GUIBullet>();
		// One blank clip, 1 second long by its default, serves every sound field below.
		AudioClip clip = new AudioClip { name = "blank" };

		// The GUI.
		GameObject gui = Make("GUI", null, 0f, 0f, "GUI");
		gui.AddComponent<Animator>();
		GUIControl control = gui.AddComponent<GUIControl>();
		control.GUILeft = Button("GUILeft", gui.transform, 0.0f, 0f);
		control.GUIRight = Button("GUIRight", gui.transform, 0.1f, 0f);
		control.GUIJump = Button("GUIJump", gui.transform, 0.9f, 0f);
		control.GUIFire = Button("GUIFire", gui.transform, 0.8f, 0f);
		control.GUIGrenade = Button("GUIGrenade", gui.transform, 0.7f, 0f);
		control.GUIMine = Button("GUIMine", gui.transform, 0.6f, 0f);
		control.GUIBombs = Button("GUIBombs", gui.transform, 0.5f, 0f);
		// The starting texts match the counts set further down: 2 grenades, mines and transmitters
		// and 1 battery; TransmitterGen rewrites its counter only when it throws or gains
		// transmitters.
		Counter("grenadeText", gui.transform, 2);
		Counter("mineText", gui.transform, 2);
		Counter("transmitterText", gui.transform, 2);
		Counter("batteriesText", gui.transform, 1);

		GameObject player = Make("player", null, 0f, 0f, "Player");
		player.layer = LayerMask.NameToLayer("Player");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>();
		player.AddComponent<Animator>();
		player.AddComponent<PlayerControl>().jumpClips = new[] { clip };
		// PowerUp.Start hides this element until a power-up runs.
		player.AddComponent<PowerUp>().powerUpInfo = Button("powerUpInfo", gui.transform, 0.5f, 0.9f);
		player.AddComponent<PlayerHealth>();
		player.AddComponent<Equipment>().batteries = 1;
		Make("groundCheckA", player.transform, -0.3f, -1.6f);
		Make("groundCheckB", player.transform, 0.3f, -1.6f);

		// Three guns: 1 unlimited in its own slot group, 2 (three bullets a shot) and 3 sharing a
		// group where 2 is the default.
		GameObject gunManager = Make("gunManager", gui.transform, 0f, 0f, "GunManager");
		GunManager manager = gunManager.AddComponent<GunManager>();
		GameObject slotsA = Make("gunSlotA", gunManager.transform, 0.3f, 0.9f);
		GameObject slotsB = Make("gunSlotB", gunManager.transform, 0.4f, 0.9f);
		slotsA.AddComponent<GUIGunSlot>();
		slotsB.AddComponent<GUIGunSlot>();
		for (int id = 1; id <= 3; id++)
		{
			Make("gun_0" + id, player.transform, 0.5f, 0f);
			GameObject gunObject = Make("gunFire_" + id, player.transform, 0.8f, 0f);
			gunObject.AddComponent<AudioSource>();
			Gun gun = gunObject.AddComponent<Gun>();
			gun.ID = id;
			gun.bullet = bullet;
			gun.numberBullets = id == 2 ? 3 : 1;
			// Capacities come out 5, 6 and 7 for guns 1, 2 and 3.
			gun.capacity = 4 + id;
			gun.ammunition = id == 1 ? -1 : 12;
			gun.breakFire = 0.2f;
			gun.reloadTime = 1f;
			gun.capacityLevel = new[] { 2, 4, 6, 8 };
			gun.ammunitionMaxLevel = new[] { 20, 40, 60, 80 };
			gun.reloadTimeLevel = new[] { 0.2f, 0.4f, 0.6f, 0.8f };
			gun.reloadClipsLevel = new[] { clip, clip, clip, clip };

			GUIMagazine magazine = Make("magazine_" + id, gui.transform, 0.3f, 0.8f).AddComponent<GUIMagazine>();
			magazine.ID = id;
			magazine.bullet = icon;
			// Each magazine copies its gun's capacity and level table, and only gun 1's starts
			// active.
			magazine.maxAmount = gun.capacity;
			magazine.maxAmountLevel = gun.capacityLevel;
			magazine.activate = id == 1;

			// Gun 1's slot goes under gunSlotA, guns 2 and 3 under gunSlotB; gun 3 is not a
			// default slot but restores the default, while gun 2 is the default slot of its group.
			GUITexture slotTexture = Button("changeGun_" + id, (id == 1 ? slotsA : slotsB).transform, 0f, 0f);
			slotTexture.gameObject.AddComponent<AudioSource>();
			GUIChangeGun slot = slotTexture.gameObject.AddComponent<GUIChangeGun>();
			slot.ID = id;
			slot.activate = id == 1;
			slot.defaultSlot = id != 3;
			slot.restoreDefault = id == 3;
			slot.activeGun = new Texture();
			slot.inactiveGun = new Texture();
			if (id == 1)
				manager.defaultGun = slot;
			Counter("amuText_" + id, gui.transform, 0);
			Counter("amuTextShadow_" + id, gui.transform, 0);
		}

		GrenadeGen grenades = Make("grenadeGen", player.transform, 0.5f, 0.5f).AddComponent<GrenadeGen>();
		grenades.grenade = Prefab("grenade").AddComponent<Rigidbody2D>();
		grenades.number = 2;
		grenades.time = 1f;
		grenades.numberMaxLevel = new[] { 1, 2, 3, 4 };
		MineGen mines = Make("mineGen", player.transform, 0f, -0.5f).AddComponent<MineGen>();
		mines.mine = Prefab("mine").AddComponent<Rigidbody2D>();
		mines.number = 2;
		mines.time = 1f;
		TransmitterGen transmitters = Make("transmitterGen", player.transform, 0f, -0.5f).AddComponent<TransmitterGen>();
		transmitters.transmitter = Prefab("transmitter").AddComponent<Rigidbody2D>();
		transmitters.number = 2;
		transmitters.time = 1f;

		// FollowPlayer offsets: the camera stays 1 above the player and 10 back on z, and the
		// health bar stays 1.5 above.
		Make("camera", null, 0f, 0f, "MainCamera").AddComponent<FollowPlayer>().offset = new Vector3(0f, 1f, -10f);
		GameObject healthBar = Make("healthBar", null, 0f, 0f, "HealthBar");
		healthBar.AddComponent<FollowPlayer>().offset = new Vector3(0f, 1.5f);
		// PlayerHealth takes this x scale of 2 as the full width: at health 50 the bar scales to
		// 1, and at 0 to 0.
		healthBar.transform.localScale = new Vector3(2f, 0.2f, 1f);

		// The enemy: a body, a center, three ground checks and a back check.
		GameObject enemy = Prefab("enemy", "Enemy");
		enemy.layer = LayerMask.NameToLayer("Enemy");
		enemy.AddComponent<Rigidbody2D>();
		enemy.AddComponent<BoxCollider2D>();
		Enemy enemyScript = enemy.AddComponent<Enemy>();
		Make("center", enemy.transform);
		Make("groundCheckA", enemy.transform, -0.3f, -1.6f);
		Make("groundCheckB", enemy.transform, 0f, -1.6f);
		Make("groundCheckC", enemy.transform, 0.3f, -1.6f);
		// Two units behind the enemy on x.
		Make("backCheck", enemy.transform, -2f, 0f);
		Make("body", enemy.transform).AddComponent<SpriteRenderer>().sprite = new Sprite();
		enemyScript.smoke = Make("smoke", enemy.transform).AddComponent<ParticleSystem>();
		enemyScript.deadEnemy = new Sprite { name = "dead" };
		enemyScript.burntEnemy = new Sprite { name = "burnt" };
		enemyScript.deathClips = new[] { clip };
		enemyScript.hundredPointsUI = Prefab("points");

		WaveControl waves = Make("waveControl", null, 0f, 0f, "WaveControl").AddComponent<WaveControl>();
		waves.enemies = new[] { enemy };
		waves.spawnPoints = new[] { Make("spawnLeft", null, -6f, 0f).transform, Make("spawnRight", null, 6f, 0f).transform };
		// WaveControl sizes wave n at 2 + (n - 1) * 1 enemies, so 2, then 3, then 4.
		waves.enemiesWave = 2;
		waves.enemiesIncrease = 1;
		// Enemies appear every 0.5 s, the first one 0.5 s after a wave starts, at x -6 or 6 picked
		// at random.
		waves.spawnTime = 0.5f;
		// An empty array makes Spawn skip the bonus roll.
		waves.bonuses = new GameObject[0];
		waves.frenzyTime = 3f;
		// frenzyLevel is the longest frenzy divided by 2 with integer division, so 5 kills each
		// within 3 s of the one before give level 2.
		waves.frenzyKills = 2;
		waves.endScene = "End";

		// Far below the ground at y -30, with a solid collider rather than a trigger.
		GameObject cleaner = Make("cleaner", null, 0f, -30f);
		cleaner.AddComponent<BoxCollider2D>();
		cleaner.AddComponent<Cleaner>();
		GameObject gold = Make("gold", null, 3f, -1f);
		gold.AddComponent<BoxCollider2D>().isTrigger = true;
		// A trigger at x 3, y -1 that gives 25 gold.
		gold.AddComponent<AddGold>().number = 25;
	}
}
