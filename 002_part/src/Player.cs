using System;

using UnityEngine;

/// <summary>
/// The surfer, on the object tagged "Player" (a trigger collider, with a child tagged "Close Shave"
/// whose larger collider catches near misses). It moves right; each time it comes down on the sea a
/// wave throws it up again, and holding a touch makes it float (slow rise, slow fall) so it can be
/// steered through the gaps. The run's statics are read by most scripts of the game scene.
/// </summary>
[Serializable]
public class Player : MonoBehaviour
{
	[NonSerialized] public static float DISTANCE;
	/// <summary>Where the next run starts, in metres (GameOver and ChangeContinueDistance set it).</summary>
	[NonSerialized] public static float CONTINUE_DISTANCE;
	[NonSerialized] public static float PLAYER_X;
	/// <summary>Metres the run advanced this frame; 0 once it is over.</summary>
	[NonSerialized] public static float PLAYER_DELTA_X;
	/// <summary>How far the surfer, and the view with it, moved along x this frame; it keeps gliding after the run.</summary>
	[NonSerialized] public static float REAL_DELTA_X;
	[NonSerialized] public static bool IS_ALIVE;
	[NonSerialized] public static bool IS_TURBO;
	[NonSerialized] public static bool TEN_WAVES_MODE;
	[NonSerialized] public static bool PAUSABLE;
	[NonSerialized] public static int BARRELS_COLLECTED_IN_A_ROW;
	[NonSerialized] public static int PLAYER_CHARACTER;
	public static int CHARACTER_STANDARD = 0;
	public static int CHARACTER_ROBY = 1;
	public static int CHARACTER_BLUEBERRY = 2;
	public static int CHARACTER_WALKIETONKY = 3;
	public static int CHARACTER_IJI = 4;

	/// <summary>Gull animation frames (lower-left UV of each cell), made from the atlas in Awake.</summary>
	[NonSerialized] public static Vector2[] BAT_ANIMATION;
	[NonSerialized] public static Vector2[] BIG_BIRDIE_ANIMATION;
	[NonSerialized] public static Vector2[] BIRDIE_ANIMATION;

	// HurtEffect prefab, left where a hazard hits.
	public GameObject _hurtEffect;
	// PlayerDies prefab, thrown twice on a hit: once for the character and once as the board.
	public GameObject _dies;
	// Smoke prefab, pooled for the turbo trail.
	public GameObject _smoke;
	// The turbo gauge of the HUD.
	public BarGui _bar;
	public TurboDistanceCounter _turboCounter;
	// Pop-up counting the close shaves of the run.
	public ChallengeCounter _challengeCounter;
	// Waves left in ten-waves mode (the object GameOver knows as _tenWavesCounter).
	public TextMesh _wavesText;
	public BackgroundHandler _background;

	private float _speed = 8;
	private float _turboSpeed = 20;
	// Speed a wave throws the surfer up with; gravity while the touch is held, and while it is not.
	private float _jumpSpeed = 10;
	private float _holdGravity = 5;
	private float _gravity = 30;
	private float _seaY = -3.8f;
	private float _topY = 4.2f;
	// Gauge shares (1 is full); a turbo empties a full gauge in _turboTime seconds.
	private float _closeShaveFill = 0.1f;
	private float _barrelFill = 0.25f;
	private float _birdFill = 0.05f;
	private float _turboTime = 5;
	// Screen widths (or heights) per second a moving touch needs to count as a swipe.
	private float _swipeSpeed = 2;

	[NonSerialized] public static string _travelledKey = "travelled";
	[NonSerialized] public static string _birdsKey = "birds";

	// Ten hops with no touch come to about 55 m: a ten-waves run at most this long surfed the minimal distance.
	private static int MINIMAL_SCORE = 60;

	// Width, left, bottom, pixel width and height of each character's cell, as PlayerDies draws them.
	private static float[,] CHARACTER_CELLS = {{1.5f, 311, 99, 99, 98}, {1.5f, 1656, 240, 92, 119}, {1.4f, 339, 370, 83, 86}, {1.5f, 1317, 1151, 90, 101}, {1.9f, 1102, 1263, 166, 101}};

	private static float _startDistance;
	private static int _bossesCleared;

	private Sprite _boardSprite;
	private Sprite _characterSprite;
	private SinusWave _rocking;
	private Smoke[] _smokes;
	private int _smokeIndex;
	private float _smokeTimer;
	private float _ySpeed;
	private float _gauge;
	private bool _onlyCloseShaves;
	private bool _usedTurbo;
	private float _turboStart;
	private int _waves;
	private int _closeShaves;
	private int _headBumps;
	private int _travelled;

	public virtual void Awake()
	{
		var manager = (SpriteManager) GameObject.Find(" SpriteManager").GetComponent("LinkedSpriteManager");
		// Rows of cells beside the gull's first frame at (0, 247): small birds, big birds, bats.
		BIRDIE_ANIMATION = frames(manager, 247, 77, 3);
		BIG_BIRDIE_ANIMATION = frames(manager, 323, 101, 3);
		BAT_ANIMATION = frames(manager, 379, 77, 4);
		int c = PLAYER_CHARACTER;
		_boardSprite = manager.AddSprite(gameObject, 1.5f, 318, 135, 106, 36, false);
		_boardSprite.SetOffset(new Vector3(0f, -0.55f, 0f));
		_characterSprite = manager.AddSprite(gameObject, CHARACTER_CELLS[c, 0], (int) CHARACTER_CELLS[c, 1], (int) CHARACTER_CELLS[c, 2], (int) CHARACTER_CELLS[c, 3], (int) CHARACTER_CELLS[c, 4], false);
		_characterSprite.SetOffset(new Vector3(0f, 0.2f, 0f));
		BringToFront.addToLayer(_boardSprite, false);
		BringToFront.addToLayer(_characterSprite, true);
		// The four wave strips ride along the bottom of the view; wave 0 is the front one.
		Transform cam = Camera.main.transform;
		for (int i = 3; i >= 0; i--)
		{
			Transform wave = new GameObject("Wave " + i).transform;
			wave.position = new Vector3(cam.position.x, _seaY - 0.8f + i * 0.3f, 0f);
			wave.parent = cam;
			BackgroundHandler.addWave(manager.AddSprite(wave.gameObject, 18f, 1, 1830, 512, 64, false), i);
		}
		_rocking = GetComponent(typeof(SinusWave)) as SinusWave;
	}

	public virtual Vector2[] frames(SpriteManager manager, int bottom, int width, int count)
	{
		Vector2[] result = new Vector2[count];
		for (int i = 0; i < count; i++)
			result[i] = manager.PixelCoordToUVCoord(width * i, bottom);
		return result;
	}

	public virtual void Start()
	{
		_smokes = new Smoke[8];
		for (int i = 0; i < _smokes.Length; i++)
			_smokes[i] = (Instantiate(_smoke, transform.position, Quaternion.identity) as GameObject).GetComponent(typeof(Smoke)) as Smoke;
		Messenger.instance.Listen("player", this);
		startRun();
	}

	public virtual void startRun()
	{
		DISTANCE = CONTINUE_DISTANCE;
		_startDistance = DISTANCE;
		IS_ALIVE = true;
		PAUSABLE = true;
		IS_TURBO = false;
		BARRELS_COLLECTED_IN_A_ROW = 0;
		_bossesCleared = 0;
		_gauge = 0;
		_onlyCloseShaves = true;
		_usedTurbo = false;
		_waves = 0;
		_closeShaves = 0;
		_headBumps = 0;
		_ySpeed = 0;
		_travelled = PlayerPrefs.GetInt(_travelledKey, 0);
		Vector3 position = transform.position;
		position.y = _seaY;
		transform.position = position;
		_boardSprite.hidden = _characterSprite.hidden = false;
		_wavesText.gameObject.active = TEN_WAVES_MODE;
		_wavesText.text = "10";
	}

	public virtual void _Restart(MessageRestart message)
	{
		// Birds left from the last run would be met again at once.
		foreach (Gull gull in FindObjectsOfType(typeof(Gull)))
			gull.destroy();
		startRun();
		_bar.setScale(0);
		_background.reset();
	}

	public static int getScore()
	{
		return Mathf.FloorToInt(DISTANCE - _startDistance);
	}

	/// <summary>Bosses report their defeat by index 0 to 4; all five in one standard run earn an award.</summary>
	public static void setClearBoss(int boss)
	{
		_bossesCleared |= 1 << boss;
		if (_bossesCleared == 31 && !TEN_WAVES_MODE)
			Achievements.postAchievement(Achievements.Ach_ALLBOSSESONERUN);
	}

	public virtual void Update()
	{
		float dt = Time.deltaTime;
		Vector3 position = transform.position;
		if (!IS_ALIVE)
		{
			PLAYER_DELTA_X = 0;
			REAL_DELTA_X = _speed * dt;
			position.x += REAL_DELTA_X;
			transform.position = position;
			PLAYER_X = position.x;
			return;
		}
		if (IS_TURBO)
			turbo(dt);
		else if (_gauge >= 1 && swiped())
			startTurbo();
		PLAYER_DELTA_X = REAL_DELTA_X = (IS_TURBO ? _turboSpeed : _speed) * dt;
		DISTANCE += PLAYER_DELTA_X;
		position.x += REAL_DELTA_X;
		PLAYER_X = position.x;
		_ySpeed -= (Input.GetMouseButton(0) ? _holdGravity : _gravity) * dt;
		position.y += _ySpeed * dt;
		if (position.y > _topY)
		{
			position.y = _topY;
			if (_ySpeed > 0)
				headBump();
		}
		transform.position = position;
		new MessageSetScore(getScore());
		checkAchievements();
		if (position.y < _seaY)
			nextWave();
	}

	public virtual bool swiped()
	{
		Vector2 delta = TouchInput.getHighestScreenDelta();
		return Mathf.Abs(delta.x) > _swipeSpeed || Mathf.Abs(delta.y) > _swipeSpeed;
	}

	/// <summary>The surfer came down on the sea: the next wave throws it up, unless ten-waves mode has used its ten.</summary>
	public virtual void nextWave()
	{
		Vector3 position = transform.position;
		position.y = _seaY;
		transform.position = position;
		if (TEN_WAVES_MODE && _waves >= 10)
		{
			_ySpeed = 0;
			endRun();
			return;
		}
		_waves++;
		_ySpeed = _jumpSpeed;
		_wavesText.text = (10 - _waves).ToString();
	}

	public virtual void headBump()
	{
		_ySpeed = 0;
		_headBumps++;
		_rocking.shake();
		post(_headBumps >= 100, Achievements.Ach_HEAD100);
		post(_headBumps >= 200, Achievements.Ach_HEAD200);
	}

	public virtual void onBonusEnter(GameObject bonus)
	{
		(bonus.GetComponent(typeof(Bonus)) as Bonus).destroy();
		BARRELS_COLLECTED_IN_A_ROW++;
		post(BARRELS_COLLECTED_IN_A_ROW >= 20, Achievements.Ach_BARRELSINAROW1);
		post(BARRELS_COLLECTED_IN_A_ROW >= 30, Achievements.Ach_BARRELSINAROW2);
		_onlyCloseShaves = false;
		fill(_barrelFill);
	}

	public virtual void _CloseShave(MessageCloseShave message)
	{
		if (!IS_ALIVE || IS_TURBO)
			return;
		_closeShaves++;
		// The count flies away from the hazard.
		Vector3 away = new Vector3(0f, transform.position.y >= message._y ? 1f : -1f, 0f);
		_challengeCounter.show(transform.position + away, away, _closeShaves);
		_rocking.shake();
		fill(_closeShaveFill);
	}

	public virtual void fill(float amount)
	{
		bool wasFull = _gauge >= 1;
		// Tenths added up fall just short of 1 in floats; BarGui shows a full gauge only at exactly 1.
		_gauge = _gauge + amount > 0.999f ? 1f : _gauge + amount;
		if (IS_TURBO || wasFull)
			return;
		_bar.setScale(_gauge);
		post(_gauge >= 1 && _onlyCloseShaves, Achievements.Ach_CLOSESHAVETOTURBO);
	}

	public virtual void onHazardousEnter(GameObject hazard)
	{
		if (!IS_TURBO)
		{
			die();
			return;
		}
		Gull gull = hazard.GetComponent(typeof(Gull)) as Gull;
		if (gull)
		{
			gull.destroy();
			int birds = PlayerPrefs.GetInt(_birdsKey, 0) + 1;
			PlayerPrefs.SetInt(_birdsKey, birds);
			post(birds >= 1000, Achievements.Ach_BIRDS1);
			post(birds >= 5000, Achievements.Ach_BIRDS2);
			fill(_birdFill);
		}
		else if (hazard.GetComponent(typeof(Boss)))
		{
			hazard.SendMessage("bossDefeated", SendMessageOptions.DontRequireReceiver);
			hazard.SendMessage("destroy");
			// A defeated boss flies off and must not hurt the surfer on the way.
			Destroy(hazard.GetComponent(typeof(Hazardous)));
		}
	}

	public virtual void startTurbo()
	{
		IS_TURBO = true;
		_usedTurbo = true;
		_turboStart = DISTANCE;
		_smokeTimer = 0;
		_turboCounter.show();
		post(TEN_WAVES_MODE, Achievements.Ach_TURBOIN10WAVES);
	}

	public virtual void turbo(float dt)
	{
		_gauge -= dt / _turboTime;
		int metres = Mathf.FloorToInt(DISTANCE - _turboStart);
		_turboCounter.setCounter(metres);
		post(metres >= 150, Achievements.Ach_TURBODISTANCE1);
		post(metres >= 250, Achievements.Ach_TURBODISTANCE2);
		// A puff of smoke every metre and a half marks the trail.
		_smokeTimer -= PLAYER_DELTA_X;
		if (_smokeTimer <= 0)
		{
			_smokeTimer = 1.5f;
			_smokeIndex = (_smokeIndex + 1) % _smokes.Length;
			_smokes[_smokeIndex].show(transform.position);
		}
		if (_gauge <= 0)
			endTurbo();
		else
			_bar.setScale(_gauge);
	}

	public virtual void endTurbo()
	{
		IS_TURBO = false;
		_gauge = 0;
		_onlyCloseShaves = true;
		_bar.setScale(0);
		_turboCounter.turboOver();
		new MessageTurboEnd();
	}

	public virtual void die()
	{
		Instantiate(_hurtEffect, transform.position, Quaternion.identity);
		Instantiate(_dies, transform.position, Quaternion.identity);
		GameObject board = Instantiate(_dies, transform.position, Quaternion.identity) as GameObject;
		(board.GetComponent(typeof(PlayerDies)) as PlayerDies)._board = true;
		_boardSprite.hidden = _characterSprite.hidden = true;
		endRun();
	}

	public virtual void endRun()
	{
		if (IS_TURBO)
			endTurbo();
		IS_ALIVE = false;
		PAUSABLE = false;
		int score = getScore();
		PlayerPrefs.SetInt(_travelledKey, _travelled + score);
		post(TEN_WAVES_MODE && score <= MINIMAL_SCORE, Achievements.Ach_MINIMAL);
		new MessageGameOver(score);
	}

	public virtual void checkAchievements()
	{
		int score = getScore();
		post(score >= 250, Achievements.Ach_SURF1);
		post(score >= 500, Achievements.Ach_SURF2);
		post(score >= 1000, Achievements.Ach_SURF3);
		post(score >= 2000, Achievements.Ach_SURF4);
		post(score >= 3000, Achievements.Ach_SURF5);
		post(_travelled + score >= 2000, Achievements.Ach_TRAVEL1);
		post(_travelled + score >= 5000, Achievements.Ach_TRAVEL2);
		post(_travelled + score >= 10000, Achievements.Ach_TRAVEL3);
		post(score >= 1000 && _closeShaves == 0, Achievements.Ach_NOCLOSESHAVE);
		post(score >= 1000 && !_usedTurbo && !TEN_WAVES_MODE, Achievements.Ach_LONGSTANDARDNOTURBO);
		post(TEN_WAVES_MODE && score >= 300, Achievements.Ach_LONG10WAVES);
		post(TEN_WAVES_MODE && score >= 180 && !_usedTurbo, Achievements.Ach_LONG10WAVESNOTURBO);
		post(TEN_WAVES_MODE && score >= 100 && !_usedTurbo, Achievements.Ach_SHORT10WAVESNOTURBO);
	}

	/// <summary>Achievements.postAchievement itself keeps an award from being posted twice.</summary>
	public virtual void post(bool holds, int achievement)
	{
		if (holds)
			Achievements.postAchievement(achievement);
	}

	public virtual void OnDestroy()
	{
		// The statics outlive the scene: nothing should drift or burn in the next one.
		PLAYER_DELTA_X = REAL_DELTA_X = 0;
		IS_TURBO = false;
		PAUSABLE = false;
	}
}
