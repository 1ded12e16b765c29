/*
 * Plays the movies in _moviePlayers one after another: only the first starts enabled, and when the
 * current one reports isDone and _timeBetween has passed, the next is enabled; after the last,
 * every player is disabled and destroyed and _levelToLoad loads.
 */
using UnityEngine;

public class MoviePlaylist : MonoBehaviour
{	
	public FullScreenMoviePlayer[] _moviePlayers;
	public string _levelToLoad;
	public float _timeBetween = 0.500f;
	int _playerIndex = 0;
	float _timer = 0f;

	void Awake()
	{
		// Screens shorter than 360 pixels skip every movie and load the level directly.
		if(Screen.height < 360)
		{
			Finished();
		}
		else
		{
			for(int x = 1; x < _moviePlayers.Length; x++)
			{
				_moviePlayers[x].enabled = false;
			}
		}

		_timer = 0f;
		if(_timeBetween < 0) _timeBetween = 0;
	}

	void Update()
	{
		if(_moviePlayers[_playerIndex].isDone)
		{
			_timer += Time.deltaTime;
			if(_timer >= _timeBetween)
			{
				_timer = 0;

				_playerIndex++;
				if(_playerIndex >= _moviePlayers.Length)
				{
					Finished();
				}
				else
				{
					Debug.Log ("*** Starting next movie");
					try
					{
						_moviePlayers[_playerIndex].enabled = true;
					}
					catch(System.Exception e)
					{
						Debug.LogError("*** " + _moviePlayers[_playerIndex]._movieUrl + " FAILED ! Message: \n" + e.Message);
						Finished();
					}
				}
			}
		}
	}

	void Finished()
	{
		for(int x = 0; x < _moviePlayers.Length; x++)
		{
			_moviePlayers[x].enabled = false;
			Destroy (_moviePlayers[x]);
		}
		Application.LoadLevel (_levelToLoad);
	}
}
