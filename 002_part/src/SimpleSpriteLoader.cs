/// <summary>
/// Registers a sprite for this GameObject with the SpriteManager found by name at Start. It
/// optionally moves the sprite to the front, offsets it and attaches a looping UV animation built
/// from a sprite-sheet grid. OnDestroy removes the sprite from its manager. Subclasses read _sprite
/// after base.Start.
/// </summary>
public class SimpleSpriteLoader : UnityEngine.MonoBehaviour
{
	public Sprite _sprite;

	public string _managerName;

	public bool _isBillboarded;

	public UnityEngine.Vector2 _frameSize;

	public UnityEngine.Vector2 _frameLowerLeftCorner;

	public UnityEngine.Vector3 _offset;

	public int _animationLength;

	public float _animationFrameRate;

	public int _animationMapRowLength;

	public bool _bringToFront;


	public SimpleSpriteLoader()
	{
		// The leading space is part of the name; GameObject.Find must match it exactly.
		_managerName = " SpriteManager";
	}

	public virtual void Start()
	{
		UnityEngine.GameObject managerObject = UnityEngine.GameObject.Find(_managerName);
		// The component is looked up by the type name LinkedSpriteManager and used as a
		// SpriteManager.
		SpriteManager spriteManager = managerObject.GetComponent("LinkedSpriteManager") as SpriteManager;
		// The quad is 1 unit wide with a height set by the frame's aspect ratio; a 64×32 frame
		// gives 0.5.
		_sprite = spriteManager.AddSprite(gameObject, 1, _frameSize.y / _frameSize.x, (int)_frameLowerLeftCorner.x, (int)_frameLowerLeftCorner.y, (int)_frameSize.x, (int)_frameSize.y, _isBillboarded);
		if (_bringToFront)
		{
			spriteManager.MoveToFront(_sprite);
		}
		if (_offset != UnityEngine.Vector3.zero)
		{
			_sprite.SetOffset(_offset);
		}
		if (_animationLength > 1)
		{
			// Clamps the frames per row into 1..._animationLength.
			if (_animationMapRowLength > _animationLength)
			{
				_animationMapRowLength = _animationLength;
			}
			else if (_animationMapRowLength < 1)
			{
				_animationMapRowLength = 1;
			}
			// Integer division happens before the cast; for example, 8 frames at 4 per row gives
			// 8/4 + 1 = 3 rows.
			int rows = UnityEngine.Mathf.FloorToInt((float)(_animationLength / _animationMapRowLength)) + 1;
			UVAnimation uVAnimation = new UVAnimation();
			uVAnimation.BuildUVAnim(spriteManager.PixelCoordToUVCoord(_frameLowerLeftCorner), spriteManager.PixelSpaceToUVSpace(_frameSize), _animationMapRowLength, rows, _animationLength, _animationFrameRate);
			uVAnimation.loopCycles = -1;
			_sprite.AddAnimation(uVAnimation);
			_sprite.PlayAnim(uVAnimation);
		}
	}

	public virtual void OnDestroy()
	{
		// Removing the sprite from its manager keeps it from staying drawn after this object is
		// gone.
		if (_sprite != null)
		{
			_sprite.manager.RemoveSprite(_sprite);
		}
	}


}
