/// <summary>
/// Fills the static 100-entry sine table at Awake, unless a large enough table already exists, then
/// destroys its own GameObject. SinusFloat reads the table each Update. The table lives on after
/// this object is destroyed.
/// </summary>
public class SinusLookup : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	public static float[] _values;

	public virtual void Awake()
	{
		int count = 100;
		if (_values == null || _values.Length < count)
		{
			_values = new float[count];
			float step = 0.06283186f;
			for (int i = 0; i < count; i++)
			{
				// Entry i holds the sine of i·0.06283186 radians.
				_values[i] = UnityEngine.Mathf.Sin(step * (float)i);
			}
		}
		UnityEngine.Object.Destroy(gameObject);
	}
}
