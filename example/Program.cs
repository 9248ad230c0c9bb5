// The engine host's part: the Menu and Game scenes as the editor holds them, input from typed
// commands, and frames. Missing art (textures, sprites, clips) is a blank placeholder.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Must run before Application.LoadLevel: Engine.Load looks the name up here, and for a name
	/// with no entry it clears the old scene and builds nothing.
	/// </summary>
	public static void Register()
	{
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Game"] = Game;
	}

	/// <summary>
	/// The Menu scene holds only a Control script and the two labels that the tests read back as
	/// the saved high score and bridge.
	/// </summary>
	static void Menu()
	{
		var control = new GameObject("Control").AddComponent<Control>();
		control.HiScr = Label("HiScr");
		control.HiBridge = Label("HiBridge");
	}

	static Text Label(string name) { return new GameObject(name).AddComponent<Text>(); }
	/// <summary>
	/// Each frame is a distinct empty Texture, so a change of frame shows up as a change of
	/// reference.
	/// </summary>
	static Texture[] Blank(int frames) { return Enumerable.Range(0, frames).Select(i => new Texture()).ToArray(); }

	// A scene object at (x, 0, z), with a sphere collider where radius > 0.
	static GameObject Place(string name, float x, float z, string tag = "Untagged", float radius = 0, bool trigger = false)
	{
		var placed = new GameObject(name) { tag = tag };
		placed.transform.position = new Vector3(x, 0, z);
		// Without a collider the object never takes part in a contact, since Engine.Step pairs
		// only SphereColliders.
		if ((radius > 0))
		{
			var collider = placed.AddComponent<SphereCollider>();
			collider.radius = radius;
			collider.isTrigger = trigger;
		}
		return placed;
	}

	static GameObject Asset(GameObject asset)
	{
		// Taking the template out of Engine.objects keeps it out of Start, Update and collisions;
		// copies come from Instantiate, or from Resources.Load by this name.
		Engine.AddAsset(asset.name, asset);
		return asset;
	}

	static GameObject Wreck(string name)
	{
		var wreck = new GameObject(name);
		wreck.AddComponent<Renderer>();
		wreck.AddComponent<AnimObjects>().frames = Blank(4);
		wreck.AddComponent<Destroy>();
		return Asset(wreck);
	}

	static void Game()
	{
		for (var i = 1; i <= GameManager.mapCount; i++) Asset(new GameObject("Map" + i));
		var bullet = Place("Bullet", 0, 0, "Fire", 0.2f);
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<Bullet>();
		var wave = Place("Wave", 0, 0, "Wave", 0.03f);
		wave.AddComponent<Renderer>();
		var blast = wave.AddComponent<Wave>();
		// The collider is the wave's own, so Instantiate points each clone's bombCollider at that
		// clone's collider.
		blast.bombCollider = wave.GetComponent<SphereCollider>();
		blast.frames = Blank(6);
		var shell = Place("Shell", 0, 0, "Bomb", 0.1f);
		// The wave is a separate asset and not a component of the shell, so every shell clone
		// keeps pointing at the one wave template.
		shell.AddComponent<Bomb>().wave = Asset(wave);

		var spawn = Place("SpawnPoint", 0, 0);
		var player = Place("Player", 0, 0, "Player", 0.5f);
		player.AddComponent<AudioSource>();
		player.AddComponent<Rigidbody>();
		var plane = player.AddComponent<Plane>();
		plane.bullet = Asset(bullet);
		plane.firePoint = player.transform;

		var manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.playeer = player;
		manager.spawnPoint = spawn.transform;
		manager.wreck = Wreck("PlaneWreck");
		manager.score = Label("Score");
		manager.bridges = Label("Bridges");
		manager.planes = Label("Planes");
		manager.hiScore = Label("HiScore");
		manager.hiBridge = Label("HiBridgeValue");
		manager.HiScr = Label("HiScr");
		manager.HiBridge = Label("HiBridge");
		manager.fuelSlider = new GameObject("FuelSlider").AddComponent<Slider>();
		var warning = new GameObject("LowFuel");
		warning.AddComponent<AudioSource>();
		warning.AddComponent<LowFuel>().lowFuel = new AudioClip();
		var icon = new GameObject("SoundIcon");
		icon.AddComponent<Image>();
		var sound = icon.AddComponent<Sound>();
		sound.soundOn = new Sprite();
		sound.soundOff = new Sprite();

		// River banks: spheres so large that their edges run almost straight at x = -6 and 6.
		Place("LeftBank", -10006, 0, "Terrain", 10000);
		// With the player's radius of 0.5, contact starts once x passes 5.5 or -5.5: at x = 5.5
		// the centres are 10000.5 apart, which is the sum of the radii.
		Place("RightBank", 10006, 0, "Terrain", 10000);
		var depot = Place("FuelDepot", 0, 15, "Fuel", 1, true);
		depot.AddComponent<AudioSource>();
		depot.AddComponent<AudioSource>();
		depot.AddComponent<Fuel>().wreck = Wreck("DepotWreck");
		Place("Vehicle", 2, 30, "Object", 0.5f).AddComponent<VeichleScript>().wreck = Wreck("VehicleWreck");
		var tank = Place("LandTank", -8, 45, "Object", 0.5f);
		var landTank = tank.AddComponent<LandTankShoot>();
		landTank.tankBomb = Asset(shell);
		landTank.firePoint = tank.transform;
		// A trigger of radius 6 at z = 70 spans the river from x = -6 to 6.
		var bridge = Place("Bridge", 0, 70, "Untagged", 6, true);
		var bridgeScript = bridge.AddComponent<BridgeScript>();
		bridgeScript.wreckBridge = Wreck("BridgeWreck");
		bridgeScript.wreckTank = Wreck("TankWreck");
		var bridgeTank = Place("BridgeTank", -9, 70, "BridgeTank", 0.5f);
		var tankShoot = bridgeTank.AddComponent<BridgeTankShoot>();
		tankShoot.bridge = bridge.transform;
		// This is the same shell template the land tank uses, already registered as an asset.
		tankShoot.tankBomb = shell;
		tankShoot.firePoint = bridgeTank.transform;
		tankShoot.speed = 0.02f;
		bridgeScript.tankObject = bridgeTank.transform;
	}
}

public static class Program
{
	const float frame = 1 / 50f;

	public static void Main()
	{
		// Makes float.TryParse read "0.5", and ToString write the fuel value with a point,
		// whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Application.LoadLevel("Menu");
		Engine.Step(frame);
		Print();
		string line;
		float seconds = 0, horizontal = 0, vertical = 0;
		while (!Engine.quitting && ((line = Console.ReadLine()) != null))
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if ((words.Length == 4) && (words[0] == "fly") && float.TryParse(words[1], out seconds) && float.TryParse(words[2], out horizontal) && float.TryParse(words[3], out vertical))
			{
				Input.axes["Horizontal"] = horizontal;
				Input.axes["Vertical"] = vertical;
				// The frame count is seconds / frame, rounded to even: "fly 0.5 1 0" runs 25
				// frames, while "fly 0.01 1 0" gives Math.Round(0.5) = 0 and runs none, yet still
				// prints.
				for (var i = 0; i < Math.Round(seconds / frame); i++) Engine.Step(frame);
				// After clearing, GetAxis returns 0, so the steering lasts only for this command.
				Input.axes.Clear();
			}
			else if ((words.Length == 1) && (words[0] == "tap"))
			{
				Input.mouseButtonDown = true;
				Engine.Step(frame);
			}
			else if ((words.Length == 2) && (words[0] == "press") && Press(words[1]))
			{
				Engine.Step(frame);
			}
			else
			{
				Console.WriteLine("unknown command or button: " + line);
				continue;
			}
			Print();
		}
	}

	// A button calls that public method of the scene's Control or GameManager.
	static bool Press(string button)
	{
		// The cast gives both sides of ?? one type; the first object holding a Control (Menu) or a
		// GameManager (Game) wins.
		var target = Engine.objects.Select(o => (MonoBehaviour)o.GetComponent<Control>() ?? o.GetComponent<GameManager>()).FirstOrDefault(m => m is not null);
		// DeclaredOnly with Type.EmptyTypes accepts only parameterless public methods of that
		// class itself, so inherited ones such as GetType are not buttons and are reported as
		// unknown.
		var method = target?.GetType().GetMethod(button, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
		method?.Invoke(target, null);
		return method != null;
	}

	static void Print()
	{
		// Gives every Text in scene order; a label whose text is still null joins as an empty
		// entry.
		var texts = Engine.objects.Select(o => o.GetComponent<Text>()).Where(t => t is not null).Select(t => t.text);
		var slider = Engine.objects.Select(o => o.GetComponent<Slider>()).FirstOrDefault(s => s is not null);
		var player = Engine.objects.FirstOrDefault(o => o.name == "Player");
		// A line reads like "[Game] Score : 0 | ... | fuel 87.5 | player (0.00, 0.00, 0.00)", with
		// " down" added while the player is inactive.
		Console.WriteLine("[" + Engine.level + "] " + string.Join(" | ", texts)
			+ ((slider is null) ? "" : " | fuel " + slider.value.ToString("0.0"))
			+ ((player is null) ? "" : " | player " + player.transform.position + (player.active ? "" : " down")));
	}
}
