/*
 * Drives a jumping piranha enemy whose sprite and motion are updated by hand in LateUpdate. In the
 * leaping phase it moves by Player.REAL_DELTA_X minus 5.8 units per second, falls under gravity
 * and bounces off a floor at y −4.8. Once it falls 5 units behind the player, it flips around and
 * races right at 40 units per second until it passes Spawner.X. It then resumes leaping from a
 * random height.
 */
using UnityEngine;

public class Piranha : MonoBehaviour
{
	private Sprite _sprite;
	
	private float _anticipation;
	private bool _catchingUp;
	private float _ySpeed;
	private Vector2 _openMouthCoords;
	
	public void Start()
	{	
		GameObject go = GameObject.Find(" SpriteManager");
		SpriteManager sm = go.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		Vector2 coords = new Vector2(1, 1353);
		_sprite = sm.AddSprite( gameObject, 2.5f, (int)coords.x, (int)coords.y, 201, 183, false );
		_sprite.AddAnimation( "biting", 2, 16, -1 );
		_sprite.PlayAnim( "biting" );
		_openMouthCoords = sm.PixelCoordToUVCoord( coords );
		
		// Moving it in front of the first wave and then behind it places it just behind that wave
		// in draw order.
		sm.MoveInfrontOf( _sprite, BackgroundHandler._waves[ 0 ] );
		sm.MoveBehind( _sprite, BackgroundHandler._waves[ 0 ] );
		
		Vector3 position = transform.position;
		position.y = -3.5f;
		transform.position = position;
	}
	
	public void LateUpdate()
	{
		float oldYSpeed;
		Vector3 position;
		
		if( _catchingUp )
		{
			// Reached screen
			if( transform.position.x > Spawner.X )
			{
				// Resets pitch, vertical speed and rotation so the next leap starts level at a
				// random height between −3.5 and 7.
				audio.pitch = 1;
				_catchingUp = false;
				position = transform.position;
				position.y = Random.Range( -3.5f, 7.0f );
				transform.position = position;
				_ySpeed = 0;
				transform.rotation = Quaternion.identity;
			}
			
			_anticipation -= Time.deltaTime;
			
			position = transform.position;
			position.x += Time.deltaTime * 40;
			transform.position = position;
			
			if( _anticipation > 0 )
			{
				position = transform.position;
				// For the first second of catching up, x is capped at 2 units behind the player,
				// so it lurks there before rushing past.
				position.x = Mathf.Min( position.x, Player.PLAYER_X - 2 );
				transform.position = position;
			}
		}
		else
		{
			// Falling more than 5 units behind the player starts a catch-up: the fish drops to y
			// −3.5, turns 180° about y, and plays its sound at a slightly higher pitch.
			if( transform.position.x < Player.PLAYER_X - 5 )
			{
				_anticipation = 1;
				_catchingUp = true;
				position = transform.position;
				position.y = -3.5f;
				transform.position = position;
				audio.pitch = 1.1f;
				audio.Play();
				_sprite.PlayAnim( "biting" );
				
				transform.rotation = Quaternion.identity;
				transform.Rotate( new Vector3( 0, 180, 0 ) );
			}
			
			position = transform.position;
			position.x += Player.REAL_DELTA_X - Time.deltaTime * 5.8f;
			transform.position = position;
			
			oldYSpeed = _ySpeed;
			// Gravity is 8 units per second squared, applied before the position update.
			_ySpeed -= Time.deltaTime * 8;
			
			position = transform.position;
			position.y += _ySpeed * Time.deltaTime;
			transform.position = position;
			
			// Hitting the floor launches it upward at 12 units per second, so it rises for 12 / 8
			// = 1.5 s. During that rise the mouth frame stays open and the sound stays stopped.
			if( transform.position.y < -4.8f )
			{
				position = transform.position;
				position.y = -4.8f;
				transform.position = position;
				_ySpeed = 12;
				
				_sprite.PauseAnim();
				_sprite.lowerLeftUV = _openMouthCoords;
				
				audio.Stop();
				
				transform.rotation = Quaternion.LookRotation( Vector3.forward, new Vector3( 1, 0.3f, 0 ) );
			}
			
			// The vertical speed crossing from non-negative to negative marks the top of the leap,
			// which restarts the biting animation and the sound.
			if( oldYSpeed >= 0 && _ySpeed < 0 )
			{
				_sprite.PlayAnim( "biting" );
				audio.Play();
			}
			
			// Below 4 units per second, reached 1 s after a bounce, it tips forward at 160° per
			// second. Returning early skips only that rotation, since it is the last step.
			if( _ySpeed < 4 )
			{
				if( transform.rotation.eulerAngles.z >= 90 && transform.rotation.eulerAngles.z <= 250 )
					return;
				
				transform.Rotate( new Vector3( 0, 0, Time.deltaTime * 160 ) );			
			}
		}
	}

	/// <summary>
	/// destroy only halts movement by disabling the component, while remove also frees the sprite
	/// from its manager and destroys the object.
	/// </summary>
	public void destroy()
	{
		enabled = false;
	}

	public void remove()
	{
		_sprite.manager.RemoveSprite( _sprite ); 
		Object.Destroy( gameObject );
	}
	
	/// <summary>
	/// Calls Player.setClearBoss with 0 and posts the shark achievement, plus the quickdraw one
	/// when Spawner.getBossCountDown() returns true.
	/// </summary>
	public void bossDefeated()
	{
		Player.setClearBoss( 0 );
		
		Achievements.postAchievement( Achievements.Ach_SHARK );
		if( Spawner.getBossCountDown() )
			Achievements.postAchievement( Achievements.Ach_QUICKDRAW_SHARK );
	}
}
