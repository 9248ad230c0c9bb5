/*
 * Cycles the renderer's main texture through frames at framesPerSecond, choosing the frame from
 * elapsed game time on every Update.
 */
using UnityEngine;

[System.Serializable]
public class AnimObjects : MonoBehaviour {

	public Texture[] frames;
	public int framesPerSecond;
	
	public AnimObjects()
	{
		framesPerSecond = 10;
	}

	public virtual void Update()
	{
		// Elapsed time picks the frame and the modulo wraps it, e.g. 2.35 s at 10 fps over 8
		// frames gives 23.5 % 8, cast to index 7.
		var index = (int)((Time.time * framesPerSecond) % frames.Length);
		renderer.material.mainTexture = frames[index];
	}

	public virtual void Main()
	{
	}
}
