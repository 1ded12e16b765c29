/*
 * Shows a sequence of logos, one every _interval seconds, each with its matching camera background
 * colour, destroying the previous logo. On reaching the last logo it shows the loading object,
 * loads the next scene and disables itself. _bgColors needs at least as many entries as _logos.
 */
using UnityEngine;

public class LogoLoader : MonoBehaviour
{
	public GameObject[] _logos;
	public Color[] _bgColors;
	public GameObject _loading;
	public float _interval;
	
	public string _nextLevelName;
	
	private float _timer;
	private int _currentLogo;
	
	private int _numOfLogos;
	
	public void Start()
	{
		_logos[0].active = true;
		Camera.main.backgroundColor = _bgColors[ _currentLogo ];
		
		_numOfLogos = _logos.Length;
	}
	
	public void Update()
	{
		_timer += Time.deltaTime;
		
		if( _timer >= _interval )
		{
			if( _currentLogo < _numOfLogos - 1 )
			{
				GameObject.Destroy( _logos[ _currentLogo ] );
				_currentLogo++;
				
				_logos[ _currentLogo ].active = true;
				Camera.main.backgroundColor = _bgColors[ _currentLogo ];
				
				_timer -= _interval;
				
				if( _currentLogo >= _numOfLogos - 1 )
				{
					_loading.active = true;
					Application.LoadLevel( _nextLevelName );
					enabled = false;
				}
			}
		}
		else if( _currentLogo >= _numOfLogos - 1 )
		{			
			// With a single logo, this branch loads the next scene on the first frame whose timer
			// is still below the interval.
			loadNext();
		}
	}
	
	public void loadNext()
	{
		_loading.active = true;
		Application.LoadLevel( _nextLevelName );
		enabled = false;
	}
}
