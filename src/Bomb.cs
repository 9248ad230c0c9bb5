/*
 * Moves a projectile along +x toward a point shootDistance from where it starts, then spawns the
 * wave prefab there and removes itself; the tank scripts set shootDistance right after
 * instantiating it.
 */
using UnityEngine;

[System.Serializable]
public class Bomb : MonoBehaviour {

	public float shootDistance;
	private Vector3 destiny;
	public GameObject wave;
	public float speed;
	public bool isCreated;
	
	public Bomb()
	{
		shootDistance = 5;
		speed = 5;
	}

	public virtual void Start()
	{
		// Start runs after the spawner has already written shootDistance, so the target uses the
		// spawner's value.
		destiny = new Vector3(transform.position.x + shootDistance, transform.position.y, transform.position.z);
	}

	public virtual void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, destiny, Time.deltaTime * speed);
		GameObject wav = null;
		if (((transform.position == destiny)) && !isCreated)
		{
			wav = (GameObject)Object.Instantiate(wave, transform.position, transform.rotation);
			isCreated = true;
			Object.Destroy(gameObject);
		}
		Object.Destroy(wav, 1);
	}

	public virtual void Main()
	{
	}
}
