/*
 * Plays the attached AudioSource on Start and destroys its object once playback has stopped.
 */
using UnityEngine;

[System.Serializable]
public class TemporarySound : MonoBehaviour{
	public TemporarySound()
	{
	}
	
	public virtual void Start ()
	{
		audio.Play();
	}
	
	public virtual void Update ()
	{
		if(!audio.isPlaying)
		{
			Destroy(gameObject);
		}
	}
}
