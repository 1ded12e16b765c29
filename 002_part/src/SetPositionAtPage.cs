/// <summary>
/// Sets the object's x to _page times the screen's world width at Start, the same mapping
/// ScrollOnClick uses for scroll targets. For example, page 2 on a screen 20 units wide gives x 40.
/// </summary>
public class SetPositionAtPage : UnityEngine.MonoBehaviour
{
	public int _page;

	public virtual void Start()
	{
		float left = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(0, 0, 0)).x;
		float right = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Screen.width, 0, 0)).x;
		float pageWidth = right - left;
		float x = _page * pageWidth;
		UnityEngine.Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
	}


}
