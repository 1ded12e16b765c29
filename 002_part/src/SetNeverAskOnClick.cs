/// <summary>
/// On press, stores 1 under NO_ASK_TO_RATE in PlayerPrefs.
/// </summary>
public class SetNeverAskOnClick : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	public static string NO_ASK_TO_RATE = "dontasktoratekey";

	public virtual void clickedDown()
	{
		UnityEngine.PlayerPrefs.SetInt(NO_ASK_TO_RATE, 1);
	}


}
