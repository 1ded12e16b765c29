using UnityEngine;

/// <summary>
/// Simple one shot positioning script
/// which will clac the screen edges x position
/// and will position this object thereby + offset
/// </summary>
public class PositionAtScreenHorizontalEdge : MonoBehaviour
{
	public bool _isLeftEdge;
	public float _offset;
	
	private void Start()
	{
		float dir = 1f;
		if(_isLeftEdge)
			dir = -1f;

		// Screen x 0 and Screen.width give the world x of the left and right edges at the camera's
		// depth.
		float left = Camera.main.ScreenToWorldPoint( Vector3.zero ).x;
		float right = Camera.main.ScreenToWorldPoint( new Vector3( Screen.width, 0, 0 ) ).x;
		float distance = right - left;
		Vector3 pos = transform.position;
		// Half the width left or right of camera centre reaches the edge, for example width 10,
		// camera x 0, right edge, offset -1 gives x 4.
		pos.x = Camera.main.transform.position.x
			+ distance *0.5f*dir // clacs screen edge sub this will go to the edge
				+_offset; // + offset to slightly subside
		transform.position = pos;
		enabled = false;
	}
}
