/// <summary>
/// At Awake, spawns a copy of _mainMenu at that object's position and destroys the template,
/// _ratePopUp and this creator itself. The static VERSION and LAST_RATE_VERSION_KEY are what
/// RateOnClick records when the player chooses to rate.
/// </summary>
public class MenuCreator : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject _mainMenu;

	public UnityEngine.GameObject _ratePopUp;

	public UnityEngine.GameObject _touchText;

	[System.NonSerialized]
	public static bool CAME_FROM_INGAME;

	[System.NonSerialized]
	public static string VERSION = "1.0";

	[System.NonSerialized]
	public static string LAST_RATE_VERSION_KEY = "lastrateversion";

	public virtual void Awake()
	{
		// The copy is made from _mainMenu before the template is queued for destruction.
		UnityEngine.Object.Instantiate(_mainMenu, _mainMenu.transform.position, UnityEngine.Quaternion.identity);
		UnityEngine.Object.Destroy(_mainMenu);
		UnityEngine.Object.Destroy(_ratePopUp);
		UnityEngine.Object.Destroy(gameObject);
	}


}
