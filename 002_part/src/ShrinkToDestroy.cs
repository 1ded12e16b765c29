public class ShrinkToDestroy : UnityEngine.MonoBehaviour
{
	public float _shrinkRate;

	public virtual void Update()
	{
		// Shrinks x linearly, copies it to y to keep the shape, and destroys the object at zero or
		// below.
		float newScale = ((UnityEngine.Component)this).transform.localScale.x - _shrinkRate * UnityEngine.Time.deltaTime;
		UnityEngine.Vector3 localScale = ((UnityEngine.Component)this).transform.localScale;
		localScale.x = newScale;
		((UnityEngine.Component)this).transform.localScale = localScale;
		float scaleX = ((UnityEngine.Component)this).transform.localScale.x;
		UnityEngine.Vector3 uniformScale = ((UnityEngine.Component)this).transform.localScale;
		uniformScale.y = scaleX;
		((UnityEngine.Component)this).transform.localScale = uniformScale;
		if (!(((UnityEngine.Component)this).transform.localScale.x > 0))
		{
			UnityEngine.Object.Destroy((UnityEngine.Object)((UnityEngine.Component)this).gameObject);
		}
	}


}
