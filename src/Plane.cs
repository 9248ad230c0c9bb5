/*
 * Flies the player plane. While either input axis is non-zero or the mouse goes down, play sets
 * forward velocity from GameManager.planeSpeed plus scaled vertical input, and sideways velocity
 * from horizontal input. It also raises the engine pitch with forward speed. A mouse press spawns
 * a bullet at firePoint as well, and a centred horizontal axis removes sideways drift.
 */
using UnityEngine;

[System.Serializable]
public class Plane : MonoBehaviour {

	public float speed;
	public float extraspeed;
	public float rotationSpeed;
	private float translation;
	private float rotation;
	private float speedSound;
	public GameObject bullet;
	public Transform firePoint;
	
	public Plane()
	{
		extraspeed = 2f;
		rotationSpeed = 7;
	}

	public virtual void Start()
	{
		var asrc = GetComponent<AudioSource>();
		asrc.pitch = 0;
	}

	public virtual void play()
	{
		if ((!GetComponent<AudioSource>().isPlaying))
		{
			GetComponent<AudioSource>().Play();
		}
		speed = GameManager.planeSpeed;
		translation = CFInput.GetAxis("Vertical") * extraspeed;
		rotation = CFInput.GetAxis("Horizontal") * rotationSpeed;
		rigidbody.velocity = new Vector3(rotation, 0, translation + speed);
		// Pitch follows forward speed, e.g. a z velocity of 5 gives 0.5, held between 0.1 and 2.3.
		speedSound = rigidbody.velocity.z / 10;
		GetComponent<AudioSource>().pitch = Mathf.Clamp(speedSound, 0.1f, 2.3f);
	}

	public virtual void Update()
	{
		if (((CFInput.GetAxis("Vertical") != 0) || (CFInput.GetAxis("Horizontal") != 0)) || Input.GetMouseButtonDown(0))
		{
			play();
		}
		if (Input.GetMouseButtonDown(0))
		{
			Object.Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation);
		}
		// Only x is cleared, so the forward speed set by the last play call is kept while the
		// stick is centred.
		if ((CFInput.GetAxis("Horizontal") == 0))
		{
			Vector3 velocity = rigidbody.velocity;
			velocity.x = 0;
			rigidbody.velocity = velocity;
			Vector3 angularVelocity = rigidbody.angularVelocity;
			angularVelocity.x = 0;
			rigidbody.angularVelocity = angularVelocity;
		}
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		// A crash leaves the plane inactive; GameManager counts the death.
		if (((((theCollision.gameObject.tag == "Terrain") || (theCollision.gameObject.tag == "Object")) || (theCollision.gameObject.tag == "Bomb")) || (theCollision.gameObject.name == "Wave(Clone)")))
		{
			gameObject.active = false;
		}
	}

	public virtual void Main()
	{
	}
}
