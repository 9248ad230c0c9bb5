/*
 * Moves a fired shot forward at the plane speed plus 11, steered by the same input axes as the
 * plane. It removes the shot after destroy seconds, or when it hits terrain or objects, or enters
 * a Fuel, White or Terrain trigger.
 */
using UnityEngine;

[System.Serializable]
public class Bullet : MonoBehaviour {

	private float speed;
	public float rotationSpeed;
	private float translation;
	private float rotation;
	public float destroy;
	
	public Bullet()
	{
		rotationSpeed = 10;
		destroy = 1;
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		if ((theCollision.gameObject.tag == "Terrain"))
		{
			Object.Destroy(gameObject);
		}
		if ((theCollision.gameObject.tag == "Object"))
		{
			Object.Destroy(gameObject);
		}
	}

	public virtual void OnTriggerEnter(Collider trigger)
	{
		if ((trigger.gameObject.tag == "Fuel"))
		{
			Object.Destroy(gameObject);
		}
		if ((trigger.gameObject.tag == "White"))
		{
			Object.Destroy(gameObject);
		}
		if ((trigger.gameObject.tag == "Terrain"))
		{
			Object.Destroy(gameObject);
		}
	}

	public virtual void Update()
	{
		speed = GameManager.planeSpeed + 11;
		translation = CFInput.GetAxis("Vertical");
		rotation = CFInput.GetAxis("Horizontal") * rotationSpeed;
		rigidbody.velocity = new Vector3(rotation, 0, translation + speed);
		// This is called every frame, but each call only schedules a removal; the earliest one
		// falls about destroy seconds after the first Update.
		Object.Destroy(gameObject, destroy);
	}

	public virtual void Main()
	{
	}
}
