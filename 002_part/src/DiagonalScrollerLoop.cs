/*
 * Scrolls the object along a diagonal, moving two units down in y for each unit it moves in x.
 * When x reaches its starting x, it jumps back by _loop along the same line.
 */
using UnityEngine;

public class DiagonalScrollerLoop : MonoBehaviour
{
	public float _speed;
	public float _loop;
	
	private Vector3 _startPos;
	
	public void Start()
	{
		_startPos = transform.position;
	}
	
	public void Update()
	{
		Vector3 position = transform.localPosition;
		position.x += _speed * Time.deltaTime;
		transform.localPosition = position;
		position = transform.localPosition;
		position.y -= _speed * Time.deltaTime * 2;
		transform.localPosition = position;
		
		// Shifting by _loop in x and by twice _loop in y keeps the object on the same diagonal
		// line.
		if( transform.localPosition.x >= _startPos.x )
		{
			position = transform.localPosition;
			position.x -= _loop;
			transform.localPosition = position;
			position = transform.localPosition;
			position.y += _loop * 2;
			transform.localPosition = position;
		}
	}
}
