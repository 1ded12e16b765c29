/*
 * Fire effect drawn behind the HUD bar. toggleFire(true) shows it at full opacity with y scale
 * 1.5. toggleFire(false) starts a fade in Update, which lowers _fader by 2 per second so alpha
 * falls to 0 and y scale shrinks from 3 to 1 over half a second before it hides.
 */
using System;

using UnityEngine;


[Serializable]
public class HUDFire : MonoBehaviour
{
	private Sprite _sprite;

	private float _fader;

	private bool _burning;

	public virtual void Start()
	{
		var manager = (SpriteManager) GameObject.Find(" SpriteManager").GetComponent("LinkedSpriteManager");
		Vector2 firehud = new Vector2(515f, 1157f);
		_sprite = manager.AddSprite(gameObject, 3.75f, (int) firehud.x, (int) firehud.y, 261, 129, false);
		_sprite.AddAnimation("burning", 3, 16f, -1);
		_sprite.PlayAnim("burning");
		_sprite.SetOffset(new Vector3(0.1f, 0.875f, 0f));
		_sprite.hidden = true;
		BarGui.setFireSpriteBehindBarSprite(_sprite);
	}

	public virtual void toggleFire(bool on)
	{
		// Turning off a fire that isn't burning does nothing, so a running fade is not restarted.
		if (!_burning && !on)
			return;
		if (on)
		{
			_sprite.hidden = false;
			_sprite.SetColor(new Vector4(1f, 1f, 1f, 1f));
			Vector3 scale = transform.localScale;
			scale.y = 1.5f;
			transform.localScale = scale;
		}
		_burning = on;
		_fader = 1f;
	}

	/// <summary>
	/// Shows the fire without setting _burning, so Update fades it out at once.
	/// </summary>
	public virtual void getFire()
	{
		_sprite.hidden = false;
		_sprite.SetColor(new Vector4(1f, 1f, 1f, 1f));
		_fader = 1f;
	}

	public virtual void Update()
	{
		if (_sprite.hidden)
			return;
		if (!_burning)
		{
			_fader = _fader - Time.deltaTime * 2f;
			_sprite.SetColor(new Vector4(1f, 1f, 1f, _fader));
			Vector3 scale = transform.localScale;
			// After 0.25 s of fading _fader is 0.5, giving alpha 0.5 and y scale 2.
			scale.y = 1f + _fader * 2f;
			transform.localScale = scale;
			if (_fader <= 0f)
				_sprite.hidden = true;
		}
	}

	public virtual void setFireSpriteBehindBarSprite(Sprite bar)
	{
		_sprite.manager.MoveBehind(_sprite, bar);
	}

	
}
