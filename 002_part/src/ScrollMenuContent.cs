/// <summary>
/// Holds a vertical scroll position. clicked copies it into ScrollToPositionY's shared static
/// target, and MainMenu calls it on a swipe.
/// </summary>
public class ScrollMenuContent : UnityEngine.MonoBehaviour
{
	public float _scrollTo;

	private UnityEngine.Vector3 _target;

	public virtual void Start()
	{
		// Only y is kept; ScrollToPositionY ignores the target's x and z.
		_target = new UnityEngine.Vector3(0, _scrollTo, 0);
	}

	public virtual void clicked()
	{
		ScrollToPositionY._target = _target;
	}


}
