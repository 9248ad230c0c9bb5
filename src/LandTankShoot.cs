/*
 * Acts as a stationary tank that, while isFire is set and the player is within 13 units, spawns a
 * Bomb at firePoint every repeat seconds with a fixed travel of distance units.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LandTankShoot : MonoBehaviour {

	public bool activate;
	private float dist;
	public GameObject player;
	public GameObject tankBomb;
	public bool isFire;
	private bool isShoot;
	public Transform firePoint;
	public float distance;
	public float repeat;
	private Vector3 destiny;
	
	public LandTankShoot()
	{
		isFire = true;
		distance = 5;
		repeat = 2;
	}

	public virtual void Start()
	{
		if (player == null)
		{
			player = GameObject.Find("Player");
		}
	}

	public virtual IEnumerator Shoot()
	{
		GameObject tankBomb = (GameObject)Object.Instantiate(this.tankBomb, firePoint.transform.position, firePoint.transform.rotation);
		// Written before the bomb's Start runs, so this becomes its travel distance.
		tankBomb.GetComponent<Bomb>().shootDistance = distance;
		yield return new WaitForSeconds(repeat);
		isShoot = false;
	}

	public virtual void Update()
	{
		dist = Vector3.Distance(player.transform.position, transform.position);
		if ((dist >= 13))
		{
			activate = false;
		}
		else
		{
			activate = true;
		}
		if ((activate && isFire && !isShoot))
		{
			StartCoroutine(Shoot());
			// Set right after starting so the next frame does not fire again; Shoot clears it
			// after repeat seconds.
			isShoot = true;
		}
	}

	public virtual void Main()
	{
	}
}
