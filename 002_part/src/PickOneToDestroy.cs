public class PickOneToDestroy : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] _gameObjects;

	public virtual void Start()
	{
		// The top is pulled in by 0.001 so that FloorToInt gives at most length - 1. An empty
		// array throws.
		int index = UnityEngine.Mathf.FloorToInt(UnityEngine.Random.Range((float)0, UnityScript.Lang.Extensions.get_length((System.Array)_gameObjects) * 1f - 0.001f));
		UnityEngine.Object.Destroy((UnityEngine.Object)_gameObjects[index]);
		((UnityEngine.Behaviour)this).enabled = false;
	}


}
