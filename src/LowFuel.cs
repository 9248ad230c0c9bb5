/*
 * Loops the low-fuel clip on this object's AudioSource while GameManager.lowFuel is set, and stops
 * it otherwise.
 */
using UnityEngine;

[System.Serializable]
public class LowFuel : MonoBehaviour {

	public AudioClip lowFuel;
	
	public LowFuel()
	{
	}

	public virtual void Start()
	{
		audio.loop = true;
	}

	public virtual void Update()
	{
		if ((GameManager.lowFuel && !audio.isPlaying))
		{
			audio.clip = lowFuel;
			audio.Play();
		}
		if (!GameManager.lowFuel)
		{
			audio.Stop();
		}
	}

	public virtual void Main()
	{
	}
}
