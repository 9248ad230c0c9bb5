/*
 * Each test builds a scene through Host.Load, which resets the scripts' static state and runs one
 * frame. It then steps frames of 0.02 s with Run or Until and checks the outcome in three places:
 * GameManager's static fields, objects found by name, and console text captured by Output. Clones
 * carry the suffix "(Clone)", and an object destroyed at the end of a frame drops out of
 * Engine.objects, so Get returns null for it afterwards. PlayerPrefs lives in a file, so tests
 * that read high scores set those keys first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;

// One short test for each thing the game does, through the example's scenes.
public class JobTests
{
	[Fact]
	public void MenuShowsSavedHiValuesStartsAndExits()
	{
		// These are written before Load, so the Menu scene's Control reads them.
		PlayerPrefs.SetInt("playerHiScore", 1234);
		PlayerPrefs.SetInt("playerHiBridge", 7);
		Load("Menu");
		var control = Get<Control>();
		Assert.Equal("Hi Scrore : 1234", control.HiScr.text);
		Assert.Equal("Hi Bridge : 7", control.HiBridge.text);
		control.GameStart();
		Assert.Equal("Game", Engine.level);
		Assert.NotNull(Get<GameManager>());
		// GameStart left the Game scene loaded, so the menu is rebuilt in order to reach Exit.
		Load("Menu");
		Get<Control>().Exit();
		Assert.True(Engine.quitting);
	}

	[Fact]
	public void NewGameResetsTheStateAndPlays()
	{
		Load("Game");
		GameManager.gameScore = 999;
		GameManager.lives = 1;
		GameManager.bridgeLevel = 5;
		GameManager.currentMap = 7;
		GameManager.fuel = 10;
		Common.GameMode = Common.EGameMode.GameOver;
		var output = Output();
		Get<GameManager>().NewGame();
		Run(0.02f);
		Assert.Equal(Common.EGameMode.Play, Common.GameMode);
		Assert.Equal(new[] { 0, 4, 1, 1 }, new[] { GameManager.gameScore, GameManager.lives, GameManager.bridgeLevel, GameManager.currentMap });
		Assert.True(GameManager.fuel > 99.9f);
		Assert.Contains("HideBanner", output.ToString());
		Assert.Contains("LoadInterstitialAd", output.ToString());
	}

	[Fact]
	public void AxesSteerAndAddSpeedWithPitchAndNoDrift()
	{
		Load("Game");
		var plane = Get("Player");
		Steer(1, 1);
		Run(0.5f);
		// Run(0.5f) is 25 frames at full axes; Vector3 == allows only 1e-5, so the velocity must
		// have settled at (7, 0, 7).
		Assert.True(plane.rigidbody.velocity == new Vector3(7, 0, 7));
		Assert.Equal(0.7f, plane.GetComponent<AudioSource>().pitch, 3);
		Steer(0, 0);
		Run(0.5f);
		Assert.True(plane.rigidbody.velocity == new Vector3(0, 0, 7));
		// Releasing the stick zeroes the x velocity but keeps the sideways distance already flown.
		Assert.True(plane.transform.position.x > 3);
	}

	[Fact]
	public void TapFiresABulletThatShootsTheDepot()
	{
		Load("Game");
		Tap();
		Assert.NotNull(Get("Bullet(Clone)"));
		// Starting from z = 0, the bullet must reach the depot's trigger at z = 15 within 50
		// frames.
		Assert.True(Until(() => GameManager.gameScore == 200, 1));
		Run(0.1f);
		// Removal waits for the end of a frame, hence the extra frames before this check.
		Assert.Null(Get("FuelDepot"));
		Assert.NotNull(Get("DepotWreck(Clone)"));
	}

	[Fact]
	public void FuelDrainsAndRefillsOverADepotWithItsSounds()
	{
		Load("Game");
		Run(6);
		// Six seconds have passed plus Load's frame; precision 0 rounds both values to whole units
		// before comparing.
		Assert.Equal(90, GameManager.fuel, 0);
		var depot = Get<Fuel>();
		// At the depot's centre, the player's radius of 0.5 overlaps the trigger's radius of 1.
		Place("Player", 0, 15);
		Run(0.1f);
		Assert.True(GameManager.leaking && depot.leakings.isPlaying && !depot.fully.isPlaying);
		Assert.True(Until(() => depot.fully.isPlaying, 1));
		Assert.Equal(100, GameManager.fuel);
		Assert.False(depot.leakings.isPlaying);
	}

	[Fact]
	public void LowFuelWarningLoopsOnlyWhileLow()
	{
		Load("Game");
		var warning = Get("LowFuel").GetComponent<AudioSource>();
		GameManager.fuel = 20;
		Run(0.1f);
		Assert.True(warning.isPlaying && warning.loop);
		GameManager.fuel = 60;
		Run(0.1f);
		Assert.False(warning.isPlaying);
	}

	[Fact]
	public void ShotBridgeScoresMovesTheSpawnPointAndAdvancesTheMap()
	{
		Load("Game");
		GameManager.currentMap = 49;
		// This is ten units short of the bridge at z = 70, whose trigger reaches out 6.
		Place("Player", 0, 60);
		Tap();
		Assert.True(Until(() => GameManager.gameScore == 2000, 1));
		Assert.Equal(2, GameManager.bridgeLevel);
		Assert.Equal(50, GameManager.currentMap);
		// The spawn point is expected at the bridge's own position.
		Assert.True(Get("SpawnPoint").transform.position == new Vector3(0, 0, 70));
		Run(0.02f);
		Assert.Null(Get("Bridge"));
		Assert.NotNull(Get("BridgeWreck(Clone)"));
	}

	[Fact]
	public void BridgeTankShellsTheBridgeSpotOnceTheBridgeIsGone()
	{
		Load("Game");
		Place("Player", 0, 60);
		Run(0.5f);
		Assert.Null(Get("Shell(Clone)"));
		Tap();
		Assert.True(Until(() => Get("Wave(Clone)") != null, 4));
		Assert.True(Get("Wave(Clone)").transform.position == new Vector3(0, 0, 70));
	}

	[Fact]
	public void LandTankFiresEveryTwoSecondsWithinThirteenUnits()
	{
		Load("Game");
		var shells = new System.Collections.Generic.HashSet<GameObject>();
		void Watch()
		{
			// 250 frames make 5 s. From the tank at (-8, 45), a player at z = 0 is about 45.7 away
			// and one at z = 40 about 9.4, inside 13. Firing every 2 s then gives three distinct
			// shells, and the set counts each one once.
			for (var i = 0; i < 250; i++)
			{
				Run(0.02f);
				shells.UnionWith(Engine.objects.Where(o => o.name == "Shell(Clone)"));
			}
		}
		Watch();
		Assert.Empty(shells);
		Place("Player", 0, 40);
		Watch();
		Assert.Equal(3, shells.Count);
	}

	[Fact]
	public void ShellBecomesAGrowingBlastThatDestroysAVehicle()
	{
		Load("Game");
		// A possibility above 100 keeps the vehicle where it is placed, as RuleTests also checks.
		GameManager.possibility = 101;
		Place("Vehicle", -3, 45.65f);
		Place("Player", 0, 40);
		Assert.True(Until(() => Get("Wave(Clone)") != null, 2));
		var blast = Get("Wave(Clone)").GetComponent<SphereCollider>();
		Assert.True(blast.transform.position == new Vector3(-3, 0, 45));
		Assert.True(Until(() => GameManager.gameScore == 2000, 1));
		Assert.True(blast.radius > 0.1f);
		Run(0.02f);
		Assert.Null(Get("Vehicle"));
		Assert.NotNull(Get("VehicleWreck(Clone)"));
	}

	[Fact]
	public void VehicleTurnsRoundAtTerrain()
	{
		Load("Game");
		var vehicle = Get("Vehicle");
		Place("Player", 0, 20);
		Assert.True(Until(() => vehicle.transform.localScale.x < 0, 12));
		var turnedAt = vehicle.transform.position.x;
		Assert.True(turnedAt > 4.5f);
		Run(0.5f);
		Assert.True(vehicle.transform.position.x < turnedAt);
	}

	[Fact]
	public void WreckAnimatesItsFramesAndIsRemovedAfterTwoSeconds()
	{
		Load("Game");
		var wreck = (GameObject)Object.Instantiate(Resources.Load("DepotWreck"), Vector3.zero, Quaternion.Euler(0, 0, 0));
		var frames = wreck.GetComponent<AnimObjects>().frames;
		Run(0.02f);
		var shown = wreck.GetComponent<Renderer>().material.mainTexture;
		Run(0.1f);
		Assert.Contains(shown, frames);
		Assert.NotSame(shown, wreck.GetComponent<Renderer>().material.mainTexture);
		// Instantiate gave the clone its own Material, so the template's texture is untouched.
		Assert.NotSame(shown, ((GameObject)Resources.Load("DepotWreck")).GetComponent<Renderer>().material.mainTexture);
		// By the end of this run 1.92 s have passed since the clone was made, so it is still
		// there; 0.1 s later, at 2.02 s, it must be gone.
		Run(1.8f);
		Assert.False(wreck == null);
		Run(0.1f);
		Assert.True(wreck == null);
	}

	[Fact]
	public void CrashCostsALifeTapRespawnsAndTheLastLifeSavesTheHiScore()
	{
		PlayerPrefs.SetInt("playerHiScore", 0);
		Load("Game");
		var player = Get("Player");
		GameManager.currentMap = 3;
		Steer(-1, 0);
		// Steering left, the plane meets the left bank once x passes -5.5.
		Assert.True(Until(() => !player.active, 2));
		Run(0.02f);
		Assert.Equal(3, GameManager.lives);
		Assert.NotNull(Get("PlaneWreck(Clone)"));
		Steer(0, 0);
		Tap();
		Assert.True(player.active && (player.transform.position == Vector3.zero));
		Assert.NotNull(Get("Map3(Clone)"));
		Assert.Equal(Common.EGameMode.Play, Common.GameMode);
		GameManager.lives = 1;
		GameManager.gameScore = 4321;
		// At -5.6 the plane is already past the bank's edge for its radius, so the last life ends
		// at once.
		Place("Player", -5.6f, 0);
		Run(0.1f);
		Tap();
		Assert.False(player.active);
		Assert.Equal(0, GameManager.lives);
		Load("Menu");
		Assert.Equal("Hi Scrore : 4321", Get<Control>().HiScr.text);
	}

	[Fact]
	public void HeadsUpDisplayShowsTheValues()
	{
		Load("Game");
		GameManager.gameScore = 300;
		Run(0.02f);
		var manager = Get<GameManager>();
		Assert.Equal("Score : 300", manager.score.text);
		Assert.Equal("Bridge : 1", manager.bridges.text);
		Assert.Equal("Planes : 4", manager.planes.text);
		Assert.StartsWith("Hi Score : ", manager.hiScore.text);
		Assert.Equal(GameManager.fuel, manager.fuelSlider.value);
	}

	[Fact]
	public void SoundButtonTogglesTheVolumeAndTheIcon()
	{
		Load("Game");
		var icon = Get<Sound>();
		Get<GameManager>().Sound();
		Run(0.02f);
		Assert.Equal(0, AudioListener.volume);
		Assert.Same(icon.soundOff, icon.GetComponent<Image>().sprite);
		Get<GameManager>().Sound();
		Run(0.02f);
		Assert.Equal(1, AudioListener.volume);
		Assert.Same(icon.soundOn, icon.GetComponent<Image>().sprite);
	}

	[Fact]
	public void LinkButtonsBoardsContinueAndExit()
	{
		Load("Game");
		var manager = Get<GameManager>();
		var output = Output();
		manager.RateTheGame();
		manager.MoreGames();
		manager.Facebook();
		manager.Recpect();
		manager.Wiki();
		manager.HiScores();
		var lines = output.ToString().Split('\n');
		Assert.Equal(5, lines.Count(l => l.StartsWith("OpenURL http")));
		Assert.Contains("ShowAllLeaderBoardsGUI", output.ToString());
		manager.playeer.active = false;
		manager.Continue();
		Assert.True(manager.playeer.active);
		manager.Exit();
		Assert.True(Engine.quitting);
	}
}
