/*
 * Applies the saved sound-effect and music options to every AudioSource in the scene, and also to
 * a set of prefab sources. Awake stores the music clip name and this instance in static fields,
 * runs mute once, then destroys its own object; mute stays callable statically afterwards.
 */
using UnityEngine;

public class AudioMuter : MonoBehaviour
{
	public string _musicName;
	private static string MUSIC_NAME;
	
	public AudioSource[] _muteThesePrefabs;
	
	private static AudioMuter _instance;
	
	public static void mute()
	{
		// A stored option of zero means sound on; any other value mutes.
		bool muteSfx = !( PlayerPrefs.GetInt( "sfxoption", 0 ) == 0 );
		bool muteMusic = !( PlayerPrefs.GetInt( "musicoption", 0 ) == 0 );
		
		AudioSource[] audioSources = FindObjectsOfType( typeof( AudioSource ) ) as AudioSource[];
		
		foreach( AudioSource source in audioSources )
		{
			// Only clips whose name matches the configured music name count as music; a source with no clip counts as sfx.
			if( source.clip != null && source.clip.name == MUSIC_NAME )
				source.mute = muteMusic;
			else
				source.mute = muteSfx;
		}
		
		// Once this object has been destroyed, Unity's null check on _instance fails, so later
		// mute() calls leave the prefab sources untouched.
		if( _instance )
			_instance.mutePrefabs( muteSfx );
	}
	
	public void mutePrefabs( bool muteSfx )
	{
		if( _muteThesePrefabs != null )
		{
			foreach( AudioSource source in _muteThesePrefabs )
				source.mute = muteSfx;
		}
	}
	
	public void Awake()
	{		
		MUSIC_NAME = _musicName;
		_instance = this;
	
		mute();
		
		Object.Destroy( gameObject );
	}
}
