/// <summary>
/// Moves the object's y toward the static _target.y, which ScrollMenuContent sets. Start resets the
/// target to the object's own position, so nothing moves until a swipe.
/// </summary>
public class ScrollToPositionY : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	public static UnityEngine.Vector3 _target;

	public float _scrollSpeed;

	public virtual void Start()
	{
		_target = transform.position;
	}

	public virtual void Update()
	{
		// Proportional and unclamped: a gap of 10 with _scrollSpeed 5 at dt 0.02 moves 1 unit, and
		// each step shrinks with the gap.
		float y = transform.position.y + (_target.y - transform.position.y) * UnityEngine.Time.deltaTime * _scrollSpeed;
		UnityEngine.Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
	}


}
