/*
 * Tiles a grid of _rows by _columns copies of one atlas region onto this object and pushes each
 * copy to the back of the named sprite manager. setColor tints every copy, so it only works after
 * Start has filled the array.
 */
using UnityEngine;

public class LoopedSprite : MonoBehaviour
{
	public int _columns;
	public int _rows;
	
	public string _managerName = " SpriteManager";
	
	public bool _isBillboarded;
	
	public Vector2 _frameSize;
	public Vector2 _frameLowerLeftCorner;
	
	private Sprite[] _sprites;
	
	public void Start()
	{
		GameObject go = GameObject.Find(_managerName);
		SpriteManager sm = go.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		_sprites = new Sprite[ _rows * _columns ];
		
		for( int i = 0; i < _rows; i++ )
		{
			for( int j = 0; j < _columns; j++ )
			{
				// Rows are spaced by the frame's height-to-width ratio and columns by 1. For
				// example, a 256×128 frame gives h = 0.5, so row i sits at y offset 0.5·i and
				// column j at x offset j.
				float h = _frameSize.y / _frameSize.x;
				Sprite sprite = sm.AddSprite( gameObject, 1, h, (int)_frameLowerLeftCorner.x, (int)_frameLowerLeftCorner.y, (int)_frameSize.x, (int)_frameSize.y, _isBillboarded );
				sprite.SetOffset( new Vector3( 1 * j, h * i, 0 ) );
				sm.MoveToBack( sprite );
				
				_sprites[ i * _columns + j ] = sprite;
			}
		}
	}
	
	public void setColor( Color color )
	{
		for( int i = 0; i < _sprites.Length; i++ )
			_sprites[i].SetColor( color );
	}
}
