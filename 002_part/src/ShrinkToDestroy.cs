/// <summary>
/// Shrinks the object each frame by _shrinkRate per second on x, copies x into y and destroys the
/// object once x reaches 0 or below. The z scale is left unchanged. A scale of 1 at a rate of 2
/// lasts 0.5 s.
/// </summary>
public class ShrinkToDestroy : UnityEngine.MonoBehaviour
{
	public float _shrinkRate;

	public virtual void Update()
	{
		float newScale = transform.localScale.x - _shrinkRate * UnityEngine.Time.deltaTime;
		UnityEngine.Vector3 localScale = transform.localScale;
		localScale.x = newScale;
		transform.localScale = localScale;
		float scaleX = transform.localScale.x;
		UnityEngine.Vector3 uniformScale = transform.localScale;
		uniformScale.y = scaleX;
		transform.localScale = uniformScale;
		if (!(transform.localScale.x > 0))
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}


}
