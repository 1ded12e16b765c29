/*
 * Adds an atlas sprite and gives it a "blinking" animation of 25 frames. The first frame uses a
 * different atlas region, and the remaining 24 reuse the region the sprite was created with, so
 * the changed frame shows briefly once per cycle.
 */
using UnityEngine;

public class EyeAnimation : MonoBehaviour
{
	private Sprite _sprite;
	
	public void Start()
	{		
		GameObject go = GameObject.Find(" SpriteManager");
		SpriteManager sm = go.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		_sprite = sm.AddSprite( gameObject, 1, 1676, 95, 111, 92, false );
		
		int length = 25;
		Vector2[] coords = new Vector2[length];
		coords[ 0 ] = sm.PixelCoordToUVCoord( 1783, 95 );
		Vector2 all = sm.PixelCoordToUVCoord( 1676, 95 );
		for( int i = 1; i < length; i++ )
			coords[i] = all;
		
		_sprite.AddAnimation( "blinking", coords, 4, -1 );
		_sprite.PlayAnim( "blinking" );
	}
}
