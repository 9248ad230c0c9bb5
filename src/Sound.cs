/*
 * Each frame, shows the sound-on or sound-off sprite on the first child Image, following
 * GameManager.sound, which GameManager.Sound toggles.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Sound : MonoBehaviour {

	public Sprite soundOn;
	public Sprite soundOff;
	private Image soundGui;
	
	public Sound()
	{
	}

	public virtual void Start()
	{
		soundGui = (Image)gameObject.GetComponentInChildren(typeof(Image));
	}

	public virtual void Update()
	{
		if ((GameManager.sound))
		{
			soundGui.sprite = soundOn;
		}
		if ((!GameManager.sound))
		{
			soundGui.sprite = soundOff;
		}
	}

	public virtual void Main()
	{
	}
}
