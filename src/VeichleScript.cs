/*
 * Acts as an enemy vehicle that becomes active once the player is within 13 units. At Start, a
 * random number from 0 to 100 is compared with GameManager.possibility to choose its behaviour: at
 * or above it, the vehicle moves along x after a random delay of 0 to 6 seconds; below it, it only
 * drifts slightly in y. It turns around on hitting terrain. Fire, bombs, the player or a wave
 * destroy it, leaving wreckage and adding hitPoints to the score.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VeichleScript : MonoBehaviour {

	public float speedStart;
	private float speed;
	private float localScale;
	public GameObject wreck;
	public int hitPoints;
	private int number;
	private int seconds;
	private float dist;
	private bool activate;
	public GameObject player;
	
	public VeichleScript()
	{
		speedStart = 0.0595f;
		hitPoints = 2000;
	}

	public virtual void Start()
	{
		if (player == null)
		{
			player = GameObject.Find("Player");
		}
		localScale = transform.localScale.x;
		speed = speedStart + GameManager.gameSpeed;
		number = Random.Range(0, 101);
		seconds = Random.Range(0, 7);
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		if ((theCollision.gameObject.tag == "Terrain"))
		{
			// Flipping the stored scale mirrors the model; Move applies it together with the
			// reversed speed.
			localScale = -localScale;
			speed = -speed;
		}
		if ((((((theCollision.gameObject.tag == "Fire") || (theCollision.gameObject.tag == "Bomb")) || (theCollision.gameObject.tag == "Player")) || (theCollision.gameObject.name == "Wave(Clone)"))))
		{
			Object.Instantiate(wreck, transform.position, wreck.transform.rotation);
			GameManager.gameScore += hitPoints;
			GameManager.intPoints += hitPoints;
			Object.Destroy(gameObject, 0.01f);
		}
	}

	public virtual IEnumerator Move()
	{
		yield return new WaitForSeconds(seconds);
		Vector3 position = transform.position;
		position.x = transform.position.x + speed;
		transform.position = position;
		Vector3 scale = transform.localScale;
		scale.x = localScale;
		transform.localScale = scale;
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
			if ((number >= GameManager.possibility))
			{
				// A new coroutine starts every frame, so after the delay the vehicle steps by
				// speed once per frame, e.g. 0.0595 at 60 fps is about 3.6 units per second.
				StartCoroutine(Move());
			}
			if ((number < GameManager.possibility))
			{
				Vector3 position = transform.position;
				position.y = transform.position.y + 0.00001f;
				transform.position = position;
			}
		}
	}

	public virtual void Main()
	{
	}
}
