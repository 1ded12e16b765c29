using UnityEngine;

public class SinusLookup : MonoBehaviour
{
	private static float[] _values;
	private const int _valueCount = 200;

	private void Awake ()
	{
		init();
		enabled = false;
	}

	public static void init()
	{
		_values = new float[_valueCount];
		// One step is 2π/200, so index 50 holds sin(π/2) = 1.
		float dt = Mathf.PI*2f/_valueCount;
		for(int i = 0; i< _valueCount; ++i)
			_values[i] = Mathf.Sin(dt*i);
	}

	/// <summary>
	/// Gets the sinus that matches t==(0,1].
	/// </summary>
	/// <returns>The sinus lookup of the provided time.</returns>
	/// <param name="loopPosition">a value between 0..1(exclusive)</param>
	public static float getSinus( float loopPosition )
	{
		if(_values == null) init();
		// Input must be in [0,1): 1 gives index 200, outside the table, and negatives give
		// negative indices.
		loopPosition *= _valueCount;
		return _values[(int)loopPosition];
	}
}
