/// <summary>
/// Each frame, moves the object's x toward the static _target.x, which ScrollOnClick sets. Start
/// resets the target to the object's own position, so it stays put until a click.
/// </summary>
public class ScrollToPosition : UnityEngine.MonoBehaviour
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
		// The gap is clamped to ±15. A gap of 40 with _scrollSpeed 2 at dt 0.02 moves 0.6 units,
		// so long trips run at a steady speed and only the last 15 units ease in.
		float x = transform.position.x + UnityEngine.Mathf.Clamp(_target.x - transform.position.x, -15, 15) * UnityEngine.Time.deltaTime * _scrollSpeed;
		UnityEngine.Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
	}


}
