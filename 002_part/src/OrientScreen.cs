/// <summary>
/// Every frame, when the device is held in either landscape orientation and the screen does not
/// match it, switches the screen to that landscape orientation. Any other device orientation leaves
/// the screen as it is.
/// </summary>
public class OrientScreen : UnityEngine.MonoBehaviour
{
	public virtual void Update()
	{
		if (UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.LandscapeRight && UnityEngine.Screen.orientation != UnityEngine.ScreenOrientation.LandscapeRight)
		{
			UnityEngine.Screen.orientation = UnityEngine.ScreenOrientation.LandscapeRight;
		}
		if (UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.LandscapeLeft && UnityEngine.Screen.orientation != UnityEngine.ScreenOrientation.LandscapeLeft)
		{
			UnityEngine.Screen.orientation = UnityEngine.ScreenOrientation.LandscapeLeft;
		}
	}


}
