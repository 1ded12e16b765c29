/*
 * Reusable smoke puff. Start gives it a sprite and a random tilt from -45 to 44 degrees, then
 * hides and deactivates it at once. show reactivates it near a position and fades it in, and
 * Update deactivates it again once its x drops below Player.PLAYER_X - 5.
 */
using UnityEngine;

[System.Serializable]
public class Smoke : MonoBehaviour{
	private Sprite _sprite;
	private float _fader;
	
	public Smoke()
	{
	}
	
	public virtual void Start ()
	{
		GameObject spriteManagerGO = GameObject.Find (" SpriteManager");
		SpriteManager _SM =  spriteManagerGO.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		_sprite = _SM.AddSprite( gameObject, Random.Range(1,2), 578,252,100,108, false );
		
		transform.Rotate(new Vector3(0,0,Random.Range(-45,45)));
		
		destroy();
	}
	
	public virtual void show (Vector3 pos  )
	{
		gameObject.active = true;
		_sprite.hidden = false;
		// The puff sits 0.5 left of pos and between 0.25 below and 0.75 above it.
		float rY = (Random.Range(-0.5f,0.5f)+0.25f);
		transform.position = pos + new Vector3(-0.5f,rY,0);
		_fader = 0;
		// Calling Update here applies alpha 0 at once; alpha then rises by 5 per second and is
		// full after 0.2 s.
		Update();
	}
	
	public virtual void Update ()
	{
		if(_fader < 1)
		{
			_fader = _fader + (Time.deltaTime * 5);
			_sprite.SetColor(new Vector4(1,1,1,_fader) );
		}
		
		if(transform.position.x < (Player.PLAYER_X - 5))
		{
			destroy();
		}
	}
	
	public virtual void destroy ()
	{
		_sprite.hidden = true;
		gameObject.active = false;
	}
}
