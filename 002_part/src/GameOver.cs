/*
 * Runs the game-over panel. Awake reads the stored best for the current mode, builds a 6 by 4 grid
 * of mode-tinted backdrop tiles plus wipeout and achievement icon sprites, pins the buttons to
 * screen corners and hides it all, and Start subscribes to "gameover" through Messenger. The
 * _GameOver coroutine shows the panel after a second, records any new best, works out the
 * half-kilometre restart point and saves the furthest one reached. While shown, Update drops the
 * panel from y 15 to 0 and only then forwards taps, jittering the score during a record.
 */
using System;

using UnityEngine;


[Serializable]
public class GameOver : MonoBehaviour
{
	[NonSerialized]
	public static string _bestKey = "best";

	[NonSerialized]
	public static string _tenWavesBestKey = "tenBest";

	/// <summary>
	/// Holds the largest this_total_dist reached, in metres; _GameOver only ever raises it.
	/// </summary>
	[NonSerialized]
	public static string _continueDistanceKey = "continueDist";

	public TextMesh _numbersText;

	public TextMesh _personalBestText;

	public TextMesh _swipeText;

	public TextMesh _continueText;

	public TextMesh _menuText;

	public TextMesh _youSurfedText;

	public TextMesh _newRecordText;

	public TextMesh _totalText;

	public GameObject _tenWavesCounter;

	public Transform _wipeout;

	public Transform _backdrop;

	public Transform _menuButton;

	public Transform _achievementButton;

	public GameObject _achievementIconObject;

	private Sprite _achievementIcon;

	public Color _normalModeColor;

	public Color _tenWavesColor;

	private Vector3 _numbersOriginalPosition;

	private Vector3 _newRecordOriginalPosition;

	private bool _newRecord;

	private float _newRecordDancingTimer;

	private bool _isActive;

	private float _speed;

	private int _best;

	private Sprite _wipeOutSprite;

	/// <summary>
	/// The first backdrop tile made in Awake; Gull.Start moves its sprites behind it, so it must be
	/// set before gulls start.
	/// </summary>
	[NonSerialized]
	public static Sprite _bgSprite;

	/// <summary>
	/// The sprites that show() hides or reveals: the 24 backdrop tiles and the wipeout sprite.
	/// </summary>
	private Sprite[] _sprites;

	private bool _continueFromSelectedDistance;

	/// <summary>
	/// Grows the array by one and copies the old contents, so each push copies all earlier sprites;
	/// Awake makes 25 pushes.
	/// </summary>
	public virtual void pushIntoSpritesArray(Sprite sprite)
	{
		Sprite[] sprites = _sprites;
		_sprites = new Sprite[_sprites.Length + 1];
		sprites.CopyTo(_sprites, 0);
		_sprites[_sprites.Length - 1] = sprite;
	}

	public virtual void Awake()
	{
		_sprites = new Sprite[0];
		if (Player.TEN_WAVES_MODE)
			_best = PlayerPrefs.GetInt(_tenWavesBestKey, 0);
		else
			_best = PlayerPrefs.GetInt(_bestKey, 0);
		printPersonalBest( _best);
		// A stored restartoption of 1 makes the restart point the previously selected distance
		// rather than the one just reached.
		if (PlayerPrefs.GetInt("restartoption", 0) == 1)
			_continueFromSelectedDistance = true;
		var manager = (SpriteManager) GameObject.Find(" SpriteManager").GetComponent("LinkedSpriteManager");
		Vector2 wipeout = new Vector2(1f, 2033f);
		Color color;
		if (Player.TEN_WAVES_MODE)
			color = _tenWavesColor;
		else
			color = _normalModeColor;
		float size = 1.5f;
		float fade = 0f;
		// With fade at 0 the tiles sit 1.5 units apart, columns j to the right and rows i
		// downward, while each is added at 1.8, so neighbours overlap.
		for (int j = 0; j < 6; j++)
		{
			for (int i = 0; i < 4; i++)
			{
				Sprite bg = manager.AddSprite(_backdrop.gameObject, size * 1.2f, 923, 1957, 154, 154, false);
				bg.SetOffset(new Vector3(size * j - i * fade, size * -i - j * fade, 0f));
				bg.SetColor(color);
				pushIntoSpritesArray(bg);
				if (j == 0 && i == 0)
					_bgSprite = bg;
			}
		}
		_wipeOutSprite = manager.AddSprite(_wipeout.gameObject, 10f, (int) wipeout.x, (int) wipeout.y, 880, 254, false);
		pushIntoSpritesArray( _wipeOutSprite);
		// Bottom-left screen corner at depth 10, then moved inward; the menu label follows the
		// button.
		_menuButton.position = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f, 10f));
		_menuButton.position = _menuButton.position + new Vector3(7.2f, 0.83f, 0f);
		_menuText.transform.position = _menuButton.position;
		_numbersOriginalPosition = _numbersText.transform.localPosition;
		_newRecordOriginalPosition = _newRecordText.transform.localPosition;
		_achievementIcon = manager.AddSprite(_achievementIconObject, 0.8f, 768, 250, 115, 114, false);
		Vector2 iconUV = manager.PixelCoordToUVCoord(768, 250);
		// Two identical frames make the idle animation a still icon.
		Vector2[] idleFrames = new Vector2[] {iconUV, iconUV};
		_achievementIcon.AddAnimation("idle", idleFrames, 1f, 0);
		_achievementIcon.AddAnimation("new", 2, 3f, -1);
		// Bottom-right corner for the achievement button. The panel starts at the top-right
		// corner, though show(false) then lifts it to y 15.
		_achievementButton.position = Camera.main.ScreenToWorldPoint(new Vector3((float) Screen.width, 0f, 10f));
		_achievementButton.position = _achievementButton.position + new Vector3(3.7f, 1.62f, 0f);
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3((float) Screen.width, (float) Screen.height, 10f));
		show(false);
	}

	public virtual void Start()
	{
		Messenger.instance.Listen("gameover", this);
	}

	public virtual System.Collections.IEnumerator _GameOver(MessageGameOver message)
	{
		yield return new WaitForSeconds(1f);
		show(true);
		_tenWavesCounter.active = false;
		// Cleared so the Pause component cannot freeze time over the panel.
		Player.PAUSABLE = false;
		// A score equal to the best is not a record.
		if (message._finalScore > _best)
		{
			newPersonalBest(message._finalScore);
			_newRecord = true;
			_newRecordText.renderer.enabled = true;
			_youSurfedText.renderer.enabled = false;
		}
		else
		{
			_newRecord = false;
			_newRecordText.renderer.enabled = false;
			_youSurfedText.renderer.enabled = true;
		}
		if (!Player.TEN_WAVES_MODE)
		{
			string restartText;
			int whole_distance;
			int half_distance;
			int this_total_dist;
			// Below 500 m there is no restart point: all values are 0, the label reads Restart,
			// and the total is hidden because CONTINUE_DISTANCE becomes 0.
			if (Player.DISTANCE < 500f)
			{
				restartText = "Restart";
				whole_distance = 0;
				half_distance = 0;
				this_total_dist = 0;
			}
			else if (_continueFromSelectedDistance)
			{
				// The restart point stays at the earlier CONTINUE_DISTANCE while the total comes
				// from this run: CONTINUE_DISTANCE 1500 and DISTANCE 3200 give Restart from 1.5km
				// and this_total_dist 3000.
				whole_distance = Mathf.FloorToInt(Player.CONTINUE_DISTANCE / 1000);
				if (Player.CONTINUE_DISTANCE % 1000f >= 500)
					half_distance = 5;
				else
					half_distance = 0;
				int whole_total_dist = Mathf.FloorToInt(Player.DISTANCE / 1000);
				int half_total_dist;
				if (Player.DISTANCE % 1000f >= 500)
					half_total_dist = 5;
				else
					half_total_dist = 0;
				restartText = "Restart from " + whole_distance + "." + half_distance + "km";
				this_total_dist = whole_total_dist * 1000 + half_total_dist * 100;
			}
			else
			{
				// Rounds down to half-kilometre steps, capped at 999.5 km: DISTANCE 2730 gives
				// whole 2, half 5, Restart from 2.5km and 2500 m.
				whole_distance = Mathf.FloorToInt(Mathf.Min(Player.DISTANCE, 999500f) / 1000);
				if (Player.DISTANCE % 1000f >= 500)
					half_distance = 5;
				else
					half_distance = 0;
				restartText = "Restart from " + whole_distance + "." + half_distance + "km";
				this_total_dist = whole_distance * 1000 + half_distance * 100;
			}
			// half_distance is 5 or 0, so times 100 adds 500 m or nothing.
			Player.CONTINUE_DISTANCE = whole_distance * 1000 + half_distance * 100;
			_continueText.text = restartText;
			if (Player.CONTINUE_DISTANCE > 0)
			{
				// The total shows 100 m precision from this run's distance: DISTANCE 2730 gives
				// decimals 7 and Total: 2.7km.
				int distance_decimals = Mathf.FloorToInt((Player.DISTANCE % 1000f) / 100);
				int this_total_whole = this_total_dist / 1000;
				_totalText.text = "Total: " + this_total_whole + "." + distance_decimals + "km";
				_totalText.renderer.enabled = true;
			}
			else
				_totalText.renderer.enabled = false;
			int last_continue_total = PlayerPrefs.GetInt(_continueDistanceKey, 0);
			if (this_total_dist > last_continue_total)
				PlayerPrefs.SetInt(_continueDistanceKey, this_total_dist);
		}
		else
			_totalText.renderer.enabled = false;
		if (_swipeText)
			_swipeText.renderer.enabled = false;
		_numbersText.text = message._finalScore + "m";
		_numbersText.transform.localPosition = _numbersOriginalPosition;
		// Plays the "new" animation when Achievements.hasNew() reports true, otherwise the still
		// icon.
		if (Achievements.hasNew())
			_achievementIcon.PlayAnim("new");
		else
			_achievementIcon.PlayAnim("idle");
		// The record sound plays half a second after the panel appears.
		if (_newRecord)
		{
			yield return new WaitForSeconds(0.5f);
			audio.Play();
		}
		Achievements.rePostAllAchievements();
	}

	public virtual void printPersonalBest(int score)
	{
		_personalBestText.text = score + "m";
	}

	/// <summary>
	/// Writes the best under the current mode's key, then updates _best and the label.
	/// </summary>
	public virtual void newPersonalBest(int score)
	{
		if (Player.TEN_WAVES_MODE)
			PlayerPrefs.SetInt(_tenWavesBestKey, score);
		else
			PlayerPrefs.SetInt(_bestKey, score);
		_best = score;
		printPersonalBest( _best);
	}

	public virtual void Update()
	{
		if (_isActive)
		{
			// show() sets _speed to -0.01, so the panel falls from y 15, speeding up by 60 units
			// per second each second, and is clamped at y 0 with _speed 0 on landing.
			if (_speed < 0f)
			{
				_speed = _speed - Time.deltaTime * 60f;
				Vector3 position = transform.position;
				position.y = transform.position.y + _speed * Time.deltaTime;
				transform.position = position;
				if (transform.position.y <= 0f)
				{
					Vector3 landed = transform.position;
					landed.y = 0f;
					transform.position = landed;
					_speed = 0f;
				}
			}
			
			// Taps are ignored until the panel has landed.
			if (_speed == 0f && Input.GetMouseButtonDown(0))
				clicker();
			if (_newRecord)
			{
				_newRecordDancingTimer = _newRecordDancingTimer + Time.deltaTime;
				// Every 0.02 s the score and record labels are moved up to 0.05 units around their
				// stored positions.
				if (_newRecordDancingTimer >= 0.02f)
				{
					_newRecordDancingTimer = _newRecordDancingTimer - 0.02f;
					_numbersText.transform.localPosition = _numbersOriginalPosition + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), UnityEngine.Random.Range(-0.05f, 0.05f), 0f);
					_newRecordText.transform.localPosition = _newRecordOriginalPosition + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), UnityEngine.Random.Range(-0.05f, 0.05f), 0f);
				}
			}
		}
	}

	public virtual void clicker()
	{
		// Only objects tagged Button within 100 units get a clicked message; other hits are
		// ignored.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		bool castRet = Physics.Raycast(ray, out hit, 100f);
		if (castRet)
		{
			if (hit.collider.gameObject.tag == "Button")
			{
				hit.collider.gameObject.SendMessage("clicked");
			}
		}
	}

	/// <summary>
	/// Sets this renderer, each direct child's renderer and active state, and every sprite in
	/// _sprites. It then resets the drop: _isActive follows show, and the panel returns to y 15
	/// with _speed -0.01.
	/// </summary>
	public virtual void show(bool show)
	{
		if (renderer)
			renderer.enabled = show;
		foreach (Transform child in gameObject.transform)
		{
			if (child.renderer)
				child.renderer.enabled = show;
			child.gameObject.active = show;
		}
		for (int index = 0; index < _sprites.Length; index++)
			_sprites[index].hidden = !show;
		_isActive = show;
		_speed = -0.01f;
		Vector3 position = transform.position;
		position.y = 15f;
		transform.position = position;
	}

	
}
