/*
 * Rocks the object about z, using a 0..1 phase advanced by _speed each frame to look up a sine.
 */
using UnityEngine;

public class WaveAnimation : MonoBehaviour
{
	private float _timer;
	private Transform _transform;

	public float _rotationMax = 20f;
	public float _speed = 1f;
	public float _timeOffset;
	public float _rotationOffset;

	private void Start()
	{
		_transform = transform;
		_timer = _timeOffset;
	}

	private void Update()
	{
		// Wrapping with %1 keeps the phase below 1 for the lookup.
		_timer = (_timer+(Time.deltaTime * _speed))%1f;
		_transform.rotation = Quaternion.Euler(0f,0f,_rotationMax* SinusLookup.getSinus(_timer)+_rotationOffset);
	}
}
