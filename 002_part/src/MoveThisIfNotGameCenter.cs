/// <summary>
/// Shifts the object by _offset once at Start, with no condition checked.
/// </summary>
public class MoveThisIfNotGameCenter : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 _offset;

	public virtual void Start()
	{
		transform.position = transform.position + _offset;
	}


}
