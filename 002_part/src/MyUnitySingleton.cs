public class MyUnitySingleton : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	private static MyUnitySingleton instance;

	public static MyUnitySingleton GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// The first instance survives scene loads. Any later copy destroys its whole GameObject.
	/// </summary>
	public virtual void Awake()
	{
		if ((UnityEngine.Object)instance != (UnityEngine.Object)null && (UnityEngine.Object)instance != (UnityEngine.Object)this)
		{
			UnityEngine.Object.Destroy((UnityEngine.Object)((UnityEngine.Component)this).gameObject);
		}
		else
		{
			instance = this;
			UnityEngine.Object.DontDestroyOnLoad((UnityEngine.Object)((UnityEngine.Component)this).gameObject);
		}
	}


}
