/*
 * Moves a starfish enemy that first rises from y −5 while spinning. It then repeatedly drops in
 * from y 7 at staggered x positions ahead of the player. A static fall index shared by every
 * starfish cycles through four positions, so successive falls spread out.
 */
using UnityEngine;

public class Starfish : MonoBehaviour
{
	private Sprite _sprite;
	
	private float _xSpeed;
	private float _ySpeed;
	
	private bool _startingUp;
	
	private static int _fallIndex;
	
	public Starfish()
	{
		// Every instance begins in the rising phase.
		_startingUp = true;
	}
	
	public void Start()
	{
		GameObject go = GameObject.Find(" SpriteManager");
		SpriteManager sm = go.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		_sprite = sm.AddSprite( gameObject, 2.0f, 644, 1376, 208, 200, false );
		
		sm.MoveInfrontOf( _sprite, BackgroundHandler._waves[ 0 ] );
		sm.MoveBehind( _sprite, BackgroundHandler._waves[ 0 ] );
		
		Vector3 position = transform.position;
		position.x = Camera.main.transform.position.x + 3;
		transform.position = position;
		position = transform.position;
		position.y = -5;
		transform.position = position;
	}
	
	public void Update()
	{
		Vector3 position;
		
		if( !_startingUp )
		{
			position = transform.position;
			position.x += Time.deltaTime * _xSpeed;
			transform.position = position;
			position = transform.position;
			position.y -= Time.deltaTime * _ySpeed;
			transform.position = position;
			
			transform.Rotate( new Vector3( 0, 0, Time.deltaTime * 100 ) );
			
			// Falling below y −6 restarts the fall from the top, so it keeps dropping until it is
			// removed.
			if( transform.position.y < -6 )
				startFall();
		}
		else
		{
			position = transform.position;
			// While rising it keeps pace with the player's x movement and climbs 13 units per
			// second. Above y 15 it switches to falling.
			position.x += Player.REAL_DELTA_X;
			transform.position = position;
			position = transform.position;
			position.y += Time.deltaTime * 13;
			transform.position = position;
			
			transform.Rotate( new Vector3( 0, 0, Time.deltaTime * -250 ) );
		
			if( transform.position.y > 15 )
			{
				_startingUp = false;
				
				startFall();
			}
		}
	}
	
	public void startFall()
	{
		Vector3 position = transform.position;
		// For example, with _fallIndex at 2 it starts 9.5 + 8 = 17.5 units ahead of the player,
		// give or take 1.5.
		position.x = Player.PLAYER_X + 9.5f + 4.0f * _fallIndex + Random.Range( -1.5f, 1.5f );
		transform.position = position;
		position = transform.position;
		position.y = 7;
		transform.position = position;
		
		// The index cycles through 0–3 and is static, so all starfish share it.
		_fallIndex = (_fallIndex + 1) % 4;
		
		// With integer arguments, Random.Range excludes the upper bound: _ySpeed comes out as 3,
		// and _xSpeed is −1, 0, 1, 2 or 3.
		_ySpeed = 2 + Random.Range( 1, 2 );
		_xSpeed = Random.Range( -1, 4 );
	}
	
	/// <summary>
	/// destroy only halts movement, while remove frees the sprite from its manager and destroys the
	/// object.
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
	/// Calls Player.setClearBoss with 4 and posts the starfish achievement, plus the quickdraw one
	/// when Spawner.getBossCountDown() returns true.
	/// </summary>
	public void bossDefeated()
	{
		Player.setClearBoss( 4 );
		
		Achievements.postAchievement( Achievements.Ach_STARFISH );
		if( Spawner.getBossCountDown() )
			Achievements.postAchievement( Achievements.Ach_QUICKDRAW_STAR );
	}
}
