/*
 * After a 0.1 s hold, moves by half the player's per-frame x delta and rises at 10 against gravity
 * 40, peaking after 0.25 s. It destroys itself once its x is below Player.PLAYER_X - 5.
 */
using UnityEngine;

[System.Serializable]
public class Spring : MonoBehaviour{
	private float _ySpeed;
	
	private float _startTimer;
	
	public Spring()
	{
		_ySpeed = 10;
		_startTimer = 0.1f;
	}
	
	public virtual void Update ()
	{
		if(_startTimer <= 0)
		{
			float x = (transform.position.x +(Player.PLAYER_DELTA_X*0.5F));
			Vector3 position = transform.position;
			position.x =  x;
			transform.position = position;
			
			_ySpeed -= Time.deltaTime * 40;
			float y = (transform.position.y + (_ySpeed * Time.deltaTime));
			position = transform.position;
			position.y = y;
			transform.position = position;
		}else
		{
			_startTimer -= Time.deltaTime;
		}
		
		if(transform.position.x < (Player.PLAYER_X - 5))
		{
			Destroy(gameObject);
		}
	}
}
