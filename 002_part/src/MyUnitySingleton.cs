/// <summary>
/// Keeps the first instance that runs Awake alive across scene loads. Any later instance destroys
/// its own GameObject. GetInstance returns null until some instance has run Awake.
/// </summary>
public class MyUnitySingleton : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	private static MyUnitySingleton instance;

	public static MyUnitySingleton GetInstance()
	{
		return instance;
	}

	public virtual void Awake()
	{
		if (instance != null && instance != this)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			instance = this;
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
		}
	}


}
