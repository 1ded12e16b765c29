/*
 * Pins the object horizontally to the left or right screen edge plus an offset. The offset is
 * computed once in Start from the camera's visible width and applied in LateUpdate, so it follows
 * camera moves made during Update.
 */
using UnityEngine;

public class FollowScreenEdge : MonoBehaviour
{
	public bool _left;
	
	public float _offset;
	
	public void Start()
	{
		float mult = -1;
		
		if( !_left )
			mult = 1;	
		
		float left = Camera.main.ScreenToWorldPoint( new Vector3( 0, 0, 0 ) ).x;
		float right = Camera.main.ScreenToWorldPoint( new Vector3( Screen.width, 0, 0 ) ).x;
		
		float width = right - left;
		
		_offset = width * 0.5f * mult + _offset;
	}
	
	public void LateUpdate()
	{
		Vector3 position = transform.position;
		position.x = Camera.main.transform.position.x + _offset;
		transform.position = position;
	}
}
