/*
 * Short-lived hurt flash that scrolls with Player.REAL_DELTA_X, spins, grows evenly and fades
 * through the inherited _sprite. It destroys itself when _timer reaches 1, which takes
 * 1/_timeScale seconds.
 */
using System;

using UnityEngine;


[Serializable]
public class HurtEffect : SimpleSpriteLoader
{
	private float _timer;

	public float _timeScale;

	public virtual void Update()
	{
		_timer = _timer + Time.deltaTime * _timeScale;
		Vector3 position = transform.position;
		position.x = transform.position.x + Player.REAL_DELTA_X;
		transform.position = position;
		transform.Rotate(new Vector3(0f, 0f, Time.deltaTime * -200f));
		Vector3 grownScale = transform.localScale;
		grownScale.x = transform.localScale.x + Time.deltaTime * 2f;
		transform.localScale = grownScale;
		// Copies x into y so the effect keeps an even scale.
		Vector3 evenScale = transform.localScale;
		evenScale.y = transform.localScale.x;
		transform.localScale = evenScale;
		_sprite.SetColor(new Vector4(1f, 1f, 1f, 1f - _timer));
		if (_timer >= 1f)
			GameObject.Destroy(gameObject);
	}

	
}
