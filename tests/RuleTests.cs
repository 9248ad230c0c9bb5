/*
 * These tests check the limits under the game's behaviours: fuel bounds and a single lost life,
 * when a score beats the saved high score, when a reload keeps the game, and which contacts crash
 * the plane. They also cover bullet lifetime and steering, the map wrapping from 50 to 1, a bridge
 * tank holding fire once it has crossed, and vehicles held in place by the possibility. They use
 * the same Host helpers and 0.02 s frames as JobTests.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests
{
	[Fact]
	public void AnEmptyTankCostsOneLifeOnceAndFuelStaysWithinBounds()
	{
		Load("Game");
		// A hundredth of a unit drains within the second; fuel must stop at 0, and it must cost
		// exactly one life and leave one wreck.
		GameManager.fuel = 0.01f;
		Run(1);
		Assert.Equal(0, GameManager.fuel);
		Assert.Equal(3, GameManager.lives);
		Assert.True(GameManager.deadNow && !GameManager.lowFuel);
		Assert.False(Get("Player").active);
		Assert.Single(Engine.objects, o => o.name == "PlaneWreck(Clone)");
	}

	[Fact]
	public void OnlyABeatenHiScoreIsSaved()
	{
		PlayerPrefs.SetInt("playerHiScore", 5000);
		PlayerPrefs.SetInt("playerHiBridge", 9);
		Load("Game");
		GameManager.gameScore = 4000;
		GameManager.fuel = 0;
		Run(0.1f);
		Assert.Equal(5000, PlayerPrefs.GetInt("playerHiScore"));
		Assert.Equal(9, PlayerPrefs.GetInt("playerHiBridge"));
		Tap();
		GameManager.gameScore = 6000;
		// Tap respawned the plane; this time 6000 beats the saved 5000 and is written.
		GameManager.fuel = 0;
		Run(0.1f);
		Assert.Equal(6000, PlayerPrefs.GetInt("playerHiScore"));
		Assert.Equal("Hi Score : 6000", Get<GameManager>().HiScr.text);
	}

	[Fact]
	public void ALoadOutsideANewGameKeepsTheGame()
	{
		Load("Game");
		GameManager.gameScore = 700;
		Common.GameMode = Common.EGameMode.GameOver;
		Application.LoadLevel("Game");
		Run(0.1f);
		Assert.Equal(700, GameManager.gameScore);
		Assert.Equal(Common.EGameMode.GameOver, Common.GameMode);
	}

	[Fact]
	public void OnlyHazardsCrashThePlane()
	{
		Load("Game");
		var player = Get("Player");
		Tap();
		Place("Player", 0, 15);
		Run(0.5f);
		Assert.True(player.active);
		Place("Player", 2, 30);
		Run(0.1f);
		Assert.False(player.active);
		Assert.Null(Get("Vehicle"));
	}

	[Fact]
	public void BulletBendsWithSteeringStopsAtTerrainAndLivesOneSecond()
	{
		Load("Game");
		Place("FuelDepot", 0, 500);
		Tap();
		Steer(0.5f, 0);
		Run(0.1f);
		var bullet = Get("Bullet(Clone)");
		Assert.True(bullet.rigidbody.velocity == new Vector3(5, 0, 16));
		Steer(0, 0);
		Run(0.8f);
		Assert.False(bullet == null);
		// The bullet is alive after 0.9 s and gone by 1.1 s.
		Run(0.2f);
		Assert.True(bullet == null);
		// From x = -4, a bullet of radius 0.2 touches the bank once it passes x = -5.8.
		Place("Player", -4, 0);
		Tap();
		Steer(-1, 0);
		Assert.True(Until(() => Get("Bullet(Clone)") == null, 0.3f));
	}

	[Theory]
	[InlineData(49, 50)]
	[InlineData(50, 1)]
	public void DoubleHitScoresTheTankAndAdvancesOrWrapsTheMap(int map, int next)
	{
		Load("Game");
		GameManager.currentMap = map;
		// At x = -3 the tank sits inside the bridge's trigger, so one shot is expected to score
		// both.
		Place("BridgeTank", -3, 70);
		Place("Player", 0, 60);
		Run(0.1f);
		Tap();
		Assert.True(Until(() => GameManager.gameScore == 3000, 1));
		Assert.Equal(next, GameManager.currentMap);
		Run(0.02f);
		Assert.Null(Get("BridgeTank"));
		Assert.NotNull(Get("TankWreck(Clone)"));
	}

	[Fact]
	public void BridgeTankThatCrossedHoldsItsFire()
	{
		Load("Game");
		Place("BridgeTank", -3, 70);
		Place("Player", 0, 60);
		Assert.True(Until(() => Get<BridgeTankShoot>().passed, 10));
		Tap();
		Assert.True(Until(() => Get("Bridge") == null, 1));
		Run(0.02f);
		var x = Get("BridgeTank").transform.position.x;
		Run(3);
		Assert.Null(Get("Shell(Clone)"));
		Assert.Equal(x, Get("BridgeTank").transform.position.x);
	}

	[Fact]
	public void VehiclesBelowThePossibilityStayPut()
	{
		Load("Game");
		GameManager.possibility = 101;
		Place("Player", 0, 20);
		var vehicle = Get("Vehicle");
		Run(8);
		Assert.Equal(2, vehicle.transform.position.x);
		Assert.True(vehicle.transform.position.y > 0);
	}
}
