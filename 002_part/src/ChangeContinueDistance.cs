/*
 * A button that steps the shared Player.CONTINUE_DISTANCE by _valueToChange, keeping it between 0
 * and the lower of the saved best distance and 999500. A press changes it once, and each repeat
 * event changes it several times. When the next step would leave that range, the button
 * deactivates itself and re-activates its partner button.
 */
using UnityEngine;

public class ChangeContinueDistance : MonoBehaviour
{
	public int _valueToChange;
	public TextMesh _counter;
	public GameObject _friendButton;
	
	private int _best;
	
	private int _repeatTimer;
	
	private int _originalValueToChange;
	
	public void Start()
	{
		// The best distance defaults to 0 when nothing is stored, so any positive step is refused.
		_best = PlayerPrefs.GetInt( GameOver._continueDistanceKey, 0 );
		
		if( Player.CONTINUE_DISTANCE + _valueToChange < 0 || Player.CONTINUE_DISTANCE + _valueToChange > _best || Player.CONTINUE_DISTANCE + _valueToChange > 999500 )
			gameObject.SendMessage( "activate", false );
		
		_originalValueToChange = _valueToChange;
		
		display();
	}

	public void repeatClicked()
	{
		// Each repeat adds one more step, up to a cap: successive repeats apply 2, 3, 4, 5, 6,
		// then 7 changes.
		_repeatTimer = Mathf.Min( _repeatTimer + 1, 6 );
		
		for( int i = 0; i < _repeatTimer + 1; i++ )
			change();
	}

	public void clickedDown()
	{
		_repeatTimer = 0;
		
		change();
	}

	public void change()
	{
		if( Player.CONTINUE_DISTANCE + _valueToChange < 0 || Player.CONTINUE_DISTANCE + _valueToChange > _best || Player.CONTINUE_DISTANCE + _valueToChange > 999500 )
			return;
		
		Player.CONTINUE_DISTANCE += _valueToChange;
		
		_friendButton.SendMessage( "activate", true );
		
		// The check runs again after the change so the button turns off as soon as one more step
		// would be out of range.
		if( Player.CONTINUE_DISTANCE + _valueToChange < 0 || Player.CONTINUE_DISTANCE + _valueToChange > _best || Player.CONTINUE_DISTANCE + _valueToChange > 999500 )
			gameObject.SendMessage( "activate", false );
		
		display();
	}
	
	public void display()
	{
		// The text shows kilometres with the fraction rounded down to half a kilometre: 2730 gives
		// a = 2 and b = 730, which becomes 5, displayed as "2.5km".
		int a = Mathf.FloorToInt( Player.CONTINUE_DISTANCE / 1000 );
		int b = (int)( Player.CONTINUE_DISTANCE % 1000 );
		
		if( b < 500 )
			b = 0;
		else
			b = 5;
		
		_counter.text = a + "." + b + "km";
	}
}
