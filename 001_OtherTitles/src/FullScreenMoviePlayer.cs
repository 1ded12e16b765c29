/*
 * Plays one full-screen handheld movie from the Video folder through a coroutine started by Start,
 * then raises isDone, which MoviePlaylist polls, and optionally loads a scene asynchronously. An
 * empty movie name skips playback after one frame.
 */
using UnityEngine;
using System.Collections;

public class FullScreenMoviePlayer : MonoBehaviour
{
	public enum VideoScaleMode
	{
		FIT,
		LETTERBOX,
		ANAMORPHIC
	}

	public bool iOS_ForceAspectFit;
	public Color _backgroundColor = Color.black;
	public string _sceneToLoadWhenDone = string.Empty;
	public string _movieUrl = string.Empty;
	public float displaySeconds = 4.5f;
	public bool standalone_playOnStart = true;
	public VideoScaleMode standalone_scaleMode = VideoScaleMode.ANAMORPHIC;
	private bool _isDone = false;
	
	public bool isDone { get {return _isDone;} private set{_isDone = value;}}
	
	//=================================================================================
	public IEnumerator Start()
	{
		GUITexture gt = GetComponent<GUITexture>();
		if(null != gt)
			DestroyImmediate(gt);
		
		AudioSource auso = GetComponent<AudioSource>();
		if(null != auso)
			DestroyImmediate(auso);
		
		_movieUrl = _movieUrl.Trim();
		if(string.IsNullOrEmpty(_movieUrl))
		{
			yield return null;
			isDone = true;
		}
		else
		{
			// The trimmed name is taken relative to a Video folder, e.g. intro.mp4 becomes
			// Video/intro.mp4.
			_movieUrl = string.Format("Video/{0}", _movieUrl);
			yield return StartCoroutine("PlayMovie");
		}
		
		if(!string.IsNullOrEmpty(_sceneToLoadWhenDone))
		{
			Application.LoadLevelAsync(_sceneToLoadWhenDone);
		}
	}
	
	//=================================================================================
	IEnumerator PlayMovie()
	{	
		//This waits until the end of frame so camera-color and all
		//fuzzy logo stuff (if any) has cleared.
		yield return new WaitForEndOfFrame ();

		float currentTime = Time.timeSinceLevelLoad;
		// Offset between real time and level time, kept so the two clocks can be compared after
		// playback.
		float timeDifference = Time.realtimeSinceStartup - currentTime;
		
		
		//Then we play the movie...
		yield return Handheld.PlayFullScreenMovie(_movieUrl, _backgroundColor, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
		
		currentTime = Time.timeSinceLevelLoad + timeDifference;
		
		// If level time still tracks real time within 0.3 s after the movie call returns, polling
		// continues every 0.1 s for at most 30 rounds (3 s) until the clocks drift apart.
		if(Mathf.Abs(currentTime - Time.realtimeSinceStartup) < 0.300f)
		{
			for(int i = 0; i < 30; i++)
			{
				currentTime = Time.timeSinceLevelLoad + timeDifference;
				if(Mathf.Abs(currentTime - Time.realtimeSinceStartup) < 0.300f)
				{
					yield return new WaitForSeconds(0.100f);
				}
				else
					break;
			}
		}

		isDone = true;
	}
}
