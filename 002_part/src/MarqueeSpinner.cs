/// <summary>
/// Cycles a TextMesh through _texts with a flip about the x axis. After waiting _pause seconds, it
/// turns the text from 0 to 90 degrees and swaps in the next string while the text is edge-on. It
/// then turns back to 0 and restarts the pause timer. _rotation runs from 0 to 1 and maps to 0–90
/// degrees, so each half of the flip takes 1/_spinSpeed seconds, for example 0.5 s at a speed of 2.
/// </summary>
public class MarqueeSpinner : UnityEngine.MonoBehaviour
{
	public UnityEngine.TextMesh _marquee;

	public string[] _texts;

	private int _currentTextIndex;

	public float _pause;

	private float _timer;

	public float _spinSpeed;

	private float _rotation;

	private bool _spinAway;



	public MarqueeSpinner()
	{
		// The first flip after the pause turns away from the viewer.
		_spinAway = true;
	}

	public virtual void Start()
	{
		// _texts needs at least one entry; the first is shown before any flip.
		_marquee.text = _texts[0];
	}

	public virtual void Update()
	{
		if (!(_timer < _pause))
		{
			if (!_spinAway)
			{
				_rotation = UnityEngine.Mathf.Max(_rotation - UnityEngine.Time.deltaTime * _spinSpeed, 0);
				_marquee.transform.rotation = UnityEngine.Quaternion.Euler(_rotation * 90, 0, 0);
				// Reaching 0 ends the flip and restarts the pause; the timer is only read again
				// once the next Update runs.
				if (!(_rotation > 0))
				{
					_spinAway = true;
					_timer = 0;
				}
			}
			else
			{
				_rotation = UnityEngine.Mathf.Min(_rotation + UnityEngine.Time.deltaTime * _spinSpeed, 1);
				_marquee.transform.rotation = UnityEngine.Quaternion.Euler(_rotation * 90, 0, 0);
				if (!(_rotation < 1))
				{
					_spinAway = false;
					// Wraps the index, so with three texts it goes 2→0.
					_currentTextIndex = (_currentTextIndex + 1) % _texts.Length;
					_marquee.text = _texts[_currentTextIndex];
				}
			}
		}
		else
		{
			_timer += UnityEngine.Time.deltaTime;
		}
	}


}
