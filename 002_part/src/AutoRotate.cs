/*
 * Spins the object about its Z axis by _speed degrees per second.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
	public float _speed;
	
	public void Update()
	{
		transform.Rotate( new Vector3( 0, 0, Time.deltaTime * _speed ) );
	}
}
