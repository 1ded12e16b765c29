using UnityEngine;
using System;

[Serializable]
public class BackgroundObjectRandomizer : MonoBehaviour
{
	////// the first dimensions is the area
	/// it is used to defined UV coords
	public Vector2[] _spriteCorners;
	public Vector2[] _spriteFrameSizes;
	
	/// used to set a random sprite from the range that is defined for each area
	public Vector2[] _spritesForEachIndex;
	
	/// used to set a random color from the range that is defined for each area
	public Color[] _colors;
	public Vector2[] _colorsForEachIndex;
	
	/// used to set a scale with accordance to a random value * modifier
	public float[] _modScalesForEachIndex;
	
	/// used to set a yPos with accordance to a random value
	public float[] _yPositionsForEachIndex;
	
	/// used to set a rotation with accordance to a random value
	public float[] _randRotationsForEachIndex;
	/// used to reverse z axis with randomness
	public bool[] _randFlipForEachIndex;
	
	/// used to create a parallax effect and fix it
	public float _parallaxOffset;
	
	public int _depth;
	
	private int _useSprite;
	private Sprite _sprite;
	private Vector2 _origScale;
	
	
	////// functions
	public virtual void Awake () {
		_origScale = (Vector2)transform.localScale;
		
		/// SpriteManager
		GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
		SpriteManager spriteManagerScript = spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		/// creates the sprite
		_sprite = spriteManagerScript.AddSprite(gameObject, _spriteFrameSizes[_useSprite].x/_spriteFrameSizes[_useSprite].y, 1, (int)_spriteCorners[_useSprite].x, (int)_spriteCorners[_useSprite].y, (int)_spriteFrameSizes[_useSprite].x, (int)_spriteFrameSizes[_useSprite].y, false);
		
		/// sets the linked sprite behind the wave sprite
		spriteManagerScript.MoveBehind(_sprite, BackgroundHandler._waves[_depth]);
		
		
		/// activates correct sprite
		setSprite(_useSprite);
		
		/// deactivates it
		inActivate();
	}
	
	/// called from BackgroundHandler
	public virtual void init (int index, float X) {
		_sprite.hidden = false;
		Vector3 newPos = transform.position;
		newPos.x = X;
		transform.position = newPos;
		setSprite(index);
	}
	
	//used to deactivate the updater to save resources
	public virtual void inActivate () {
		if(_sprite != null)
			_sprite.hidden = true;
		gameObject.active = false;
	}
	
	public virtual void setSprite (int index) {
		
		
		/// chooses a sprite
		int n = (int)UnityEngine.Random.Range(_spritesForEachIndex[index].x,_spritesForEachIndex[index].y+0.999f);
		
		/// if the sprite should be updated
		if(n != _useSprite){
			_useSprite = n;
			
			/// updates the sprite
			_sprite.uvDimensions = _sprite.manager.PixelSpaceToUVSpace(_spriteFrameSizes[_useSprite]);
			_sprite.lowerLeftUV = _sprite.manager.PixelCoordToUVCoord(_spriteCorners[_useSprite]);
			_sprite.SetSizeXY(_spriteFrameSizes[_useSprite].x/_spriteFrameSizes[_useSprite].y, 1);
		}
		/// chooses a color
		int colIndex = Mathf.FloorToInt(UnityEngine.Random.Range(_colorsForEachIndex[index].x,_colorsForEachIndex[index].y+0.999f));
		_sprite.SetColor(_colors[colIndex]);
		
		/// scales the background object
		transform.localScale = _origScale + new Vector2(_modScalesForEachIndex[index]*UnityEngine.Random.value,0);
		
		/// positions the background object
		Vector3 newPos = transform.position;
		// Randomly lowers the object by up to one unit below the area's base height.
		newPos.y = _yPositionsForEachIndex[index]-UnityEngine.Random.value;
		transform.position = newPos;
		
		/// zeroizes the rotation
		transform.rotation = Quaternion.identity;
		
		float yRot = 0;
		
		// A 180 degree turn about Y mirrors the sprite.
		if(_randFlipForEachIndex[index]){
			if(UnityEngine.Random.value > 0.5f ){
				yRot = 180;
			}
		}
		
		/// rotates the background object
		transform.Rotate(new Vector3(0,yRot,UnityEngine.Random.Range(-_randRotationsForEachIndex[index],_randRotationsForEachIndex[index])));
	}
	
	public virtual void Update () {
		if( _parallaxOffset != 0){
			/// moves with half speed
			float deltaX = Player.REAL_DELTA_X * _parallaxOffset;
			
			/// corrects the motion for constant movement
			float smoothX = transform.position.x + deltaX;
			Vector3 newPos = transform.position;
			newPos.x = smoothX;
			transform.position = newPos;
		}

		if( Player.IS_TURBO){
			float newX = transform.position.x - Time.deltaTime*5;
			Vector3 newPos = transform.position;
			newPos.x = newX;
			transform.position = newPos;
		}
		
		/// if is too close to behind, then reset
		if(transform.position.x < Player.PLAYER_X - 6.2f){
			inActivate();
		}
	}
}
