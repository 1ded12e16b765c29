/*
 * Turns left-mouse input into messages sent to whatever object a ray from the main camera hits
 * within 100 units. A press on an object tagged "Button" remembers that object and sends it
 * clickedDown. A release sends clicked only if the ray hits that same object. With _useRepeat on,
 * holding the mouse button sends repeatClicked to the Button under the cursor, first after a pause
 * and then at a fixed interval.
 */
using UnityEngine;

public class Clicker : MonoBehaviour
{
	private float _timer;
	public bool _useRepeat;
	public float _pauseBeforeRepeat = 1.5f;
	public float _repeatInterval = 0.4f;
	
	private GameObject _pressedDownOnThisButton;
	
	public void Update()
	{
		// The press is handled before the release, so a press and a release in the same frame
		// still pair up.
		if( Input.GetMouseButtonDown( 0 ) )
			clickDown();
		
		if( Input.GetMouseButtonUp( 0 ) )
			clicker();
			
		if( !_useRepeat )
			return;
			
		if( !Input.GetMouseButton( 0 ) )
			_timer = 0;
		else
		{
			_timer += Time.deltaTime;
			
			// The first repeat fires once the hold passes pause plus interval, e.g. 1.5 + 0.4 =
			// 1.9 s. Subtracting the interval keeps the timer above the pause, so later repeats
			// come every 0.4 s.
			if( _timer > _pauseBeforeRepeat + _repeatInterval )
			{
				_timer -= _repeatInterval;
				
				repeatClick();
			}
		}
	}
	
	public void repeatClick()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// Repeats are not tied to the remembered button, so dragging onto another Button repeats
		// that one instead.
		if( Physics.Raycast( ray, out hit, 100 ) && hit.collider.gameObject.CompareTag( "Button" ) )
		{
			hit.collider.gameObject.SendMessage( "repeatClicked", null, SendMessageOptions.DontRequireReceiver );
		}
	}
	
	public void clicker()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// Pressing one button and releasing over another sends nothing.
		if( Physics.Raycast( ray, out hit, 100 ) && hit.collider.gameObject == _pressedDownOnThisButton )
		{
			hit.collider.gameObject.SendMessage( "clicked", null, SendMessageOptions.DontRequireReceiver );
		}
	}
	
	public void clickDown()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		_pressedDownOnThisButton = null;
		if( Physics.Raycast( ray, out hit, 100 ) )
		{
			if( hit.collider.gameObject.CompareTag( "Button" ) )
			{
				_pressedDownOnThisButton = hit.collider.gameObject;
				hit.collider.gameObject.SendMessage( "clickedDown", null, SendMessageOptions.DontRequireReceiver );
			}
			else
			{
				// Pressing anything but a button forgets the previous one.
				_pressedDownOnThisButton = null;
			}
		}
	}
}
