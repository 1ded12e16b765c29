/*
 * A sprite button that, after the base click handling, fades out and loads the named scene if the
 * button is active. Presses do nothing.
 */
using UnityEngine;
using System.Collections;

public class LoadOnClick : SpriteButton
{
	public string _levelToLoad;
	
	public override IEnumerator clicked()
	{
		StartCoroutine( base.clicked() );
		
		if( !_isActive )
			return null;
		
		Transition.fadeOutAndLoad( _levelToLoad );
		return new object[ 0 ].GetEnumerator();
	}
	
	public override void clickedDown()
	{
		
	}
}
