/// <summary>
/// Drives a sprite, set up by the base SimpleSpriteLoader, that stays hidden until init places it.
/// Each frame it bobs on a sine of _timer scaled by _floatScale, drifts right at a random integer
/// speed and spins at _rotSpeed. It hides again once _timer reaches _hidePhase, at 4.712389
/// radians, where the sine is about −1, so it vanishes at the bottom of a dip.
/// </summary>
public class MenuWaveMovement : SimpleSpriteLoader
{
	private float _hidePhase;

	private float _timer;

	public float _speed;

	private float _xSpeed;

	private float _startY;

	public float _floatScale;

	public float _startOffset;

	public float _startRot;

	public float _rotSpeed;


	public MenuWaveMovement()
	{
		_hidePhase = 4.712389f;
		_timer = -1.5707964f;
		_speed = 4;
		_floatScale = 1;
	}

	public override void Start()
	{
		base.Start();
		if (_sprite == null)
		{
			UnityEngine.Debug.LogError("*** _Sprite == NULL in MenuWaveMovement.js !");
			enabled = false;
		}
		else
		{
			// Kept hidden until init supplies a position.
			_sprite.hidden = true;
		}
	}

	public virtual void init(UnityEngine.Vector3 pos)
	{
		transform.position = pos;
		_startY = pos.y;
		// _startOffset is a fraction of _hidePhase. At 0 the wave starts at phase 0, and with the
		// default _speed of 4 rad/s the sprite stays visible for 4.712389/4 ≈ 1.18 s.
		_timer = _hidePhase * _startOffset;
		// The int overload of Random.Range excludes its maximum, so the speed is 7 to 12 units per
		// second.
		_xSpeed = UnityEngine.Random.Range(7, 13);
		transform.rotation = UnityEngine.Quaternion.Euler(0, 0, _startRot);
		_sprite.hidden = false;
	}

	public virtual void Update()
	{
		_timer += UnityEngine.Time.deltaTime * _speed;
		float wave = UnityEngine.Mathf.Sin(_timer) * _floatScale;
		float y = _startY + wave;
		UnityEngine.Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
		float x = transform.position.x + UnityEngine.Time.deltaTime * _xSpeed;
		UnityEngine.Vector3 movedPosition = transform.position;
		movedPosition.x = x;
		transform.position = movedPosition;
		transform.Rotate(new UnityEngine.Vector3(0, 0, UnityEngine.Time.deltaTime * -_rotSpeed));
		// Once hidden, the sprite stays hidden until init is called again, even though movement
		// continues.
		if (!(_timer < _hidePhase))
		{
			_sprite.hidden = true;
		}
	}
}
