// The two scenes of the build settings, built in code as the editor would have saved them: the
// objects, tags, layers and the fields a scene sets. Art and sound are blank placeholders.
using System.Collections.Generic;
using ChartboostSDK;
using CompleteProject;
using PathologicalGames;
using SIS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the builders that Program.Start adds to Engine.scenes, Loading at index 0 and Farm at
/// index 1, and the small helpers they use to create objects, colliders, pools and the shop's item
/// list.
/// </summary>
public static class Scenes
{
	// Scene 0: loads scene 1.
	public static void Loading()
	{
		// The global:: prefix is needed because inside this class a bare Loading would name this
		// method rather than the script type.
		new GameObject("Loading").AddComponent<global::Loading>();
	}

	/// <summary>
	/// With a null parent the object sits at the scene root. The position is local to the parent,
	/// and SetActive comes after parenting. With the defaults the object is active and placed at
	/// the parent's origin.
	/// </summary>
	static GameObject Make(string _name, Transform _parent, float _x = 0f, float _y = 0f, float _z = 0f, bool _active = true)
	{
		GameObject made = new GameObject(_name);
		made.transform.parent = _parent;
		made.transform.localPosition = new Vector3(_x, _y, _z);
		made.SetActive(_active);
		return made;
	}

	/// <summary>
	/// The RectTransform is passed to the constructor so the object is a UI element from the start;
	/// the cast to RectTransform for the joystick's anchoredPosition depends on it. Every object
	/// made here gets an Image and no position.
	/// </summary>
	static GameObject Ui(string _name, Transform _parent, bool _active = true)
	{
		GameObject made = new GameObject(_name, typeof(RectTransform));
		made.transform.parent = _parent;
		made.AddComponent<Image>();
		made.SetActive(_active);
		return made;
	}

	/// <summary>
	/// Labels are always active and get no Image. Program.Show prints every active Text, so these
	/// labels are what the show command reports.
	/// </summary>
	static Text Label(string _name, Transform _parent, string _text = "")
	{
		GameObject made = new GameObject(_name, typeof(RectTransform));
		made.transform.parent = _parent;
		Text label = made.AddComponent<Text>();
		label.text = _text;
		return label;
	}

	/// <summary>
	/// Makes one object per name, each with a Renderer and all at the parent's origin, in the order
	/// of _names. Skin.SetSkin sets the texture through GetComponent&lt;Renderer&gt;(), so body
	/// models need this Renderer.
	/// </summary>
	static GameObject[] Set(Transform _parent, bool _active, params string[] _names)
	{
		List<GameObject> set = new List<GameObject>();
		foreach (string name in _names)
		{
			GameObject item = Make(name, _parent, 0f, 0f, 0f, _active);
			item.AddComponent<Renderer>();
			set.Add(item);
		}
		return set.ToArray();
	}

	static AudioClip Clip(string _name)
	{
		return new AudioClip { name = _name };
	}

	/// <summary>
	/// The centre is raised 1 unit, the same height used for the capsule colliders of the zombies
	/// and the player.
	/// </summary>
	static SphereCollider Sphere(GameObject _gameObject, float _radius, bool _trigger)
	{
		SphereCollider sphere = _gameObject.AddComponent<SphereCollider>();
		sphere.center = new Vector3(0f, 1f, 0f);
		sphere.radius = _radius;
		sphere.isTrigger = _trigger;
		return sphere;
	}

	/// <summary>
	/// The building is a root object tagged "Building". Its status label is passed in, so the text
	/// can live on the HUD canvas while BaseHealth stays on the building.
	/// </summary>
	static BaseHealth Building(string _name, float _x, float _z, Text _status)
	{
		GameObject building = Make(_name, null, _x, 0f, _z);
		building.tag = "Building";
		building.AddComponent<AudioSource>();
		BaseHealth health = building.AddComponent<BaseHealth>();
		health.statusWindow = _status;
		return health;
	}

	/// <summary>
	/// The zombie is created inactive, so its scripts do not update while it sits in the scene. It
	/// gets a solid capsule and a 0.8 trigger sphere, and its Indicator child's ObjectLabel points
	/// back to the zombie's transform and EnemyHealth.
	/// </summary>
	static GameObject Zombie(string _name, EnemyMovement.EnemyType _type, GameObject _lootBox)
	{
		GameObject zombie = Make(_name, null, 0f, 0f, 0f, false);
		zombie.tag = "Enemy";
		zombie.AddComponent<Animator>();
		zombie.AddComponent<AudioSource>();
		CapsuleCollider body = zombie.AddComponent<CapsuleCollider>();
		body.center = new Vector3(0f, 1f, 0f);
		Sphere(zombie, 0.8f, true);
		zombie.AddComponent<NavMeshAgent>().stoppingDistance = 1.2f;
		zombie.AddComponent<ParticleSystem>();
		zombie.AddComponent<ToonCharacterController>();
		EnemyHealth health = zombie.AddComponent<EnemyHealth>();
		health.deathClip = new AudioClip[] { Clip("zombieDeath") };
		health.hitClip = new AudioClip[] { Clip("zombieHit") };
		health.enemy_LootBox = _lootBox;
		zombie.AddComponent<EnemyMovement>().type = _type;
		zombie.AddComponent<EnemyAttack>().attackDamage = 1;
		GameObject indicator = Make("Indicator", zombie.transform);
		indicator.AddComponent<GUITexture>();
		ObjectLabel label = indicator.AddComponent<ObjectLabel>();
		label.target = zombie.transform;
		label.enemyHealth = health;
		return zombie;
	}

	/// <summary>
	/// A radius of 0 skips the collider, as for the two blast effects. For example,
	/// Pooled("LootBox", 0.5f) gets a 0.5 trigger sphere centred 1 unit up and starts inactive.
	/// </summary>
	static GameObject Pooled(string _name, float _radius, bool _active = false)
	{
		GameObject pooled = Make(_name, null, 0f, 0f, 0f, _active);
		if (_radius > 0f)
			Sphere(pooled, _radius, true);
		pooled.AddComponent<ParticleSystem>();
		return pooled;
	}

	static void Pool(string _name)
	{
		// For example, Pool("Enemy") makes an object named "EnemyPool" whose SpawnPool has
		// poolName "Enemy". PoolManager.Pools is keyed by that name, so the spelling and case must
		// match wherever a pool is looked up.
		Make(_name + "Pool", null).AddComponent<SpawnPool>().poolName = _name;
	}

	// Scene 1: the farm by night and day.
	public static void Farm()
	{
		// The canvases
		Transform hud = Ui("HUDCanvas", null, false).transform;
		// This animator is also given to EnemyManager as uiAnimator.
		Animator hudAnimator = hud.gameObject.AddComponent<Animator>();
		// PlayerHealth.uiHeart gets these four in order. Program.Show counts the ones that are
		// active.
		GameObject[] hearts = { Ui("Heart1", hud), Ui("Heart2", hud), Ui("Heart3", hud), Ui("Heart4", hud) };
		Label("Score", hud).gameObject.AddComponent<ScoreManager>();
		Text zombieCount = Label("ZombieCount", hud);
		Label("FPS", hud).gameObject.AddComponent<HUDFPS>();
		Text splash = Label("SplashLabel", hud);
		GameObject damageImage = Ui("DamageImage", hud);
		// The damage overlay starts fully transparent.
		damageImage.GetComponent<Image>().color = Color.clear;
		GameObject slider = Ui("HealthSlider", hud);
		// The controller canvas starts hidden like the HUD. Of the top-level canvases, only
		// DayCanvas and GameOverCanvas start active.
		Transform controller = Ui("ControllerCanvas", null, false).transform;
		GameObject joystick = Ui("Joystick", controller);
		((RectTransform)joystick.transform).anchoredPosition = new Vector2(150f, 150f);
		joystick.AddComponent<ForceControllerPos>();
		Ui("FireButton", controller);
		// The TNT and medikit buttons are handed to PlayerMovement.buttonBombs and
		// PlayerInventory.mediKitsButton further down.
		GameObject tntButton = Ui("TNTButton", controller);
		GameObject mediKitButton = Ui("MediKitButton", controller);
		Transform day = Ui("DayCanvas", null).transform;
		Text dayCounter = Label("DayCounter", day);
		Text starCounter = Label("StarCounter", day);
		Text bombCounter = Label("BombCounter", day);
		UpdateFunds funds = Label("Coins", day).gameObject.AddComponent<UpdateFunds>();
		// RewardCanvas is a hidden child of DayCanvas, so its stars, coins and health texts stay
		// hidden as one group until it is activated.
		Transform reward = Ui("RewardCanvas", day, false).transform;
		Transform gameOver = Ui("GameOverCanvas", null).transform;
		GameOverManager gameOverManager = gameOver.gameObject.AddComponent<GameOverManager>();
		gameOver.gameObject.AddComponent<Animator>();

		// The world
		GameObject player = Make("Player", null);
		player.tag = "Player";
		// The camera sits 15 up and 12 back, pitched 50 degrees down at the origin.
		GameObject camera = Make("Main Camera", null, 0f, 15f, -12f);
		camera.tag = "MainCamera";
		camera.transform.localRotation = Quaternion.Euler(new Vector3(50f, 0f, 0f));
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFollow>().target = player.transform;
		camera.AddComponent<CameraShake>();
		// One inactive loot box is shared as enemy_LootBox by all three zombie templates.
		GameObject lootBox = Pooled("LootBox", 0.5f);
		lootBox.AddComponent<SIS.LootBox>();
		GameObject earthBlast = Pooled("EarthBlast", 0f);
		GameObject grenadeBlast = Pooled("GrenadeBlast", 0f);
		// The mine is the player's bombPrefab, and its Landmine refers to the EarthBlast effect.
		GameObject mine = Pooled("Mine", 0.5f);
		mine.AddComponent<Landmine>().earthParticle = earthBlast;
		Pool("Enemy");
		Pool("Loot");
		Pool("explosive");

		player.AddComponent<Rigidbody>();
		Animator playerAnimator = player.AddComponent<Animator>();
		playerAnimator.AddEvent("Bomb", "changeObjBombAnim", "start");
		playerAnimator.AddEvent("Bomb", "TNT");
		playerAnimator.AddEvent("Bomb", "changeObjBombAnim", "end");
		player.AddComponent<AudioSource>();
		player.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
		// The gun sits 0.5 up and 0.6 in front of the player. Skin.Awake finds PlayerShooting with
		// GetComponentInChildren, which reaches this child, and the weapon models below are placed
		// under it.
		GameObject gun = Make("Gun", player.transform, 0f, 0.5f, 0.6f);
		PlayerShooting shooting = gun.AddComponent<PlayerShooting>();
		gun.AddComponent<ParticleSystem>();
		gun.AddComponent<LineRenderer>();
		gun.AddComponent<AudioSource>();
		shooting.simpleGunClip = Clip("buechse");
		shooting.shotGunClip = Clip("shotgun");
		shooting.akGunClip = Clip("ak");
		shooting.miniGunClip = Clip("minigun");
		shooting.grenGunClip = Clip("grenadeLauncher");
		shooting.grenadeParticle = grenadeBlast;
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		health.uiHeart = hearts;
		health.damageImage = damageImage.GetComponent<Image>();
		health.healthSlider = slider.AddComponent<Slider>();
		health.deathClip = Clip("playerDeath");
		// The game-over panel is a child of GameOverCanvas, so it shows only while that canvas is
		// active.
		health.gameOverscreen = Make("GameOverPanel", gameOver);
		gameOverManager.playerHealth = health;
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.bombPrefab = mine;
		movement.bombAnimObj = Make("BombModel", player.transform, 0f, 0f, 0f, false);
		movement.weaponObj = gun;
		movement.buttonBombs = tntButton;
		PlayerInventory inventory = player.AddComponent<PlayerInventory>();
		inventory.mediKitsButton = mediKitButton;
		Skin skin = player.AddComponent<Skin>();
		// Skin shows items by object name, so these names must equal the ids that the shop's items
		// and Skin calls use.
		skin.models = Set(player.transform, false, "male", "femalePigTail", "femaleDoublePigTail", "santa", "pumkin", "wizard");
		// Every model is created hidden, and "male" is switched on here so that exactly one body
		// shows at load.
		skin.models[0].SetActive(true);
		skin.capes = Set(player.transform, false, "superHeroCape", "vampireCape");
		skin.hats = Set(player.transform, false, "farmerHat", "bunnyHat", "pirateHat", "bandana", "sunglasses", "crown", "dragonMaskGreen", "dragonMaskRed");
		skin.weapons = Set(gun.transform, false, "buechse", "shotgun", "ak", "minigun", "grenadeLauncher");
		List<Texture2D> textures = new List<Texture2D>();
		// These 20 texture names are the same set as the 20 ids in the catalogue's Skins group,
		// which SetSkin matches by name.
		foreach (string name in new[] { "farmer", "rambo", "pink", "archerGirl", "astronaut", "cop", "convict", "elf", "fireFighter", "knight", "ninja", "pirate", "roboter", "teacher", "mumy", "pumki", "skelly", "swampy", "yeti", "wizard" })
			textures.Add(new Texture2D { name = name });
		skin.skinTextures = textures.ToArray();

		GameObject waveManager = Make("WaveManager", null);
		EnemyManager enemyManager = waveManager.AddComponent<EnemyManager>();
		enemyManager.playerHealth = health;
		// Only the pumpkin template has the Boss type; the male and female templates use Zombie.
		enemyManager.enemy_special = Zombie("ZombiePumpkin", EnemyMovement.EnemyType.Boss, lootBox);
		enemyManager.enemy_zombieM = Zombie("ZombieMale", EnemyMovement.EnemyType.Zombie, lootBox);
		enemyManager.enemy_zombieF = Zombie("ZombieFemale", EnemyMovement.EnemyType.Zombie, lootBox);
		// There are four spawn points, 15 units from the origin on each axis.
		enemyManager.spawnPoints = new[] { Make("SpawnEast", null, 15f).transform, Make("SpawnWest", null, -15f).transform, Make("SpawnNorth", null, 0f, 0f, 15f).transform, Make("SpawnSouth", null, 0f, 0f, -15f).transform };
		enemyManager.wavesPerDay = 3;
		enemyManager.uiAnimator = hudAnimator;
		enemyManager.splashLabel = splash;
		// ChildCount is given the WaveManager's transform and writes into the ZombieCount label.
		ChildCount childCount = zombieCount.gameObject.AddComponent<ChildCount>();
		childCount.waveManager = waveManager.transform;
		childCount.zombyCount = zombieCount;

		// A zombie placed in the scene that wanders between its waypoints.
		GameObject wanderer = Make("WanderingZombie", null, 20f, 0f, 20f);
		// Unlike the templates, this zombie is active at load and stops 0.5 from a target.
		wanderer.AddComponent<NavMeshAgent>().stoppingDistance = 0.5f;
		wanderer.AddComponent<EnemyHealth>();
		EnemyAI ai = wanderer.AddComponent<EnemyAI>();
		ai.player = player;
		// The waypoints form a triangle around the zombie's start at (20, 20): (17, 17), (23, 17)
		// and (20, 24).
		ai.zielPunkte = new[] { Make("Waypoint1", null, 17f, 0f, 17f).transform, Make("Waypoint2", null, 23f, 0f, 17f).transform, Make("Waypoint3", null, 20f, 0f, 24f).transform };
		wanderer.AddComponent<EnemyMovement>().target = ai.zielPunkte[0];

		GameObject music = Make("Music", null);
		AudioClip menuClip = Clip("menu");
		// The source starts with the same clip instance that MusicManager holds as menuClip.
		music.AddComponent<AudioSource>().clip = menuClip;
		MusicManager musicManager = music.AddComponent<MusicManager>();
		musicManager.menuClip = menuClip;
		musicManager.ingameClip = Clip("ingame");

		// The name matters: Program's click command finds the target object by name with
		// GameObject.Find, and its button list begins with "GameManager". The same holds for
		// "Player", "IAPManager" and "Debug".
		GameObject gameManagerObject = Make("GameManager", null);
		GameManager gameManager = gameManagerObject.AddComponent<GameManager>();
		gameManagerObject.AddComponent<ChartboostFunctions>();
		// EnemyManager and GameManager refer to each other, so both are wired once both exist.
		enemyManager.gameManager = gameManager;
		gameManager.enemyManager = enemyManager;
		gameManager.playerInventory = inventory;
		gameManager.hudCanvas = hud.gameObject;
		gameManager.dayCanvas = day.gameObject;
		gameManager.controllerCanvas = controller.gameObject;
		// The buildings stand at (-5, 4), (5, 4) and (0, -6). Each status label starts at "100%".
		gameManager.farmHealth = Building("Farm", -5f, 4f, Label("FarmStatus", hud, "100%"));
		gameManager.towerHealth = Building("Tower", 5f, 4f, Label("TowerStatus", hud, "100%"));
		gameManager.millHealth = Building("Mill", 0f, -6f, Label("MillStatus", hud, "100%"));
		// These health texts are children of the reward canvas, not the HUD.
		gameManager.farmHealthText = Label("FarmHealthText", reward);
		gameManager.towerHealthText = Label("TowerHealthText", reward);
		gameManager.millHealthText = Label("MillHealthText", reward);
		gameManager.dayCounterText = dayCounter;
		gameManager.starCounterText = starCounter;
		gameManager.bombCounterText = bombCounter;
		gameManager.itemsCanvas = Ui("ItemsCanvas", day, false);
		gameManager.skinsCanvas = Ui("SkinsCanvas", day, false);
		gameManager.extraCanvas = Ui("ExtraCanvas", day, false);
		gameManager.gunsCanvas = Ui("GunsCanvas", day, false);
		gameManager.videoBadge = Ui("VideoBadge", day, false);
		gameManager.interBadge = Ui("InterBadge", day, false);
		gameManager.unityVidBadge = Ui("UnityVideoBadge", day, false);
		gameManager.updateFunds = funds;
		gameManager.rewardCanvas = reward.gameObject;
		gameManager.leftStar = Ui("LeftStar", reward);
		gameManager.middleStar = Ui("MiddleStar", reward);
		gameManager.rightStar = Ui("RightStar", reward);
		gameManager.ribbon = Ui("Ribbon", reward);
		gameManager.starLeftText = Label("StarLeftText", reward);
		gameManager.starMiddleText = Label("StarMiddleText", reward);
		gameManager.starRightText = Label("StarRightText", reward);
		gameManager.coinsLeft = Ui("CoinsLeft", reward);
		gameManager.coinsMiddle = Ui("CoinsMiddle", reward);
		gameManager.coinsRight = Ui("CoinsRight", reward);
		gameManager.musicManager = musicManager;
		// The order is items, skins, then guns.
		gameManager.newIcons = new[] { Ui("NewItemsIcon", day, false), Ui("NewSkinsIcon", day, false), Ui("NewGunsIcon", day, false) };
		gameManager.skin = skin;

		// The shop and its catalogue
		GameObject shop = Make("IAPManager", null);
		// All four shop scripts share one object, so a click of "IAPManager PurchaseProduct"
		// reaches IAPManager.PurchaseProduct by SendMessage. The catalogue is assigned right after
		// AddComponent, before any Start, so DBManager.Start's Init finds the items.
		shop.AddComponent<DBManager>();
		shop.AddComponent<ShopManager>().items = Catalogue();
		shop.AddComponent<IAPManager>();
		shop.AddComponent<IAPListener>().debug = true;

		// This object is the target of the "Debug Reset" and "Debug LevelUp" clicks.
		Make("Debug", null).AddComponent<DebugCalls>();
	}

	/// <summary>
	/// DBManager.Init marks every nonConsumableVirtual item priced 0 as purchased. In this list
	/// that means "farmer" and "cape_none", so a new save owns the farmer skin and no cape. The
	/// real-money items also have price 0, but IAPManager sends them to OpenIAB without reading the
	/// price.
	/// </summary>
	static List<IAPItem> Catalogue()
	{
		List<IAPItem> items = new List<IAPItem>();
		foreach (string id in new[] { "coins", "coin_pack", "big_coin_pack", "huge_coin_pack", "restore" })
			items.Add(new IAPItem(id, IAPType.consumable, "Coins", 0));
		items.Add(new IAPItem("no_ads", IAPType.nonConsumable, "Extras", 0));
		items.Add(new IAPItem("abo_monthly", IAPType.subscription, "Extras", 0));
		foreach (string id in new[] { "repair_farm", "repair_tower", "repair_mill" })
			items.Add(new IAPItem(id, IAPType.consumableVirtual, "Items", 50));
		items.Add(new IAPItem("bomb", IAPType.consumableVirtual, "Items", 25));
		items.Add(new IAPItem("health", IAPType.consumableVirtual, "Items", 40));
		items.Add(new IAPItem("farmer", IAPType.nonConsumableVirtual, "Skins", 0));
		foreach (string id in new[] { "rambo", "pink", "archerGirl", "cop", "convict", "fireFighter", "pirate", "teacher" })
			items.Add(new IAPItem(id, IAPType.nonConsumableVirtual, "Skins", 300));
		// Giving a requirement key makes the IAPItem constructor set locked, and PurchaseProduct
		// refuses locked items. For example, astronaut costs 500 coins and cannot be bought at
		// start, whatever the player's coins.
		items.Add(new IAPItem("astronaut", IAPType.nonConsumableVirtual, "Skins", 500, "day", 5));
		items.Add(new IAPItem("elf", IAPType.nonConsumableVirtual, "Skins", 500, "day", 10));
		items.Add(new IAPItem("roboter", IAPType.nonConsumableVirtual, "Skins", 800, "day", 15));
		items.Add(new IAPItem("mumy", IAPType.nonConsumableVirtual, "Skins", 500, "day", 20));
		items.Add(new IAPItem("skelly", IAPType.nonConsumableVirtual, "Skins", 700, "day", 25));
		items.Add(new IAPItem("knight", IAPType.nonConsumableVirtual, "Skins", 600, "stars", 10));
		items.Add(new IAPItem("ninja", IAPType.nonConsumableVirtual, "Skins", 600, "stars", 15));
		items.Add(new IAPItem("pumki", IAPType.nonConsumableVirtual, "Skins", 500, "stars", 20));
		items.Add(new IAPItem("swampy", IAPType.nonConsumableVirtual, "Skins", 700, "stars", 30));
		items.Add(new IAPItem("yeti", IAPType.nonConsumableVirtual, "Skins", 800, "level", 3));
		items.Add(new IAPItem("wizard", IAPType.nonConsumableVirtual, "Skins", 1000, "level", 2));
		items.Add(new IAPItem("cape_none", IAPType.nonConsumableVirtual, "Special", 0));
		items.Add(new IAPItem("superHeroCape", IAPType.nonConsumableVirtual, "Special", 400));
		items.Add(new IAPItem("vampireCape", IAPType.nonConsumableVirtual, "Special", 400, "day", 5));
		foreach (string id in new[] { "farmerHat", "bunnyHat", "pirateHat", "bandana", "sunglasses" })
			items.Add(new IAPItem(id, IAPType.nonConsumableVirtual, "Special", 150));
		items.Add(new IAPItem("dragonMaskGreen", IAPType.nonConsumableVirtual, "Special", 500, "day", 10));
		items.Add(new IAPItem("dragonMaskRed", IAPType.nonConsumableVirtual, "Special", 500, "day", 15));
		items.Add(new IAPItem("crown", IAPType.nonConsumableVirtual, "Special", 1000, "stars", 25));
		// This gun has no requirement. With 100 coins, PurchaseProduct passes the lock and funds
		// checks, leaves 0 coins and marks buechse purchased.
		items.Add(new IAPItem("buechse", IAPType.nonConsumableVirtual, "Guns", 100));
		items.Add(new IAPItem("shotgun", IAPType.nonConsumableVirtual, "Guns", 300, "day", 2));
		items.Add(new IAPItem("ak", IAPType.nonConsumableVirtual, "Guns", 500, "day", 5));
		items.Add(new IAPItem("minigun", IAPType.nonConsumableVirtual, "Guns", 1000, "day", 10));
		items.Add(new IAPItem("grenadeLauncher", IAPType.nonConsumableVirtual, "Guns", 1500, "stars", 15));
		return items;
	}
}
