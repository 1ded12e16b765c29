/// <summary>
/// Records MenuCreator.VERSION under LAST_RATE_VERSION_KEY, then passes url to Application.OpenURL.
/// </summary>
public class RateOnClick : UnityEngine.MonoBehaviour
{
	public virtual void clickedDown()
	{
		string url = string.Empty;
		UnityEngine.PlayerPrefs.SetString(MenuCreator.LAST_RATE_VERSION_KEY, MenuCreator.VERSION);
		UnityEngine.Application.OpenURL(url);
	}


}
