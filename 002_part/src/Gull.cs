/*
 * Pooled seagull or bat sprite that stays inactive until activate places it. Start builds the
 * sprite with three looping animations at slightly random rates, caches the UV sizes of the small
 * and big frames, puts it behind GameOver._bgSprite and deactivates the object. Update returns it
 * to the pool once it is 5 units left of the player.
 */
using System;

using UnityEngine;


[Serializable]
public class Gull : MonoBehaviour
{
	private Sprite _sprite;

	public bool _bat;

	private Vector2 _smallDimensions;

	private Vector2 _bigDimensions;

	public virtual void Start()
	{
		var manager = (SpriteManager) GameObject.Find(" SpriteManager").GetComponent("LinkedSpriteManager");
		_sprite = manager.AddSprite(gameObject, 2.6125f, 1.9f, 0, 247, 77, 56, false);
		_sprite.AddAnimation("bat", Player.BAT_ANIMATION, (float) (40 + UnityEngine.Random.Range(0, 5)), -1);
		_sprite.AddAnimation("big", Player.BIG_BIRDIE_ANIMATION, (float) (8 + UnityEngine.Random.Range(0, 5)), -1);
		_sprite.AddAnimation("normal", Player.BIRDIE_ANIMATION, (float) (8 + UnityEngine.Random.Range(0, 5)), -1);
		_smallDimensions = manager.PixelSpaceToUVSpace(new Vector2(77f, 56f));
		_bigDimensions = manager.PixelSpaceToUVSpace(new Vector2(101f, 76f));
		manager.MoveBehind(_sprite, GameOver._bgSprite);
		destroy();
	}

	public virtual bool activate(Vector3 pos, bool bat)
	{
		// Returning false tells the caller this gull is already in use.
		if (gameObject.active)
			return false;
		gameObject.active = true;
		transform.position = pos;
		_sprite.hidden = false;
		if (bat)
		{
			_sprite.PlayAnim("bat");
			_sprite.SetSizeXY(2.6125f, 1.9f);
			_sprite.uvDimensions = _smallDimensions;
		}
		else if (UnityEngine.Random.value >= 0.9f)
		{
			_sprite.PlayAnim("big");
			_sprite.SetSizeXY(2.8875f, 2.1f);
			_sprite.uvDimensions = _bigDimensions;
		}
		else
		{
			_sprite.PlayAnim("normal");
			_sprite.SetSizeXY(2.6125f, 1.9f);
			_sprite.uvDimensions = _smallDimensions;
		}
		// A random start point keeps pooled birds from flapping in step.
		_sprite.StepAnim(UnityEngine.Random.value);
		return true;
	}

	public virtual void destroy()
	{
		// There is nothing to hide before Start has created the sprite.
		if (_sprite == null)
			return;
		_sprite.hidden = true;
		gameObject.active = false;
	}

	public virtual void Update()
	{
		if (transform.position.x < Player.PLAYER_X - 5f)
			destroy();
	}

	
}
