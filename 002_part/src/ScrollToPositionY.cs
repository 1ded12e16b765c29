public class ScrollToPositionY : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	public static UnityEngine.Vector3 _target;

	public float _scrollSpeed;

	public virtual void Start()
	{
		_target = ((UnityEngine.Component)this).transform.position;
	}

	public virtual void Update()
	{
		// Eases y toward the target with no clamp, unlike the horizontal scroller.
		float y = ((UnityEngine.Component)this).transform.position.y + (_target.y - ((UnityEngine.Component)this).transform.position.y) * UnityEngine.Time.deltaTime * _scrollSpeed;
		UnityEngine.Vector3 position = ((UnityEngine.Component)this).transform.position;
		position.y = y;
		((UnityEngine.Component)this).transform.position = position;
	}


}
