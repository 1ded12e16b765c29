/// <summary>
/// Places the object's x at the left or right screen edge, measured from the camera's x, plus
/// _offset, once at Start.
/// </summary>
public class PositionAtScreenEdge : UnityEngine.MonoBehaviour
{
	public bool _left;

	public float _offset;

	public virtual void Start()
	{
		float direction = -1;
		if (!_left)
		{
			direction = 1;
		}
		float left = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(0, 0, 0)).x;
		float right = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Screen.width, 0, 0)).x;
		float screenWidth = right - left;
		// With the camera at x 0, a screen 20 units wide, _left true and _offset 1, x = 0 − 10 + 1
		// = −9.
		float x = UnityEngine.Camera.main.transform.position.x + screenWidth * 0.5f * direction + _offset;
		UnityEngine.Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
		enabled = false;
	}


}
