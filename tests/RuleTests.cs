/*
 * Checks the single rules that the game's jobs depend on: wave sizes and the cap on zombies out,
 * zombie health and targets, bites on buildings, dawn pay, when a night ends, dying only once,
 * billing, item selection and the new-gear icons. It inherits Play, so every test starts from an
 * empty save with the random seed set. It adds helpers that spawn a zombie straight through the
 * wave manager and count pooled zombies by name.
 */
using System.Collections.Generic;
using OnePF;
using PathologicalGames;
using SIS;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, related cases together.
public class RuleTests : Play
{
	static EnemyManager Waves
	{
		get { return Find<EnemyManager>("WaveManager"); }
	}

	/// <summary>
	/// Counts only pooled zombies whose object name matches, so the wave test tallies just
	/// ZombieMale.
	/// </summary>
	static int Count(string _name)
	{
		int count = 0;
		foreach (Transform zombie in PoolManager.Pools["Enemy"])
			count += zombie.name == _name ? 1 : 0;
		return count;
	}

	/// <summary>
	/// Returns the last entry of Zombies(), which depends on the pool listing zombies in spawn
	/// order.
	/// </summary>
	static EnemyHealth Spawned(int _type, int _spawnPoint)
	{
		Waves.SpawnUnit(_type, _spawnPoint);
		return Zombies()[Zombies().Count - 1];
	}

	[Fact]
	public void WaveNSendsNZombiesThreeWavesADayAndNoMoreThanTenAreOut()
	{
		// Wave N sends N: 1 zombie at 2.1 seconds, 1+2=3 four seconds later, 3+3=6 after four
		// more.
		Do("click GameManager StartNight", "wait 2.1");
		Assert.Equal(1, Count("ZombieMale"));
		Do("wait 4");
		Assert.Equal(3, Count("ZombieMale"));
		Do("wait 4");
		Assert.Equal(6, Count("ZombieMale"));
		Assert.True(Waves.isSpawning);
		Do("wait 4");
		Assert.False(Waves.isSpawning);
		Assert.Equal(1, Waves.waveCount);

		// Twelve more spawns are asked for across points 0 to 3, yet only 10 zombies may be out.
		for (int i = 0; i < 12; i++)
			Waves.SpawnUnit(1, i % 4);
		Assert.Equal(10, PoolManager.Pools["Enemy"].Count);
	}

	[Fact]
	public void ZombieHealthGrowsWithTheDayAndAHitCostsIt()
	{
		// On day 3 a zombie starts with 40 health, so a 20-point hit leaves 20 and it lives.
		DBManager.SetPlayerData("day", new SimpleJSON.JSONData(3));
		Program.Start();
		EnemyHealth zombie = Spawned(1, 0);

		Assert.Equal(40, zombie.currentHealth);
		zombie.TakeDamage(20);
		Assert.Equal(20, zombie.currentHealth);
		Assert.False(zombie.isDead);
	}

	[Fact]
	public void AHitOrANearPlayerTurnsAZombieOnThePlayer()
	{
		EnemyHealth hurt = Spawned(1, 0);
		EnemyHealth near = Spawned(1, 2);
		// Both zombies first head for a building.
		Do("wait 2.1");
		Assert.Equal("Building", hurt.GetComponent<EnemyMovement>().target.tag);
		hurt.TakeDamage(1);
		// Placed 1.2 units along z from the origin, close enough to count as near the player.
		near.transform.position = new Vector3(0f, 0f, 1.2f);
		Do("wait 0.1");

		Assert.Equal("Player", hurt.GetComponent<EnemyMovement>().target.tag);
		// The hurt zombie chases at 3.5 and the near one at 3.
		Assert.Equal(3.5f, hurt.GetComponent<NavMeshAgent>().speed);
		Assert.True(near.GetComponent<EnemyMovement>().facePlayer);
		Assert.Equal(3f, near.GetComponent<NavMeshAgent>().speed);
	}

	[Fact]
	public void AZombieBitesABuildingOnlyWhenAtItEveryThreeSecondsAndBreaksIt()
	{
		EnemyMovement zombie = Spawned(1, 0).GetComponent<EnemyMovement>();
		WaitUntil(() => zombie.target.GetComponent<BaseHealth>() && zombie.target.GetComponent<BaseHealth>().currentHealth < 100, 30f);
		BaseHealth building = zombie.target.GetComponent<BaseHealth>();

		// When the first bite lands, the zombie is 0.1 to 1.5 units from where its path ends, that
		// is at the building.
		Assert.InRange(zombie.nav.remainingDistance, 0.1f, 1.5f);
		// Bites come every 3 seconds: still 95 at 2.9 seconds, 90 by 3.1.
		Do("wait 2.9");
		Assert.Equal(95, building.currentHealth);
		Do("wait 0.2");
		Assert.Equal(90, building.currentHealth);
		// 90 more reaches 0, so the building breaks and is hidden; further damage keeps it at 0,
		// and a new target search passes it over.
		building.TakeDamage(90);
		Assert.True(building.isBroken);
		Assert.False(building.gameObject.activeSelf);
		building.TakeDamage(5);
		Assert.Equal(0, building.currentHealth);
		zombie.FindNewTarget();
		Assert.NotEqual(building.transform, zombie.target);
	}

	[Fact]
	public void DawnPaysOnlyForStandingBuildings()
	{
		Do("click GameManager StartNight");
		Find<BaseHealth>("Farm").TakeDamage(100);
		Game.StartDay();

		Assert.Equal(26, DBManager.GetFunds("coins"));
		Assert.Equal(2, DBManager.GetPlayerData("stars").AsInt);
		Assert.Equal("broken", Text("FarmHealthText"));
		Assert.False(GameObject.Find("Ribbon"));
	}

	[Fact]
	public void TheNightEndsOnlyWhenSpawningIsDoneAndNoZombieIsLeft()
	{
		Do("click GameManager StartNight", "wait 1");
		// Health of 1000 keeps the player alive through the night.
		Find<PlayerHealth>("Player").currentHealth = 1000;
		Assert.True(Game.night);
		// Spawning has ended by now, but the night goes on while zombies are still out.
		Do("wait 13");
		Assert.False(Waves.isSpawning);
		Assert.True(Game.night);
		Find<PlayerShooting>("Gun").KillAllEnemies();
		// After every zombie is killed the night still holds at 1.4 seconds and has ended by 1.6.
		Do("wait 1.4");
		Assert.True(Game.night);
		Do("wait 0.2");
		Assert.False(Game.night);
	}

	[Fact]
	public void HitsBelowZeroKillOnlyOnce()
	{
		Do("click GameManager StartNight");
		EnemyHealth zombie = Spawned(1, 0);
		zombie.TakeDamage(100);
		// A second hit on a dead zombie adds no score, so it stays at 10.
		zombie.TakeDamage(100);
		Assert.Equal(10, ScoreManager.score);

		PlayerHealth player = Find<PlayerHealth>("Player");
		// 4 and then 1 damage take health to -1, yet the kill-all message is printed only once.
		string output = Output(() => { player.TakeDamage(4); player.TakeDamage(1); });
		Assert.Equal(1, output.Split("kill all enemies").Length - 1);
		Assert.Equal(-1, player.currentHealth);
		Assert.All(player.uiHeart, heart => Assert.False(heart.activeSelf));
	}

	[Fact]
	public void BillingAnswersUnpaidUnlessPaidAndTooFewCoinsAreRefused()
	{
		// The three outputs are checked as one text, so each message is not tied to one command;
		// with no coins the repair is refused.
		string refused = Output("click IAPManager PurchaseProduct coin_pack", "click IAPManager PurchaseProduct repair_mill",
			"click IAPManager HandleSuccessfulPurchase coin_pack");
		Assert.Contains("coin_pack failed", refused);
		Assert.Contains("no such button", refused);
		Assert.Contains("Not enough coins for repair_mill", refused);
		Assert.Equal(0, DBManager.GetFunds("coins"));

		// paymentsAccepted is static, so it is reset in finally to keep it from reaching later
		// tests.
		OpenIAB.paymentsAccepted = true;
		try
		{
			Do("click IAPManager PurchaseProduct coin_pack");
		}
		finally
		{
			OpenIAB.paymentsAccepted = false;
		}
		Assert.Equal(2500, DBManager.GetFunds("coins"));
	}

	[Fact]
	public void OnlyAnOwnedItemCanBeSelectedAndOneAGroup()
	{
		// Selecting an item that is not owned prints a message and stores no selection.
		Assert.Contains("rambo is not owned", Output("click IAPManager SelectItem rambo"));
		Assert.False(DBManager.GetAllSelected().ContainsKey("Skins"));
		DBManager.IncreaseFunds("coins", 300);
		Do("click IAPManager PurchaseProduct rambo", "click IAPManager SelectItem rambo");

		Assert.Equal("rambo", Find<Skin>("Player").models[0].GetComponent<Renderer>().material.mainTexture.name);
		// Farmer needs no purchase; selecting it replaces rambo, leaving one item in the Skins
		// group.
		Do("click IAPManager SelectItem farmer");
		Assert.Equal(new List<string> { "farmer" }, DBManager.GetAllSelected()["Skins"]);
	}

	[Fact]
	public void NewGearIsAnnouncedOnceAStep()
	{
		Game.CheckForShopUpgrades(5, 0);
		Assert.True(Game.newIcons[0].activeSelf);
		// The icons are cleared between calls so that each assert sees only what that call turned
		// on: (9, 4) turns none on, while (10, 0) and (10, 5) both do.
		foreach (GameObject icon in Game.newIcons)
			icon.SetActive(false);
		Game.CheckForShopUpgrades(9, 4);
		Assert.False(Game.newIcons[0].activeSelf);
		Game.CheckForShopUpgrades(10, 0);
		Assert.True(Game.newIcons[0].activeSelf);
		Game.newIcons[0].SetActive(false);
		Game.CheckForShopUpgrades(10, 5);
		Assert.True(Game.newIcons[0].activeSelf);
	}
}
