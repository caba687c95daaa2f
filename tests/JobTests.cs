using SIS;
using UnityEngine;
using Xunit;

// One test a job of DESIGN.md, each from the start.
public class JobTests : Play
{
	[Fact]
	public void StartShowsTheSavedDayAndStarsAndPutsTheGearBackOn()
	{
		DBManager.SetPlayerData("day", new SimpleJSON.JSONData(4));
		DBManager.IncrementPlayerData("stars", 9);
		DBManager.SetToPurchased("ak");
		DBManager.SetToSelected("Guns", "ak");
		Program.Start();

		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("4", Text("DayCounter"));
		Assert.Equal("9", Text("StarCounter"));
		Assert.Equal(35, Find<PlayerShooting>("Gun").damagePerShot);
		Assert.True(GameObject.Find("ak").activeSelf);
	}
}
