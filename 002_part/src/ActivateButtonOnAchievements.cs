/*
 * Enables or disables a button once, in Start, by comparing the number of taken achievements with
 * _requiredNumber. At or above it, the button is activated and the listed objects are destroyed.
 * Below it, the button is deactivated and the required count is written into the text mesh.
 */
using UnityEngine;

public class ActivateButtonOnAchievements : MonoBehaviour
{
	public SpriteButton _button;
	
	public int _requiredNumber;
	
	public GameObject[] _activateThese;
	public GameObject[] _destroyThese;
	public TextMesh _requiredText;
	
	public void Start()
	{
		int i;
		
		if( Achievements.getTakenAchievements() >= _requiredNumber )
		{
			_button.activate( true );
			
			if( _destroyThese != null )
			{
				for( i = 0; i < _destroyThese.Length; i++ )
					Object.Destroy( _destroyThese[ i ] );
			}
		}
		else
		{
			_button.activate( false );
			
			if( _activateThese != null )
			{
				for( i = 0; i < _activateThese.Length; i++ )
					Object.Destroy( _activateThese[ i ] );
			}
				
			if( _requiredText )
				_requiredText.text = _requiredNumber.ToString();
		}
	}
}
