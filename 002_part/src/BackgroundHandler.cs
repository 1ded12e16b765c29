using UnityEngine;
using System;

[Serializable]
public class BackgroundHandler : MonoBehaviour
{
	public Color[] _bgColors;
	public int _distanceForEachColor = 100;
	int _nextColorIndex = 1;
	public int _duskIndex,_dawnIndex;
	private Camera _cam;
	
	/// used in Background update
	private int _currentDistState;
	private Color _currentColor;
	
	/// used to change sprites of each instance of each background object
	[NonSerialized] static public Sprite[] _waves;
	[NonSerialized] static public float _nightScale;
	private Sprite[] _sprites;
	private float _bgObjectTimer;
	private Quaternion _flatRotation;
	private float[] _spawnDepths;
	public Transform[] _bgObjects;
	public Transform _spawner;
	
	private float _bossFader = 0;
	private bool _boss;
	
	static public void addWave(Sprite s, int i){
		if(_waves == null || _waves.Length < 1)
			_waves = new Sprite[4];
		// The array is made only once with 4 slots, so the index must be 0 to 3.
		_waves[i] = s;
	}
	
	public virtual void Start() {
		_cam = Camera.main;
		_currentColor = _bgColors[0];
		_cam.backgroundColor = _currentColor;
		
		/// SpriteManager
		GameObject SpriteManagerObject = GameObject.Find(" SpriteManager");
		SpriteManager SpriteManagerScript = SpriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		_flatRotation = Quaternion.Euler(90, 180, 0);
		/// listens for boss activated or deactivated
		Messenger.instance.Listen("boss", this);
		
		if(Player.TEN_WAVES_MODE){
			_distanceForEachColor = 40;
		}
		
		int bgArrLength = _bgObjects.Length;
		
		_backgroundObjectRandomizers = new BackgroundObjectRandomizer[bgArrLength];
		
		/// generates the BackgroundHandler objects
		for(int i=0; i<bgArrLength; i++){
			Transform clone = Instantiate(_bgObjects[i],new Vector3(0, 10, 0),Quaternion.identity) as Transform;
			_backgroundObjectRandomizers[i] = clone.gameObject.GetComponent(typeof(BackgroundObjectRandomizer)) as BackgroundObjectRandomizer;
		}
	}
	
	public virtual void _Boss (MessageBoss message) {
		_boss = message._on;
	}
	
	public virtual void Update () {
		/// spawns new backgroundObject
		_bgObjectTimer -= Player.REAL_DELTA_X;
		if(_bgObjectTimer < 0){
			/// changes the current area
			_currentArea = Mathf.FloorToInt(Player.DISTANCE/_distanceBetweenAreas) % _numberOfAreas;
			/// creates backgroundObject in its own method
			createNewObject();
			/// randomizes the interval of the next creation
			_bgObjectTimer = UnityEngine.Random.Range(2,12);
		}
		
		// Fraction of the way through the current colour band, in [0,1); e.g. distance 250 with
		// 100 per colour gives 0.5.
		float lerpT = (Player.DISTANCE)%_distanceForEachColor*1.0f/(_distanceForEachColor*1.0f);
		
		// Once the distance reaches the end of the band, the start colour becomes the old target
		// and the target advances by one.
		if(Player.DISTANCE >= _currentDistState*_distanceForEachColor)
			nextColorState();
		
		/// Linearily changes the backgroundcolor
		_cam.backgroundColor = Color.Lerp(_currentColor,_bgColors[_nextColorIndex],lerpT);
		
		/// reduces or increases the boss color
		if(_bossFader != 0 || _boss){
			// The fader keeps running after the boss ends, so the darkening fades back out over
			// about a second instead of snapping off.
			if(_boss)
				_bossFader += Time.deltaTime;
			else
				_bossFader -= Time.deltaTime;
			
			if(_bossFader < 0)
				_bossFader = 0;
			
			if(_bossFader > 1)
				_bossFader = 1;
			
			// Applied after the distance lerp, so at a fader of 1 the sky is fully black whatever
			// band it is in.
			_cam.backgroundColor = Color.Lerp(_cam.backgroundColor,Color.black,_bossFader);
		}
		
		// Between dusk and dawn, the night scale ramps up while heading to dusk, holds at 1, then
		// ramps down while heading to dawn.
		if(_nextColorIndex >= _duskIndex && _nextColorIndex <= _dawnIndex){
			if(_nextColorIndex == _duskIndex)
				_nightScale = 1- (_currentDistState*_distanceForEachColor - Player.DISTANCE)/_distanceForEachColor;
			else if(_nextColorIndex == _dawnIndex)
				_nightScale = (_currentDistState*_distanceForEachColor - Player.DISTANCE)/_distanceForEachColor;
			else
				_nightScale = 1;
		}
		else
			_nightScale = 0;
	}
	
	public virtual void reset () {
		// While a boss darkens the sky, the camera colour holds the black blend, so the start
		// colour is kept as it was.
		if(!_boss)
			_currentColor = _cam.backgroundColor;
		
		// Realigns the band to the current distance; e.g. distance 250 with 100 per colour gives
		// state 3.
		_currentDistState = Mathf.FloorToInt(Player.DISTANCE/_distanceForEachColor) + 1;
		_nextColorIndex = _currentDistState % _bgColors.Length;
	}
	
	public virtual void nextColorState () {
		_currentDistState++;
		_currentColor = _bgColors[_nextColorIndex];
		_nextColorIndex = (_nextColorIndex+1)%_bgColors.Length;
	}
	
	public virtual void createNewObject () {
		/// changes the area even if in the next shot the area will be the current, due to 50% chance
		int newArea = _currentArea;
		
		//if transition period
		if(!(Player.DISTANCE%_distanceBetweenAreas <= _distanceBetweenAreas - _areaTransitionTime)){
			// In the last stretch of an area, the next area is picked with a 50% chance, so the
			// scenery mixes across the border.
			newArea = (newArea + Mathf.RoundToInt(UnityEngine.Random.value))%_numberOfAreas;
		}
		
		// NEW RANDOMIZER
		int bgArrLength = _backgroundObjectRandomizers.Length;
		
		// The 0.001 keeps the index below the length, so it is never out of range.
		int startOffset = Mathf.FloorToInt(UnityEngine.Random.Range(0,bgArrLength - 0.001f));
		
		/// if one component is already active
		if(_backgroundObjectRandomizers[startOffset].gameObject.active){
			
			/// cycle from starting offset + 1 to starting offset
			for(int i=1; i<bgArrLength; i++ ){
				
				/// continues from i=1 to bgArrLength
				int tempIndex = (startOffset + i)%bgArrLength;
				
				/// if the object is not active
				if(!_backgroundObjectRandomizers[tempIndex].gameObject.active){
					
					_backgroundObjectRandomizers[tempIndex].gameObject.active = true;
					
					//// generates a background object
					_backgroundObjectRandomizers[tempIndex].init(newArea,_spawner.position.x);
					
					break;// no need to cycle forward
				}
			}
		}
		/// initialize itself
		else{
			_backgroundObjectRandomizers[startOffset].gameObject.active = true;
			
			//// generates a background object
			_backgroundObjectRandomizers[startOffset].init(newArea,_spawner.position.x);
		}
	}
	
	public float _distanceBetweenAreas;
	private int _currentArea;
	public int _numberOfAreas;
	private BackgroundObjectRandomizer[] _backgroundObjectRandomizers;
	private float _areaCounter;
	public float _areaTransitionTime;
	
}
