/*
 * Runs each life of the plane. While playing, it changes fuel every frame, treats an empty tank or
 * an inactive plane as a death, and saves new bests to PlayerPrefs. After a death with lives left,
 * a mouse press respawns the plane at spawnPoint, clears White, Object and Wave objects, and loads
 * the Map prefab for currentMap ahead of it. Other scripts read and write its statics, such as
 * score, fuel, leaking and currentMap. The HUD texts and the fuel slider are refreshed every
 * frame, and its public methods serve as button actions.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GameManager : MonoBehaviour {

	public Transform spawnPoint;
	public GameObject wreck;
	public static int bridgeLevel = 1;
	public static int gameScore;
	public static float intPoints;
	public static int lives = 4;
	public static float fuel = 100;
	public static int possibility;
	public static float gameSpeed;
	public static float planeSpeed;
	private float fConst;
	public Slider fuelSlider;
	public Text bridges;
	public Text score;
	public Text hiScore;
	public Text planes;
	public Text hiBridge;
	public Text HiScr;
	public Text HiBridge;
	public Button contin;
	public Button pauss;
	public static bool leaking;
	public static bool lowFuel;
	public static bool deadNow;
	private int playerHiScore;
	private int playerHiBridge;
	public GameObject canvas1;
	public GameObject canvas2;
	public GameObject canvas3;
	public GameObject canvas4;
	public GameObject playeer;
	public Camera cam;
	private Quaternion rotationObj;
	private Vector3 dampeningDirection;
	public static bool canPause = true;
	public static bool sound = true;
	private int mapNumber;
	public static int currentMap = 1;
	/// <summary>
	/// This is the highest map index; BridgeScript wraps currentMap from here back to 1.
	/// </summary>
	public static int mapCount = 50;
	public bool mapped;
	public GameObject map;
	private float dist;
	public GameObject bridge;
	private GameObject[] gameObjects;
	private GameObject[] whites;
	private GameObject[] waves;
	public GameObject controllers;
	public AudioSource aSource;
	
	public GameManager()
	{
	}

	public virtual void Start()
	{
		// Saves the starting rotation so that ResetRotate can restore it after a crash.
		rotationObj = playeer.transform.rotation;
		playerHiScore = PlayerPrefs.GetInt("playerHiScore");
		playerHiBridge = PlayerPrefs.GetInt("playerHiBridge");
		// The statics survive the scene load, so a first run or a new game sets them back here.
		if (((Common.GameMode == Common.EGameMode.FirstRun) || (Common.GameMode == Common.EGameMode.NewGame)))
		{
			gameScore = 0;
			intPoints = 0;
			lives = 4;
			bridgeLevel = 1;
			currentMap = 1;
			fuel = 100;
			deadNow = false;
			Common.GameMode = Common.EGameMode.Play;
		}
		// Set on every Start, not only when a new game begins.
		planeSpeed = 5;
	}

	public virtual void Update()
	{
		if (((Common.GameMode == Common.EGameMode.Play) && !deadNow))
		{
			// fConst is this frame's change of fuel: a full tank lasts a minute, a depot fills it in
			// about three seconds.
			fConst = Time.deltaTime * (leaking ? 35 : -100 / 60f);
			fuel = Mathf.Clamp(fuel + fConst, 0, 100);
			lowFuel = (fuel < 25);
			// Plane.OnCollisionEnter deactivates the plane when it crashes, so an inactive plane
			// counts as a death here.
			if (((fuel <= 0) || !playeer.active))
			{
				deadNow = true;
				// With lives at 0, neither branch runs in later frames, so play stays stopped and
				// only the HUD updates.
				lives--;
				playeer.active = false;
				Object.Instantiate(wreck, playeer.transform.position, wreck.transform.rotation);
				lowFuel = false;
				Common.GameMode = Common.EGameMode.GameOver;
				if ((gameScore > playerHiScore))
				{
					playerHiScore = gameScore;
					PlayerPrefs.SetInt("playerHiScore", gameScore);
				}
				if ((bridgeLevel > playerHiBridge))
				{
					playerHiBridge = bridgeLevel;
					PlayerPrefs.SetInt("playerHiBridge", bridgeLevel);
				}
			}
		}
		else if ((deadNow && (lives > 0)))
		{
			// Both wait for the tap that respawns the plane.
			whites = GameObject.FindGameObjectsWithTag("White");
			gameObjects = GameObject.FindGameObjectsWithTag("Object");
			waves = GameObject.FindGameObjectsWithTag("Wave");
			ResetRotate();
			Restart();
		}
		score.text = (("Score : ") + gameScore);
		bridges.text = (("Bridge : ") + bridgeLevel);
		planes.text = (("Planes : ") + lives);
		// The chained assignment writes the same text to the HUD label and the second high-score
		// label.
		hiScore.text = HiScr.text = (("Hi Score : ") + playerHiScore);
		hiBridge.text = HiBridge.text = (("Hi Bridge : ") + playerHiBridge);
		fuelSlider.value = fuel;
	}

	public virtual void  FindBridge()
	{
		if (bridge == null)
		{
			bridge = GameObject.Find("Bridge");
		}
	}

	/// <summary>
	/// This mode is what makes the reloaded scene's Start reset score, lives and map.
	/// </summary>
	public virtual void NewGame()
	{
		SBKAdMobService.HideBanner();
		SBKAdMobService.LoadInterstitialAd();
		Common.GameMode = Common.EGameMode.NewGame;
		Application.LoadLevel("Game");
	}

	public virtual void RateTheGame()
	{
		Application.OpenURL("http://game-studio.example");
	}

	public virtual void MoreGames()
	{
		Application.OpenURL("http://game-studio.example");
	}

	public virtual void Facebook()
	{
		Application.OpenURL("http://facebook.com");
	}

	public virtual void Recpect()
	{
		Application.OpenURL("http://history-site.example/history/index.php");
	}

	public virtual void Wiki()
	{
		Application.OpenURL("https://en.wikipedia.org/wiki/River_Raid");
	}

	public virtual void  HiScores()
	{
		SBKPlayServices.ShowAllLeaderBoardsGUI();
	}

	public virtual void  Continue()
	{
		if ((!playeer.active))
		{
			playeer.active = true;
		}
	}

	public virtual void  Exit()
	{
		Application.Quit();
	}

	/// <summary>
	/// Switches global volume between 1 and 0; the Sound script reads the flag to pick its icon.
	/// </summary>
	public virtual void  Sound()
	{
		sound = !sound;
		if (sound)
		{
			AudioListener.volume = 1;
		}
		if (!sound)
		{
			AudioListener.volume = 0;
		}
	}

	public virtual void ResetRotate()
	{
		// Reacts only on the frame the button goes down; Update calls it before Restart, so both
		// handle the same press.
		if (Input.GetMouseButtonDown(0))
		{
			if ((!playeer.active))
			{
				playeer.active = true;
			}
			// Clears any spin left from the crash and puts back the rotation saved in Start before
			// moving the plane to spawnPoint.
			playeer.rigidbody.velocity = Vector3.zero;
			playeer.rigidbody.angularVelocity = Vector3.zero;
			playeer.transform.rotation = rotationObj;
			playeer.transform.position = spawnPoint.transform.position;
		}
	}

	public virtual void Restart()
	{
		if (Input.GetMouseButtonDown(0))
		{
			for (int i = 0; i < whites.Length; i++)
			{
				Object.Destroy(whites[i]);
			}
			for (int i = 0; i < gameObjects.Length; i++)
			{
				Object.Destroy(gameObjects[i]);
			}
			for (int i = 0; i < waves.Length; i++)
			{
				Object.Destroy(waves[i]);
			}
			if ((!playeer.active))
			{
				playeer.active = true;
			}
			// Loads the prefab by name, e.g. currentMap 3 loads "Map3", placed 49 units past the
			// spawn point along z.
			map = (GameObject)Object.Instantiate(Resources.Load(("Map") + currentMap), new Vector3(0, 0, spawnPoint.transform.position.z + 49), Quaternion.Euler(270, 180, 0));
			// Refills fuel for the new life; without this, a plane that ran dry would meet the
			// fuel check again on the next frame.
			fuel = 100;
			fConst = 0;
			deadNow = false;
			Common.GameMode = Common.EGameMode.Play;
		}
	}

	public virtual void Main()
	{
	}
}
