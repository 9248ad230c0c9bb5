/*
 * Destroys a bridge when something tagged Fire enters its trigger, and also destroys a tank tagged
 * BridgeTank if it is inside at that moment. The trigger callbacks set tankIn and bulletIn, and
 * Update reads them to call DoubleHit or SingleHit. Each of these spawns wreckage, moves the
 * shared spawn point to the bridge at ground height, adds score to GameManager's statics, raises
 * bridgeLevel and advances currentMap. A tank leaving the trigger gets its passed flag set on
 * BridgeTankShoot.
 */
using UnityEngine;

[System.Serializable]
public class BridgeScript : MonoBehaviour {

	public GameObject wreckBridge;
	public GameObject wreckTank;
	public Transform tankObject;
	public bool tankIn;
	public bool bulletIn;
	public int hitPointsBridge;
	public int hitPointsTank;
	public GameObject spawnPoint;
	
	public BridgeScript()
	{
		hitPointsBridge = 2000;
		hitPointsTank = 1000;
	}

	public virtual void Start()
	{
		if (spawnPoint == null)
		{
			spawnPoint = GameObject.Find("SpawnPoint");
		}
	}

	public virtual void OnTriggerEnter(Collider trigger)
	{
		if ((trigger.gameObject.tag == "BridgeTank"))
		{
			tankIn = true;
		}
		if ((trigger.gameObject.tag == "Fire"))
		{
			bulletIn = true;
		}
	}

	public virtual void OnTriggerExit(Collider trigger)
	{
		if ((trigger.gameObject.tag == "BridgeTank"))
		{
			tankIn = false;
			// Once set, this flag makes BridgeTankShoot stop firing after the bridge is gone.
			tankObject.GetComponent<BridgeTankShoot>().passed = true;
		}
	}

	public virtual void DoubleHit()
	{
		Object.Instantiate(wreckTank, tankObject.transform.position, wreckTank.transform.rotation);
		Object.Instantiate(wreckBridge, transform.position, wreckBridge.transform.rotation);
		spawnPoint.transform.position = transform.position;
		// Keeps the bridge's x and z but puts the spawn point at height 0.
		spawnPoint.transform.position= new Vector3(spawnPoint.transform.position.x, 0, spawnPoint.transform.position.z);
		Object.Destroy(tankObject.gameObject);
		Object.Destroy(gameObject);
		// Both sets of points are added, e.g. 1000 for the tank plus 2000 for the bridge gives
		// 3000 in total.
		GameManager.gameScore += hitPointsTank;
		GameManager.intPoints += hitPointsTank;
		GameManager.gameScore += hitPointsBridge;
		GameManager.intPoints += hitPointsBridge;
		GameManager.bridgeLevel++;
		// Advances the map, 1 to mapCount, then wraps from mapCount back to 1.
		if ((GameManager.currentMap < GameManager.mapCount))
		{
			GameManager.currentMap++;
		}
		else
		{
			GameManager.currentMap = 1;
		}
	}

	public virtual void SingleHit()
	{
		Object.Instantiate(wreckBridge, transform.position, wreckBridge.transform.rotation);
		spawnPoint.transform.position = transform.position;
		spawnPoint.transform.position= new Vector3(spawnPoint.transform.position.x, 0, spawnPoint.transform.position.z);
		Object.Destroy(gameObject);
		GameManager.gameScore += hitPointsBridge;
		GameManager.intPoints += hitPointsBridge;
		GameManager.bridgeLevel++;
		if ((GameManager.currentMap < GameManager.mapCount))
		{
			GameManager.currentMap++;
		}
		else
		{
			GameManager.currentMap = 1;
		}
	}

	public virtual void Update()
	{
		if (spawnPoint == null)
		{
			spawnPoint = GameObject.Find("SpawnPoint");
		}
		// The two conditions differ only in tankIn, so at most one of them runs in a frame.
		if ((tankIn && bulletIn))
		{
			DoubleHit();
		}
		if ((!tankIn && bulletIn))
		{
			SingleHit();
		}
	}

	public virtual void Main()
	{
	}
}
