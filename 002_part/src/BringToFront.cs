/*
 * Keeps registered sprites at the front of the draw order by calling MoveToFront on them every
 * frame. Sprites are added to a static bottom list or a static top list. Update handles the bottom
 * list first and the top list second, so top-layer sprites are moved last.
 */
using UnityEngine;

public class BringToFront : MonoBehaviour
{
	private static Sprite[] _layerBottom = new Sprite[ 0 ];
	
	private static Sprite[] _layerTop = new Sprite[ 0 ];
	
	private SpriteManager _manager;
	
	public void Awake()
	{
		GameObject go = GameObject.Find(" SpriteManager");
		_manager = go.GetComponent("LinkedSpriteManager") as SpriteManager;
	}
	
	public static void addToLayer( Sprite sprite, bool top )
	{
		if( top )
		{
			if( _layerTop == null )
				_layerTop = new Sprite[ 0 ];
				
			// The list grows by one per call, and duplicates are not checked, so a sprite added
			// twice is moved twice each frame.
			System.Array.Resize( ref _layerTop, _layerTop.Length + 1 );
			_layerTop[_layerTop.Length - 1] = sprite;
		}
		else
		{
			if( _layerBottom == null )
				_layerBottom = new Sprite[ 0 ];
			
			System.Array.Resize( ref _layerBottom, _layerBottom.Length + 1 );
			_layerBottom[_layerBottom.Length - 1] = sprite;
		}
	}
	
	public void Update()
	{
		int i;
		
		// The loop walks backwards, so index 0 is the last sprite moved within its layer.
		for( i = _layerBottom.Length - 1; i >= 0; i-- )
		{
			_manager.MoveToFront( _layerBottom[ i ] );
		}
		
		for( i = _layerTop.Length - 1; i >= 0; i-- )
		{
			_manager.MoveToFront( _layerTop[ i ] );
		}
	}
}
