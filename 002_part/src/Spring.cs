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
			float screenX = (transform.position.x +(Player.PLAYER_DELTA_X*0.5F));
			Vector3 screenPos = transform.position;
			screenPos.x =  screenX;
			transform.position = screenPos;
			
			_ySpeed -= Time.deltaTime * 40;
			float screenY = (transform.position.y + (_ySpeed * Time.deltaTime));
			Vector3 screenPosition = transform.position;
			screenPosition.y = screenY;
			transform.position = screenPosition;
		}else
		{
			_startTimer -= Time.deltaTime;
		}
		
		// Destroyed once 5 units behind the player.
		if(transform.position.x < (Player.PLAYER_X - 5))
		{
			Destroy(gameObject);
		}
	}
}
