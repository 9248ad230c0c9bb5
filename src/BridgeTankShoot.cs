/*
 * Drives a tank along +x by speed each frame while the player is within 13 units. Once the bridge
 * object has been destroyed, it stops the tank and fires Bomb projectiles every repeat seconds,
 * each one sent to land at the bridge's recorded x. After BridgeScript has marked it passed, it
 * stops firing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BridgeTankShoot : MonoBehaviour {

	public GameObject player;
	public Transform bridge;
	public GameObject tankBomb;
	public bool isFire;
	public bool passed;
	private bool isShoot;
	public Transform firePoint;
	public float distance;
	public float repeat;
	private Vector3 destiny;
	public float speed;
	private bool activate;
	private float dist;
	private float bridgePoint;
	
	public BridgeTankShoot()
	{
		distance = 5;
		repeat = 2;
		speed = 2;
	}

	public virtual void Start()
	{
		// Stores the bridge's x at Start, so Shoot can still aim there after the bridge is
		// destroyed.
		bridgePoint = bridge.transform.position.x;
		if (player == null)
		{
			player = GameObject.Find("Player");
		}
	}

	public virtual IEnumerator Shoot()
	{
		GameObject tankBomb = (GameObject)Object.Instantiate(this.tankBomb, firePoint.transform.position, firePoint.transform.rotation);
		// Sets the bomb's travel to the gap from the fire point, e.g. a bridge at x 10 and a fire
		// point at x 4 give 6 units.
		distance = bridgePoint - firePoint.position.x;
		tankBomb.GetComponent<Bomb>().shootDistance = distance;
		yield return new WaitForSeconds(repeat);
		isShoot = false;
	}

	public virtual void Update()
	{
		if (player == null)
		{
			player = GameObject.Find("Player");
		}
		dist = Vector3.Distance(player.transform.position, transform.position);
		if ((dist >= 13))
		{
			activate = false;
		}
		else
		{
			activate = true;
		}
		if (activate)
		{
			Vector3 position = transform.position;
			position.x = transform.position.x + speed;
			transform.position = position;
			if (bridge == null)
			{
				isFire = true;
				speed = 0;
			}
			// Because this runs after the block above, a passed tank ends up with isFire false.
			if ((bridge == null) && passed)
			{
				isFire = false;
				speed = 0;
			}
			if ((isFire && !isShoot))
			{
				StartCoroutine(Shoot());
				isShoot = true;
			}
		}
	}

	public virtual void Main()
	{
	}
}
