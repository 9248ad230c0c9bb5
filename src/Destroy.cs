/*
 * Removes its own object about time seconds after its first Update.
 */
using UnityEngine;

[System.Serializable]
public class Destroy : MonoBehaviour {

	public float time;
	
	public Destroy()
	{
		time = 2;
	}

	public virtual void Update()
	{
		Object.Destroy(gameObject, time);
	}

	public virtual void Main()
	{
	}
}
