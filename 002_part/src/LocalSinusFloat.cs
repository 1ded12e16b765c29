/*
 * Bobs the object up and down around its starting local y, reading a 100-entry sine lookup table.
 * _startOffset shifts the phase so that several objects move out of step.
 */
using UnityEngine;

public class LocalSinusFloat : MonoBehaviour
{
	private float _indexPerRadian;
	
	private float _timer;
	
	public float _speed;
	
	private float _startY;
	
	public float _floatScale;
	
	public float _startOffset;
	
	public LocalSinusFloat()
	{
		_speed = 4;
		_floatScale = 30;
		
		// 100 / (2π) ≈ 15.915494, so the table index advances 100 entries per 2π radians, and
		// _speed acts as radians per second.
		_indexPerRadian = 15.915494f;	
	}
	
	public void Start()
	{
		_startY = transform.localPosition.y;
		_timer = 100 * _startOffset;
	}
	
	public void Update()
	{
		// The modulo keeps the index in 0–99 and makes the motion wrap around smoothly.
		_timer = (_timer + Time.deltaTime * _speed * _indexPerRadian) % 100;
		
		float modifier = SinusLookup._values[ Mathf.FloorToInt( _timer ) ] * _floatScale;
		
		Vector3 position = transform.localPosition;
		position.y = _startY + modifier;
		transform.localPosition = position;
	}
}
