/// <summary>
/// At Start, destroys one randomly chosen entry of _gameObjects and then disables itself.
/// </summary>
public class PickOneToDestroy : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] _gameObjects;

	public virtual void Start()
	{
		// The float range tops out at Length−0.001, so the floor is 0 to Length−1; with three
		// objects, 2.999 floors to 2.
		int index = UnityEngine.Mathf.FloorToInt(UnityEngine.Random.Range(0, _gameObjects.Length - 0.001f));
		UnityEngine.Object.Destroy(_gameObjects[index]);
		enabled = false;
	}


}
