/*
 * Runs each player-facing job of the game from start to finish through the Play base, whose
 * constructor clears the saved preferences, seeds the random generator with 7, starts the program
 * and releases the stick and fire button before every test. Tests set saved state through
 * DBManager, drive the scene with Do commands and frame waits, then read results back from named
 * scene objects, pools and the save. Pools, the save and the score are reached through static
 * members, and Play turns off parallel tests, so these tests run one at a time.
 */
using System.Collections.Generic;
using PathologicalGames;
using SIS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of ../shared/DESIGN.md, each from the start.
public class JobTests : Play
{
	/// <summary>
	/// Looked up again on every read instead of being cached, because a scene reload puts a new
	/// Player object in place; the dead-player test compares two reads to see that swap.
	/// </summary>
	static PlayerHealth Health
	{
		get { return Find<PlayerHealth>("Player"); }
	}

	[Fact]
	public void StartShowsTheSavedDayAndStarsAndPutsTheGearBackOn()
	{
		// The save is written before Program.Start so that the new start reads it; the Play
		// constructor has already started once from an empty save.
		DBManager.SetPlayerData("day", new SimpleJSON.JSONData(4));
		DBManager.IncrementPlayerData("stars", 9);
		DBManager.SetToPurchased("ak");
		DBManager.SetToSelected("Guns", "ak");
		Program.Start();

		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("4", Text("DayCounter"));
		Assert.Equal("9", Text("StarCounter"));
		// Selecting the ak must also change the gun's damage to 35, so the start puts the selected
		// gear's stats onto the Gun component as well as showing its model.
		Assert.Equal(35, Find<PlayerShooting>("Gun").damagePerShot);
		Assert.True(GameObject.Find("ak").activeSelf);
	}

	[Fact]
	public void NightResetsTheFarmAndSendsZombiesFromThePool()
	{
		// Each line sets up something that starting the night should undo: a damaged farm, one
		// heart left and no bombs.
		Find<BaseHealth>("Farm").TakeDamage(100);
		Health.SetHearts(1);
		Find<PlayerInventory>("Player").amtBombs = 0;
		Do("click GameManager StartNight");

		Assert.Equal("100%", Text("FarmStatus"));
		Assert.Equal("ingame", Find<AudioSource>("Music").clip.name);
		Assert.Equal(5, Find<PlayerInventory>("Player").amtBombs);
		// An object that is not found converts to false here, so this checks that the day screen
		// is gone.
		Assert.False(GameObject.Find("DayCanvas"));
		Assert.True(GameObject.Find("Heart4"));
		// The 2.1-second wait lands just after the first zombie comes out, so exactly one is out;
		// after 8 more seconds at least three must be.
		Do("wait 2.1");
		Assert.Equal(1, PoolManager.Pools["Enemy"].Count);
		Do("wait 8", "show");
		int count = PoolManager.Pools["Enemy"].Count;
		Assert.True(count >= 3);
		Assert.Equal("Zombies :" + count, Text("ZombieCount"));
	}

	[Fact]
	public void TheStickMovesAndTurnsThePlayerWhoWalks()
	{
		Transform player = GameObject.Find("Player").transform;
		// The stick is held fully right for one second; the asserts expect about 6 units moved
		// along x and the player turned to face +x.
		Do("axis Horizontal 1", "wait 1");

		Assert.InRange(player.position.x, 5.8f, 6.2f);
		Assert.InRange(player.forward.x, 0.99f, 1.01f);
		Assert.True(Find<Animator>("Player").GetBool("IsWalking"));
		// The walking flag must clear within 0.1 seconds of letting the stick go.
		Do("axis Horizontal 0", "wait 0.1");
		Assert.False(Find<Animator>("Player").GetBool("IsWalking"));
	}

	[Fact]
	public void FireKillsTheNearestZombieWhichScoresAndGoesBackToThePool()
	{
		// The wait lets the first wave put a zombie out, so Zombies()[0] exists.
		Do("click GameManager StartNight", "wait 2.1");
		EnemyHealth zombie = Zombies()[0];
		PlayerShooting gun = Find<PlayerShooting>("Gun");
		Do("down Fire1");
		// Fire1 stays held; WaitUntil allows up to 500 frames, that is 10 seconds at 50 frames a
		// second.
		WaitUntil(() => zombie.isDead, 10f);

		// Score comes in steps of 10, and more than one zombie may die while the trigger is held,
		// hence at least 10 rather than exactly 10.
		Assert.True(ScoreManager.score >= 10 && ScoreManager.score % 10 == 0);
		Assert.DoesNotContain(zombie.transform, gun.targets);
		// The dead zombie stays active for a while; 1.5 seconds later it must be inactive, back in
		// the pool.
		Do("wait 1.5");
		Assert.False(zombie.gameObject.activeSelf);
		Assert.Equal("Score: " + ScoreManager.score, Text("Score"));
	}

	[Fact]
	public void TheGrenadeLauncherBlastKillsEveryZombieNearTheHit()
	{
		// Purchase is recorded straight in DBManager, so no coins are needed; the click then
		// equips the item.
		DBManager.SetToPurchased("grenadeLauncher");
		Do("click IAPManager SelectItem grenadeLauncher");
		EnemyManager waves = Find<EnemyManager>("WaveManager");
		// Two zombies of type 1 at spawn point 0 stand close together, where one blast can reach
		// both.
		waves.SpawnUnit(1, 0);
		waves.SpawnUnit(1, 0);
		List<EnemyHealth> zombies = Zombies();
		Do("down Fire1");
		// Waits only for the first death and then requires both, so both must die by the same
		// frame.
		WaitUntil(() => zombies[0].isDead || zombies[1].isDead, 10f);

		Assert.True(zombies[0].isDead && zombies[1].isDead);
		// The shot itself does 1 damage, so the kills come from the blast.
		Assert.Equal(1, Find<PlayerShooting>("Gun").damagePerShot);
	}

	[Fact]
	public void TntLaysAMineThatAZombieSetsOff()
	{
		PlayerInventory inventory = Find<PlayerInventory>("Player");
		// TNT acts on release (up), not on press; one use leaves 4 bombs and puts the gun back in
		// the player's hand.
		Do("up TNT", "wait 0.1");

		Assert.Equal(4, inventory.amtBombs);
		Assert.False(GameObject.Find("BombModel"));
		Assert.True(GameObject.Find("Gun").activeSelf);
		Transform mine = null;
		// Keeps the last item of the explosive pool, which is the one just laid, since pools list
		// items in spawn order.
		foreach (Transform made in PoolManager.Pools["explosive"])
			mine = made;
		Assert.Equal("Mine", mine.name);
		Find<EnemyManager>("WaveManager").SpawnUnit(0, 2);
		EnemyHealth zombie = Zombies()[0];
		WaitUntil(() => zombie.isDead, 20f);
		// The mine leaving the pool shows that the zombie set it off.
		Assert.False(PoolManager.Pools["explosive"].IsSpawned(mine));
	}

	[Fact]
	public void TheBombButtonHidesAtZeroBombs()
	{
		Do("click GameManager StartNight");
		// Five releases use up every bomb; a sixth must leave the count at 0, not below.
		for (int bomb = 0; bomb < 5; bomb++)
			Do("up TNT", "wait 0.1");

		Assert.Equal(0, Find<PlayerInventory>("Player").amtBombs);
		Assert.False(GameObject.Find("TNTButton"));
		Do("up TNT", "wait 0.1");
		Assert.Equal(0, Find<PlayerInventory>("Player").amtBombs);
	}

	[Fact]
	public void ZombiesBiteTheBuildingsAndThePlayer()
	{
		EnemyManager waves = Find<EnemyManager>("WaveManager");
		waves.SpawnUnit(1, 0);
		EnemyMovement zombie = Zombies()[0].GetComponent<EnemyMovement>();
		// Waits up to 30 seconds for the zombie to target a building and bite it.
		WaitUntil(() => zombie.target.GetComponent<BaseHealth>() && zombie.target.GetComponent<BaseHealth>().currentHealth < 100, 30f);
		// One bite takes 5 points: 100 becomes 95, shown as 95%.
		Assert.Equal("95%", zombie.target.GetComponent<BaseHealth>().statusWindow.text);
		// The player still has all 4 hearts, since this zombie went for a building.
		Assert.Equal(4, Health.currentHealth);
		waves.SpawnUnit(0, 2);
		WaitUntil(() => Health.currentHealth < 4, 30f);

		// A bite on the player shakes the camera and hides the fourth heart (index 3 of four).
		Assert.True(Camera.main.GetComponent<CameraShake>().shakeTimer > 0f);
		Assert.False(Health.uiHeart[3].activeSelf);
		// One frame (0.02 seconds at 50 frames a second) later the damage image carries the flash
		// colour's red value.
		Do("wait 0.02");
		Assert.Equal(Health.flashColour.r, Health.damageImage.color.r);
	}

	[Fact]
	public void ThePlacedZombieWandersAndChasesThePlayerInFrontOfIt()
	{
		Transform wanderer = GameObject.Find("WanderingZombie").transform;
		Do("wait 1");
		// At first the placed zombie walks toward Waypoint1 at a speed of 0.5.
		Assert.Equal("Waypoint1", wanderer.GetComponent<EnemyMovement>().target.name);
		Assert.InRange(wanderer.GetComponent<NavMeshAgent>().speed, 0.49f, 0.51f);
		// The player is walked to 4 units straight ahead of the zombie, into its view; it must
		// then target the player and speed up to 0.7.
		WalkTo(wanderer.position + wanderer.forward * 4f);

		Assert.Equal("Player", wanderer.GetComponent<EnemyMovement>().target.name);
		Assert.InRange(wanderer.GetComponent<NavMeshAgent>().speed, 0.69f, 0.71f);
	}

	[Fact]
	public void WalkingOverLootAddsCoinsByDay()
	{
		// Day 2 is saved before the night, because the coins a box gives depend on the day; one
		// pickup must give 15.
		DBManager.SetPlayerData("day", new SimpleJSON.JSONData(2));
		Do("click GameManager StartNight", "down Fire1");
		// Fire is held until a loot box appears (up to 2000 frames), then let go so that no more
		// kills happen during the walk.
		WaitUntil(() => PoolManager.Pools["Loot"].Count > 0, 40f);
		Do("up Fire1");
		Transform loot = null;
		foreach (Transform box in PoolManager.Pools["Loot"])
			loot = box;
		WalkTo(loot.position);

		Assert.Equal(15, DBManager.GetFunds("coins"));
		Assert.False(loot.gameObject.activeSelf);
	}

	[Fact]
	public void DawnPaysForTheStandingBuildingsAndCountsTheDay()
	{
		DBManager.SetPlayerData("day", new SimpleJSON.JSONData(4));
		Program.Start();
		Do("click GameManager StartNight", "down Fire1");
		// Fire is held until the night is cleared and the day screen comes back, at most 60
		// seconds.
		WaitUntil(() => GameObject.Find("DayCanvas"), 60f);

		Assert.Equal("menu", Find<AudioSource>("Music").clip.name);
		// With every building standing on day 4, dawn must give 57 coins and 3 stars and move the
		// day on to 5.
		Assert.Equal(57, DBManager.GetFunds("coins"));
		Assert.Equal(3, DBManager.GetPlayerData("stars").AsInt);
		Assert.Equal(5, DBManager.GetPlayerData("day").AsInt);
		Assert.Equal("5", Text("DayCounter"));
		Assert.True(GameObject.Find("Ribbon"));
		Assert.Equal("+ 20", Text("StarMiddleText"));
		// The day's reward also unlocks the astronaut item and shows the new-skins icon.
		Assert.False(ShopManager.GetIAPItem("astronaut").locked);
		Assert.True(GameObject.Find("NewSkinsIcon"));
	}

	[Fact]
	public void AtZeroHeartsTheRoundEndsDeadAndTheSceneReloads()
	{
		Do("click GameManager StartNight");
		PlayerHealth health = Health;
		// Without firing, the zombies wear the player down; up to 6000 frames are allowed.
		WaitUntil(() => health.isDead, 120f);

		// Death stops spawning and every zombie out must be dead.
		Assert.False(Find<EnemyManager>("WaveManager").isSpawning);
		Assert.All(Zombies(), zombie => Assert.True(zombie.isDead));
		WaitUntil(() => GameObject.Find("DayCanvas"), 2f);
		Assert.Equal("dead", Text("FarmHealthText"));
		// Dying sets the saved day back to 1.
		Assert.Equal(1, DBManager.GetPlayerData("day").AsInt);
		// Up to 6 seconds for the reload, seen as a new Player object behind Health.
		WaitUntil(() => Health != health, 6f);
		Assert.Equal(4, Health.currentHealth);

		// On the reloaded scene, clicking Respawn must bring the same player object back with all
		// four hearts, without another reload.
		health = Health;
		health.TakeDamage(4);
		Do("click Player Respawn", "wait 6");
		Assert.False(health.isDead);
		Assert.False(GameObject.Find("GameOverPanel"));
		Assert.Equal(4, health.currentHealth);
		Assert.True(health.uiHeart[3].activeSelf);
		Assert.Same(health, Health);
	}

	[Fact]
	public void TheHudShowsFpsMarksZombiesOffScreenAndFollowsThePlayer()
	{
		Do("click GameManager StartNight");
		EnemyManager waves = Find<EnemyManager>("WaveManager");
		// The zombie at point 3 must show its GUITexture marker and the one at point 2 must not,
		// one frame after they spawn.
		waves.SpawnUnit(1, 3);
		waves.SpawnUnit(1, 2);
		Do("wait 0.02");
		Assert.True(Zombies()[0].GetComponentInChildren<GUITexture>().enabled);
		Assert.False(Zombies()[1].GetComponentInChildren<GUITexture>().enabled);

		Transform camera = Camera.main.transform;
		Vector3 start = camera.position;
		// One second of walking right, then two seconds standing; the FPS label must read 50.00 in
		// green, and the camera must have followed the player by about 6 units.
		Do("axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 2");
		Assert.Equal("50.00 FPS", Text("FPS"));
		Assert.Equal(Color.green, Find<Text>("FPS").color);
		Assert.InRange(camera.position.x - start.x, 5.9f, 6.1f);

		// The stick is moved away, and a new day followed by a night must put it back at x 150.
		RectTransform joystick = (RectTransform)GameObject.Find("Joystick").transform;
		joystick.anchoredPosition = new Vector2(0f, 0f);
		Game.StartDay();
		Do("click GameManager StartNight");
		Assert.Equal(150f, joystick.anchoredPosition.x);
	}

	[Fact]
	public void CoinsBuyRepairsBombsAndMedikits()
	{
		// 90 coins, and the repair plus the bomb leave 15, so together they cost 75; the medikit
		// then takes exactly the 25 added.
		DBManager.IncreaseFunds("coins", 90);
		Do("click GameManager StartNight");
		// The farm is damaged first, so the repair has something to restore.
		Find<BaseHealth>("Farm").TakeDamage(40);
		Do("click IAPManager PurchaseProduct repair_farm", "click IAPManager PurchaseProduct bomb");

		Assert.Equal("100%", Text("FarmStatus"));
		Assert.Equal(1, DBManager.GetPlayerData("bombs").AsInt);
		Assert.Equal("1", Game.bombCounterText.text);
		Assert.Equal(15, DBManager.GetFunds("coins"));
		DBManager.IncreaseFunds("coins", 25);
		Do("click IAPManager PurchaseProduct health");
		Assert.Equal(1, DBManager.GetPlayerData("medikits").AsInt);
		Assert.Equal(0, DBManager.GetFunds("coins"));
		// One frame is run so the medikit button can appear; spending the only medikit hides it
		// again.
		Do("wait 0.02");
		Assert.True(GameObject.Find("MediKitButton"));
		Do("click Player ChangeMediKitAmt -1", "wait 0.02");
		Assert.False(GameObject.Find("MediKitButton"));
	}

	[Fact]
	public void ASelectedGunIsPutOnTheShot()
	{
		DBManager.IncreaseFunds("coins", 100);
		// Selecting cape_none is stored under the Special group, apart from the gun.
		Do("click IAPManager PurchaseProduct buechse", "click IAPManager SelectItem buechse", "click IAPManager SelectItem cape_none");

		// The buechse gives 30 damage a shot and one second between shots.
		Assert.Equal(30, Find<PlayerShooting>("Gun").damagePerShot);
		Assert.Equal(1f, Find<PlayerShooting>("Gun").timeBetweenBullets);
		Assert.Equal("cape_none", DBManager.GetAllSelected()["Special"][0]);
	}

	[Fact]
	public void AdsAreCachedShownAndTheUnityVideoPaysCoins()
	{
		Do("click GameManager CheckForFreeCoinAds");
		// When ads are ready, all three badges show.
		Assert.True(Game.videoBadge.activeSelf && Game.interBadge.activeSelf && Game.unityVidBadge.activeSelf);

		// The rewarded video and the interstitial print their placement and pay nothing; their
		// badges then stay off, and the next RewardedVideo click goes to Unity Ads and pays 100.
		string shown = Output("click GameManager RewardedVideo", "click GameManager RewardedInterstitial", "click GameManager CheckForFreeCoinAds");
		Assert.Contains("rewarded video at IAP Store", shown);
		Assert.Contains("interstitial at IAP Store", shown);
		Assert.Equal(0, DBManager.GetFunds("coins"));
		Assert.False(Game.videoBadge.activeSelf || Game.interBadge.activeSelf);
		Assert.Contains("Unity Ads", Output("click GameManager RewardedVideo"));
		Assert.Equal(100, DBManager.GetFunds("coins"));
		Assert.Contains("more apps page at Main Menu", Output("click GameManager MoreApps"));
		// MoreApps and moreApps differ only in case and report different pages.
		Assert.Contains("more apps page at Home Screen", Output("click GameManager moreApps"));
		Assert.Contains("Unity Ads", Output("click GameManager UnityVideo"));
		// Starting a night makes the video and interstitial ready again.
		Do("click GameManager StartNight", "click GameManager CheckForFreeCoinAds");
		Assert.True(Game.videoBadge.activeSelf && Game.interBadge.activeSelf);
	}

	[Fact]
	public void AMedikitHealsToFullAndTheDebugButtonsResetAndLevelUp()
	{
		DBManager.SetPlayerData("medikits", new SimpleJSON.JSONData(2));
		Health.TakeDamage(3);
		// 4 hearts less 3 is 1, and healing by 5 must stop at the maximum of 4.
		Do("click Player getHeal 5", "click Player ChangeMediKitAmt -1");

		Assert.Equal(4, Health.currentHealth);
		Assert.Equal(1, DBManager.GetPlayerData("medikits").AsInt);
		// Reset clears the medikits but leaves farmer owned.
		Do("click Debug Reset");
		Assert.Equal(0, DBManager.GetPlayerData("medikits").AsInt);
		Assert.True(DBManager.isPurchased("farmer"));
		// Two level-ups from a fresh save reach level 2, which unlocks wizard but not yet yeti.
		Do("click Debug LevelUp", "click Debug LevelUp");
		Assert.Equal(2, DBManager.GetPlayerData("level").AsInt);
		Assert.False(ShopManager.GetIAPItem("wizard").locked);
		Assert.True(ShopManager.GetIAPItem("yeti").locked);
	}

	[Fact]
	public void ASecondStartBeginsOnTheSavedDay()
	{
		// Clearing the first night moves the day to 2; the new start must read it back from the
		// save file, which holds a tab-separated data_day entry.
		Do("click GameManager StartNight", "down Fire1");
		WaitUntil(() => GameObject.Find("DayCanvas"), 60f);
		Do("up Fire1");
		Program.Start();

		Assert.Equal("2", Text("DayCounter"));
		Assert.Equal(2, Find<EnemyManager>("WaveManager").currentDay);
		Assert.Contains("data_day\t2", System.IO.File.ReadAllText("playerprefs.txt"));
	}
}
