/*
 * Fades out and loads the "menu" scene when the Escape (Android back) key is pressed.
 */
using UnityEngine;

public class GoToMenuOnBack : MonoBehaviour
{
	public void Update()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) )
			Transition.fadeOutAndLoad( "menu" );
	}
}
