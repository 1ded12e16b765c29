/// <summary>
/// Bobs the object vertically around its starting y using the shared SinusLookup table instead of
/// calling sine. _timer is a fractional table index that advances by _speed radians per second
/// converted to entries. It wraps at 100, and its floor picks the value that is scaled by
/// _floatScale.
/// </summary>
public class SinusFloat : UnityEngine.MonoBehaviour
{
	private float _indexPerRadian;

	private float _timer;

	public float _speed;

	private float _startY;

	public float _floatScale;

	public float _startOffset;


	public SinusFloat()
	{
		// This is 100/(2π), so _speed is in radians per second over the 100-entry sine table.
		_indexPerRadian = 15.915494f;
		_speed = 4f;
		_floatScale = 30;
	}

	public virtual void Start()
	{
		_startY = transform.position.y;
		// _startOffset is a fraction of the table; 0.25 starts at entry 25.
		_timer = 100 * _startOffset;
	}

	public virtual void Update()
	{
		// At _speed 4 and dt 0.02, the index advances about 1.27 entries per frame.
		_timer = (_timer + UnityEngine.Time.deltaTime * _speed * _indexPerRadian) % 100;
		int index = UnityEngine.Mathf.FloorToInt(_timer);
		// A negative timer, from a negative _speed or _startOffset, stays negative under %, clamps
		// to entry 0 and flips _speed.
		if (index >= SinusLookup._values.Length)
		{
			index = SinusLookup._values.Length - 1;
			_speed *= -1f;
		}
		else if (index < 0)
		{
			index = 0;
			_speed *= -1f;
		}
		// SinusLookup must have run Awake first, or _values is null here.
		float wave = SinusLookup._values[index] * _floatScale;
		float y = _startY + wave;
		UnityEngine.Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
	}


}
