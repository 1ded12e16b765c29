/*
 * Spawns gull waves, bonus pickups and bosses, driven by distance rather than time. While the
 * player lives, Update counts preset, group, spawn and bonus timers down by Player.PLAYER_DELTA_X.
 * Each spawn marks a nine-cell grid with a gate from the current SpawnPreset, fills empty cells
 * from a pooled Gull array and may move one of two reused bonus objects. Bosses start at fixed
 * distances through a coroutine and pause waves. _Boss ends a battle on a message with _on false,
 * and a boss due during turbo waits for _TurboEnd. Awake builds presets, grid and bonus objects,
 * and Start builds the gull pool.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Spawner : MonoBehaviour{
	public Transform _birdToSpawn;
	public Transform _batToSpawn;
	public Transform _bonusToSpawn;
	public Transform[] _bosses;
	
	/// <summary>
	/// Boss indices at or above this value cycle over _bosses from this index to the end.
	/// </summary>
	public int _bossCombinationsStartIndex = 5;
	
	private Gull[] _birdInstances;
	/// <summary>
	/// Size of the gull pool; _birdIndex walks it as a ring.
	/// </summary>
	private int _birdInstancesAmount = 50;
	private int _birdIndex;
	public BossCounter _bossCounter;
	
	private Transform[] _bonusObjectToSpawn;
	private int _lastBonusObjectSpawned;
	
	/// <summary>
	/// There are 9 cells over a screen height of 9, so each cell is 1 unit tall.
	/// </summary>
	private int _spawnGridSize = 9;
	private float _screenHeight = 9;
	
	// _spawnBonusNext => timelimit 1 bonus object active
	private float _bonusTime = 20;
	
	// no bonus objects spawn for x seconds after boss
	private float _freeTime = 40;
	// no bosses until freetime is done (after restart/continue)
	private float _spawnTimer;
	/// <summary>
	/// While above 0, no spawns happen and each new group starts with a fresh gate. It is set to 5
	/// on a preset change and at boss start.
	/// </summary>
	private float _groupTimer;
	private int _spawnsThisGroup;
	/// <summary>
	/// Counted down on every living frame, even during bosses, and reset to _bonusTime only when a
	/// bonus is actually placed.
	/// </summary>
	private float _bonusSpawnTimer;
	private bool _spawnBonusNext;	// Is The next spawn supposed to contain a bonus object?
	
	private SpawnPreset[] _spawnPresets = new SpawnPreset[11];
	private SpawnPreset _currentPreset;
	private int PRESET_gates1;
	
	// Last spawn's gate position
	private int[] _spawnGrid;

	/// <summary>
	/// GATE cells are the opening that gulls avoid and FULL cells hold a gull. Gulls need EMPTY
	/// cells, while bonus objects avoid only FULL ones.
	/// </summary>
	private int GRID_EMPTY = 0;
	private int GRID_GATE = 1;
	private int GRID_FULL = 2;
	
	// Last spawn's gate height -1 = no gate yet
	private int _lastGatePos;
	/// <summary>
	/// Leftover sub-cell shift carried between the spawns of one group and added to every Y. It is
	/// cleared while _groupTimer is positive.
	/// </summary>
	private float _currentYOffset = 0;


// Presets randomization - try not to get the same one twice in a row
	private int _presetsPassed;
	/// <summary>
	/// Sums Player.PLAYER_DELTA_X; once above 80, a new preset is picked.
	/// </summary>
	private float _presetTimer;
	private int _lastPreset;
// ---

	//the bossfleeDistance is the ending point of the boss battle
	[System.NonSerialized]
	private static int _bossFleeDistance;
	/// <summary>
	/// Distance at which the next boss starts, advanced by 650 at each boss with the default
	/// settings.
	/// </summary>
	private int _nextBossDistance;
	
	private bool _boss;
	private bool _waitForTurboEnd;
	private bool _spawnBossAfterTurbo;
	public int _distanceBetweenBossBattleAndNextBoss = 400;
	public int _bossBattleMaxDistance = 250;
	
	/// <summary>
	/// The spawner's x, published on every Update even while the player is dead.
	/// </summary>
	[System.NonSerialized]
	public static float X;
	
	public Spawner()
	{
	}
	
	public virtual void Start ()
	{
		// The pool is built once; gulls are then reused through Gull.activate, never instantiated
		// during play.
		_birdInstances = new Gull[_birdInstancesAmount];
		for(int i = 0; i < _birdInstancesAmount; i++)
		{
			Transform v = Instantiate( _birdToSpawn, Vector3.zero, Quaternion.identity ) as Transform;
			_birdInstances[i] = v.gameObject.GetComponent(typeof(Gull)) as Gull;
		}
	}
	
	public virtual void Awake ()
	{
		// This value is overwritten by the _Restart(null) call at the end of Awake.
		_nextBossDistance = _distanceBetweenBossBattleAndNextBoss;
		
		// Arguments in order: spawn interval, group interval, spawns per group, instances per
		// spawn, gate fraction of the grid, max Y offset as a fraction of screen height, and max X
		// offset.
		_spawnPresets[0] = new SpawnPreset(14, 	0,  3,  1, 	0, 		0, 	1.6F);
		_spawnPresets[1] = new SpawnPreset(3.5F,0,  3,		1,	0, 		0,	1.6F);
		
		_spawnPresets[2] = new SpawnPreset(2, 	0, 3,   	_spawnGridSize, 	0.55F,	0.15F, 	0.6F);
		
		_spawnPresets[3] = new SpawnPreset(1.5F,11,2, 		_spawnGridSize,   0.300F, 	0, 		0);
		_spawnPresets[4] = new SpawnPreset(3, 0,  3,		2,  	0.25F, 	0.11F, 	1);
		_spawnPresets[5] = new SpawnPreset(2, 	0, 3,   	_spawnGridSize, 	0.40F, 	0.1F, 	0.6F);
		_spawnPresets[6] = new SpawnPreset(3, 0,  3,		3,  	0.25F, 	0.11F, 	1);
		_spawnPresets[7] = new SpawnPreset(2.1F,  9,4, 		_spawnGridSize,   0.250F, 	0, 		0);
		_spawnPresets[8] = new SpawnPreset(3, 10, 10, 		4,  	0.3F, 	0.2F, 	1);
		
		_spawnPresets[9] = new SpawnPreset(3.5F,0,  3,		2,		0, 		0,	1.6F);
		_spawnPresets[10] = new SpawnPreset(3,0,  3,	_spawnGridSize,  0.25F, 	0.125F, 	0.5F);
		
		_currentPreset = _spawnPresets[0];
		_lastGatePos = -1;
		
		_spawnGrid = new int[_spawnGridSize];
		
		for(int i = 0; i < _spawnGridSize; i++)
		{
			_spawnGrid[i] =  GRID_EMPTY;
		}
		
		ResetSpawnTimer();
		_bonusSpawnTimer = _bonusTime;
		
		Messenger.instance.Listen("boss",this);
		Messenger.instance.Listen("player",this);
		
		// Bonus objects
		_bonusObjectToSpawn = new Transform[2];
		// Two bonus objects are made once and alternated by spawnBonus, so a third bonus moves the
		// older one.
		_bonusObjectToSpawn[0] = Instantiate(_bonusToSpawn, transform.position, Quaternion.identity) as Transform;
		_bonusObjectToSpawn[1] = Instantiate(_bonusToSpawn, transform.position, Quaternion.identity) as Transform;
		
		// _Restart ignores its message, so null is accepted here.
		_Restart(null);
	}
	
	
	public virtual void _Restart ( MessageRestart  message  )
	{
		_currentPreset = _spawnPresets[0];
		_presetsPassed = 0;
		_presetTimer = 0;
		_lastPreset = 0;
		// Awake's call lowers _freeTime to 30, and later restarts give 20, 10, then 0.
		_freeTime = Mathf.Max(_freeTime - 10, 0);
		_boss = _waitForTurboEnd = false;
		
		// countdowns back to normal
		int spanBetweenBosses = _bossBattleMaxDistance + _distanceBetweenBossBattleAndNextBoss;
		// Rounds up to the next boss start after the continue point. With the default span of 650,
		// CONTINUE_DISTANCE 0 gives 400, and 500 gives floor(750/650) = 1, so 2*650 - 250 = 1050.
		int timesPassed = Mathf.FloorToInt((Player.CONTINUE_DISTANCE + _bossBattleMaxDistance) / spanBetweenBosses);
		_nextBossDistance = (timesPassed + 1) * spanBetweenBosses - _bossBattleMaxDistance;
	}
	
	
	public virtual void setNewPreset ()
	{
		_presetsPassed++;
		_groupTimer = 5;
		_presetTimer = 0;
		
		if(Player.TEN_WAVES_MODE)
		{
			// Sequential order: the first call picks preset 1, then 2 up to 10, then 0.
			int p = _presetsPassed % _spawnPresets.Length;
			_currentPreset = _spawnPresets[p];
		}else
		{
			int presetRange = 4;
			// The window start d grows by 0.35 per preset passed, capped at 7. For example, 3
			// passed gives d = 1 and indices 1 to 4, and from 20 passed the choice is among 7 to
			// 10.
			int d = Mathf.Min( _spawnPresets.Length - presetRange, Mathf.FloorToInt(_presetsPassed * 0.35F));
			// Integer Random.Range excludes its max, so p is 0 to 3.
			int p = Mathf.FloorToInt(Random.Range(0, presetRange)); 
			
			// Stepping p within the window ensures the index always differs from the previous one.
			if(p + d == _lastPreset)
			{
				p = (p+1) % presetRange;
			}
			_currentPreset = _spawnPresets[p+d];
			_lastPreset = p + d;
		}
	}
	
	public virtual void Update ()
	{
		X = transform.position.x;
		if(!Player.IS_ALIVE)return;
		
		// Waves pause during a boss, while waiting for turbo to end after an early boss exit, and
		// for the first _freeTime of distance since the last continue.
		if(!_boss && !_waitForTurboEnd && ((Player.DISTANCE - Player.CONTINUE_DISTANCE) > _freeTime))
		{
			_presetTimer += Player.PLAYER_DELTA_X;
			if(_presetTimer > 80)
			{
				setNewPreset();
			}
			
			if(_groupTimer > 0)
			{
				_lastGatePos = -1;
				_currentYOffset = 0;
				_groupTimer -= Player.PLAYER_DELTA_X;
			}
			
			bool _newGroup = _groupTimer <= 0;
			
			if(_newGroup)
			{
				if(_spawnTimer > 0)
				{
					// _spawnTimer is not reset on a preset change: the pending countdown finishes,
					// then ResetSpawnTimer uses the new preset's interval.
					_spawnTimer -= Player.PLAYER_DELTA_X;
					
					if(_spawnTimer <= 0)
					{
						newSpawn();
						ResetSpawnTimer();
						_spawnsThisGroup++;
						
						// A group interval of 0 leaves _groupTimer at or below 0, so the next
						// group follows at once with the same gate. Preset 3, by contrast, adds 11
						// after every 2 spawns.
						if(_spawnsThisGroup >= _currentPreset._spawnsPerGroup)
						{
							_spawnsThisGroup = 0;
							_groupTimer +=  _currentPreset._groupInterval ;
						}
					}
				}
			}
		}
		
		_bonusSpawnTimer -= Player.PLAYER_DELTA_X;
		
		// The else binds to the innermost if. If a group is spawning and free time is over, the
		// bonus is deferred to the next newSpawn. During a boss, a bonus is allowed only once 200
		// or less of the 250 remain, and never within 25 of the next boss.
		if(_bonusSpawnTimer <= 0)
		if(!_boss ||  (_bossFleeDistance - Player.DISTANCE <= (_bossBattleMaxDistance - 50)  ))	
		if(Player.DISTANCE < (_nextBossDistance - 25))
		if(_groupTimer > 4 || ((Player.DISTANCE - Player.CONTINUE_DISTANCE) < _freeTime) )
			spawnBonus();
		else
			_spawnBonusNext = true;
		
		// spawnBoss advances _nextBossDistance before its first yield, so this starts the
		// coroutine only once per boss.
		if(Player.DISTANCE >= _nextBossDistance && !Player.TEN_WAVES_MODE)
		{
			StartCoroutine(spawnBoss());
		}else if(_boss)
		{
			if(Player.DISTANCE >= _bossFleeDistance)
			{
				new MessageBoss(false);
			}
		}
		
		if(_boss)
		{
			// The scale runs from 1 at battle start to 0 at the flee distance; for example, 100
			// left of 250 gives 0.4.
			_bossCounter.setScale((float)(_bossFleeDistance - Player.DISTANCE) / (float)_bossBattleMaxDistance);
		}
	}
	
	public static bool getBossCountDown ()
	{
		// True from a battle's start until 200 remain. With flee distance 650, it is true at 420
		// (230 left) and false at 460 (190 left); outside a battle the difference is negative, so
		// it is false.
		return !((_bossFleeDistance - Player.DISTANCE) < 200);
	}
	
	public virtual void _TurboEnd ( MessageTurboEnd  message  )
	{
		// Ends the post-boss wave pause and runs a boss spawn that spawnBoss deferred during
		// turbo.
		_waitForTurboEnd = false;
		if(_spawnBossAfterTurbo)
		{
			doSpawnBoss();
		}
	}
	
	public virtual void _Boss ( MessageBoss  message  )
	{
		if(!message._on)
		{
			if(_boss)
			{
				// A battle ended before its flee distance holds waves until _TurboEnd; one ending
				// at or past it does not. Messages with _on true change nothing here.
				if(Player.DISTANCE < _bossFleeDistance)
				{
					_waitForTurboEnd = true;
				}
			}
			
			_boss = false;
			_bossCounter.setScale(0);
		}
	}
	
	public virtual IEnumerator spawnBoss ()
	{
		emptySpawnGrid();
		// Waves stay paused for 5 after the battle, because this timer only counts down outside
		// boss time.
		_groupTimer = 5;

		// With defaults, a boss at 400 flees at 650 and the next one is due at 1050.
		_bossFleeDistance = _nextBossDistance + _bossBattleMaxDistance;
		_nextBossDistance += _bossBattleMaxDistance + _distanceBetweenBossBattleAndNextBoss;
		
		_boss = true;
		new MessageBoss(true);
		
		// The prefab appears 1.3 s after the message; if turbo is on by then, it waits for
		// _TurboEnd.
		yield return new WaitForSeconds (1.3F);
		
		if(Player.IS_TURBO)
		{
			_spawnBossAfterTurbo = true;
		}else
		{
			doSpawnBoss();
		}
	}
	
	public virtual void doSpawnBoss ()
	{
		_spawnBossAfterTurbo = false;
		
		// generate index for boss based on distance
		int _bossIndex = Mathf.FloorToInt((Player.DISTANCE + _bossBattleMaxDistance) / ( _bossBattleMaxDistance + _distanceBetweenBossBattleAndNextBoss)) - 1;
		
		if(_bossIndex >= _bossCombinationsStartIndex)	// Start loop at index x
		{
			int combineLength = _bosses.Length - _bossCombinationsStartIndex;
			_bossIndex = ((_bossIndex - _bossCombinationsStartIndex) % combineLength) + _bossCombinationsStartIndex;
		}
		// Bosses are instantiated fresh, not pooled, at the spawner's y minus 5.
		doSpawn(5, _bosses[_bossIndex % _bosses.Length]);
	}
	
	public virtual void spawnBonus ()
	{
		// Pick random grid position
		int _randomPos = Mathf.FloorToInt(Random.value * _spawnGridSize);
		
		bool _validSpawn= false;
		// Scanning starts one past the random pick and wraps over cells 0 to 7, since each
		// candidate also needs the next cell; up to 8 candidates are tried.
		for(int i = 0; i < _spawnGridSize - 1; i++)
		{
			_randomPos = (_randomPos + 1) % (_spawnGridSize -1);
			// GATE cells count as free here; only cells holding a gull block a bonus.
			if(_spawnGrid[_randomPos] != GRID_FULL && _spawnGrid[_randomPos+1] != GRID_FULL)
			{
				_validSpawn = true;
				break;
			}
		}
		
		if(_validSpawn)
		{
			float gridSize = _screenHeight / _spawnGridSize;
			// The bonus is centred over its cell: a start of 3 checks cell 4 first and, if free,
			// gives Y = 4.5 plus the current offset.
			float Y =  gridSize	*	(_randomPos+0.5F)	  + _currentYOffset;
			float xO = Random.Range(-_currentPreset._instanceMaxXOffset,_currentPreset._instanceMaxXOffset);
			
			Vector3 pos = new Vector3((transform.position.x - Player.PLAYER_DELTA_X + xO), transform.position.y - Y, transform.position.z);
			
			_lastBonusObjectSpawned = (_lastBonusObjectSpawned + 1) % 2;
			_bonusObjectToSpawn[_lastBonusObjectSpawned].gameObject.active = true;
			_bonusObjectToSpawn[_lastBonusObjectSpawned].position = pos;
			
			_spawnBonusNext = false;
			// The timer resets only on success; otherwise Update retries on later frames.
			_bonusSpawnTimer = _bonusTime;
		}
	}
	
	public virtual void  ResetSpawnTimer ()
	{
		_spawnTimer = _currentPreset._spawnInterval;
	}
	
	public virtual void emptySpawnGrid ()
	{
		int l = _spawnGrid.Length;
		for(int i = 0; i < l; i++)
		{
			_spawnGrid[i] = GRID_EMPTY;
		}
	}

	public virtual void initSpawnGrid ()
	{
		int l = _spawnGrid.Length;
		
		emptySpawnGrid();
		
		// Gate size rounds up: 0.55 of 9 cells is 4.95, giving 5; 0.25 gives 3; and 0 gives no
		// gate.
		int gateSize = Mathf.CeilToInt(_currentPreset._gateSize * l);
		
		int gatePos;
		if(_lastGatePos < 0)
		{
			int maxPos = l - gateSize;
			//No gate position exists, generate random position
			gatePos = Mathf.FloorToInt(Random.Range(0, maxPos));
			_lastGatePos = gatePos;
		}else
		{
			// Use last gate position
			gatePos = _lastGatePos;
		}
		
		int gateEnd = gatePos + gateSize;
		
		float yO = _currentPreset._maxYOffset * _screenHeight;
		float yOff = _currentYOffset +  Random.Range(-yO, yO);
		
		float gridSize = _screenHeight / _spawnGridSize;
		// Whole cells are truncated toward zero. An offset of 1.2 moves the gate one cell up the
		// index and keeps 0.2, -0.7 moves nothing and keeps -0.7, and -1.3 moves it one cell back
		// and keeps -0.3.
		int gridsSkipped = Mathf.FloorToInt(yOff / gridSize);
		
		if(gridsSkipped < 0)	// Move the gate down instead of up (same yOffset anyway)
			gridsSkipped ++;
		// If the shifted gate would leave the grid, neither the shift nor the new offset is kept.
		if(gatePos + gridsSkipped >= 0 && gateEnd + gridsSkipped <= _spawnGridSize)
		{
			yOff -= gridsSkipped * gridSize;;
			gatePos += gridsSkipped;
			_currentYOffset = yOff;
		}
		
		for(int i = 0; i < gateSize; i++)
		{
			_spawnGrid[gatePos+i] = GRID_GATE;
		}
	}
	
	public virtual void newSpawn ()
	{
		initSpawnGrid();
	
		// With _spawnGridSize instances, every cell outside the gate fills: a 3-cell gate takes 6
		// gulls, and the other 3 attempts find no empty cell.
		int p = Mathf.Min(_currentPreset._instancesPerSpawn, _spawnGridSize);
		for(int i = 0; i < p; i++)
		{
			newSpawnInstance();
		}
		
		// The bonus is placed after the gulls so that it sees their FULL cells.
		if(_spawnBonusNext)
			spawnBonus();
	}
	
	public virtual void newSpawnInstance ()
	{
		int gridLength = _spawnGrid.Length;
		
		// Scans forward with wrap-around to the first EMPTY cell; after more than gridLength+1
		// steps the instance is dropped.
		int iteration = (int)Mathf.Floor(Random.value * gridLength); // randomize position to start with
		
		int checks = 0;
		while(_spawnGrid[iteration] != GRID_EMPTY)
		{
			iteration = (iteration + 1) % gridLength;
			checks ++;
			if(checks > (gridLength+1))
			{
				checks = -1;
				break;
			}
		}
		
		if(checks > -1)
		{
			_spawnGrid[iteration] = GRID_FULL;
			// Cells are spread over the full height, not centred: cell 0 maps to 0, cell 4 to 4.5
			// and cell 8 to 9, plus the group offset.
			float Y = ((float)iteration / (float)(gridLength-1)) * _screenHeight + _currentYOffset;
			
		// Random.value lies in 0 to 1, so a _nightScale of 0.3 passes true roughly 30% of the
		// time.
		if(Random.value <= BackgroundHandler._nightScale)			
		activateGull(Y, true);
		else
		activateGull(Y, false);
		}
		
	}
	
	
	public virtual void doSpawn ( float Y, Transform prefabToSpawn  )
	{
		float xO = Random.Range(-_currentPreset._instanceMaxXOffset,_currentPreset._instanceMaxXOffset);
		
		// x is the spawner's x, minus this frame's Player.PLAYER_DELTA_X, plus a random offset
		// within the preset's _instanceMaxXOffset.
		Vector3 pos = new Vector3((transform.position.x - Player.PLAYER_DELTA_X + xO), transform.position.y - Y, transform.position.z);
		Instantiate( prefabToSpawn, pos, Quaternion.identity );
	}

	public virtual void activateGull ( float Y,  bool bat  )
	{
		float xO = Random.Range(-_currentPreset._instanceMaxXOffset,_currentPreset._instanceMaxXOffset);
		
		Vector3 pos = new Vector3((transform.position.x - Player.PLAYER_DELTA_X + xO), transform.position.y - Y, transform.position.z);
		
		// The ring index advances only when activate returns true, so a refused slot is tried
		// again on the next call.
		if(_birdInstances[_birdIndex].activate( pos, bat ))
		{
			_birdIndex = (_birdIndex+1) % _birdInstancesAmount;
		}
	}
}
