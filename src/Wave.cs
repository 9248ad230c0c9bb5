/*
 * Plays the frames once, one every second seconds, and grows bombCollider with each frame, e.g.
 * frame 3 sets the radius to 0.03 + 3 × 0.04 = 0.15.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Wave : MonoBehaviour {

	public SphereCollider bombCollider;
	public Texture[] frames;
	public float second;
	
	public Wave()
	{
		second = 0.15f;
	}

	public virtual IEnumerator Start()
	{
		{
			var i = 0;
			while ((i < frames.Length))
			{
				yield return new WaitForSeconds(second);
				renderer.material.mainTexture = frames[i];
				bombCollider.radius = 0.03f + (i * 0.04f);
				i++;
			}
		}
	}

	public virtual void Main()
	{
	}
}
