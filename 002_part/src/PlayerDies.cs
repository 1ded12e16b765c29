/*
 * Plays a death tumble for the player. Start takes a sprite from the shared sprite manager, chosen
 * by the _board flag or by Player.PLAYER_CHARACTER, and some choices raise the speeds. Update then
 * spins the object, carries it sideways by the player's per-frame delta plus a drift, and arcs it
 * under gravity. Once it falls below y -6, it frees its sprite and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class PlayerDies : MonoBehaviour{
	private float _ySpeed;
	private float _xSpeedScale;
	
	private float _rotSpeed;
	
	private Sprite _sprite;
	public bool _board=false;
	
	public PlayerDies()
	{
		_ySpeed = 12.5f;
		_xSpeedScale = 2;
		_rotSpeed = -600;
	}
	
	public virtual void Start ()
	{
		
		GameObject spriteManagerGO = GameObject.Find (" SpriteManager");
		SpriteManager _SM =  spriteManagerGO.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		// _board is read only here, so it must be set before Start runs.
		if(_board)
		{
			_sprite = _SM.AddSprite( gameObject, 1.5f, 318,135,106,36, false );
			_ySpeed = 15;
			_xSpeedScale = 5;
			_rotSpeed = -800;
		}
		else
		{
			if(Player.PLAYER_CHARACTER == Player.CHARACTER_STANDARD)
			{
				_sprite = _SM.AddSprite( gameObject, 1.5f, 311,  99, 99, 98, false );
			}
			
			else if(Player.PLAYER_CHARACTER == Player.CHARACTER_ROBY)
			{
				_sprite = _SM.AddSprite( gameObject, 1.5f, 1656,  240,   92, 119, false );
			}
			
			else if(Player.PLAYER_CHARACTER == Player.CHARACTER_BLUEBERRY)
			{
				_sprite = _SM.AddSprite( gameObject, 1.4f, 339,  370, 83, 86, false );
			}
			
			else if(Player.PLAYER_CHARACTER == Player.CHARACTER_WALKIETONKY)
			{
				_sprite = _SM.AddSprite( gameObject, 1.5f,  1317, 1151, 90, 101, false );
				// This character and the next only slow the spin; they keep the default rise and
				// drift.
				_rotSpeed = -80;
			}
			else if(Player.PLAYER_CHARACTER == Player.CHARACTER_IJI)
			{
				_sprite = _SM.AddSprite( gameObject, 1.9f, 1102, 1263, 166, 101, false );
				_rotSpeed = -20;
			}
		}
	}
	
	public virtual void Update ()
	{
		float zRot = Time.deltaTime * _rotSpeed;
		transform.Rotate(new Vector3(0,0,zRot));
		
		float x = (transform.position.x + (Player.PLAYER_DELTA_X+( Time.deltaTime * _xSpeedScale)));
		Vector3 position = transform.position;
		position.x =  x;
		transform.position = position;
		
		// Gravity is 20 per second: from the default 12.5 the arc peaks after 0.625 s, and from
		// the board's 15 after 0.75 s.
		_ySpeed -= Time.deltaTime * 20;
		float y = (transform.position.y +( _ySpeed * Time.deltaTime));
		position = transform.position;
		position.y = y;
		transform.position = position;
		
		if(transform.position.y >= -6)
		{
		}else
		{
			// If no character branch matched, _sprite is still null and only the object is
			// destroyed.
			if(_sprite != null)
			{
				_sprite.manager.RemoveSprite(_sprite);
			}
			Destroy(gameObject);
		}
	}
}
