/*
 * Acts as a fuel depot that refills the player while they overlap and that can be shot. A
 * Fire-tagged object entering it spawns wreckage, adds hitPoints to the score and removes the
 * depot. The player entering sets GameManager.leaking, which GameManager turns into refuelling,
 * and leaving clears it. Two AudioSources play a filling or a full-tank sound. While the player is
 * within 13 units, Update nudges the depot's y slightly.
 */
using UnityEngine;

[System.Serializable]
public class Fuel : MonoBehaviour {

	public GameObject wreck;
	public int hitPoints;
	private float dist;
	private bool activate;
	public GameObject player;
	public AudioSource fully;
	public AudioSource leakings;
	
	public Fuel()
	{
		hitPoints = 200;
	}

	public virtual void Start()
	{
		if (player == null)
		{
			player = GameObject.Find("Player");
		}
		var audioSources = GetComponents(typeof(AudioSource));
		// Depends on component order: the first AudioSource is the full-tank sound and the second
		// is the filling sound, so the object needs at least two.
		fully = (audioSources[0] as AudioSource);
		leakings = (audioSources[1] as AudioSource);
		leakings.Stop();
		fully.Stop();
	}

	public virtual void OnTriggerEnter(Collider trigger)
	{
		if ((trigger.gameObject.tag == "Fire"))
		{
			Object.Instantiate(wreck, transform.position, wreck.transform.rotation);
			// Clears leaking so that a depot shot while the player is over it stops refuelling.
			GameManager.leaking = false;
			GameManager.gameScore += hitPoints;
			GameManager.intPoints += hitPoints;
			Object.Destroy(gameObject, 0.01f);
		}
		if ((trigger.gameObject.tag == "Player"))
		{
			GameManager.leaking = true;
			// The filling sound plays only when the tank is not yet full; OnTriggerStay switches
			// to the full sound once fuel reaches 100.
			if ((GameManager.fuel < 100))
			{
				leakings.Play();
				fully.Stop();
			}
		}
	}

	public virtual void OnTriggerStay(Collider trigger)
	{
		if (((trigger.gameObject.tag == "Player") && (GameManager.fuel >= 100)) && !GetComponent<AudioSource>().isPlaying)
		{
			leakings.Stop();
			fully.Play();
		}
	}

	public virtual void OnTriggerExit(Collider trigger)
	{
		if ((trigger.gameObject.tag == "Player"))
		{
			GameManager.leaking = false;
			leakings.Stop();
			fully.Stop();
		}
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
			position.y = transform.position.y + 0.00001f;
			transform.position = position;
		}
	}

	public virtual void Main()
	{
	}
}
