/*
 * Pops up a number that drifts along a given direction, spins, and shrinks linearly to nothing
 * over _showTime, then deactivates itself. Each show call restarts it and flips the spin
 * direction.
 */
using UnityEngine;
using System;

[Serializable]
public class ChallengeCounter : MonoBehaviour
{
	Vector3 _dir;
	public TextMesh _textMesh;
	
	public float _rotSpeed;
	public float _moveSpeed;
	float _initScale;
	public float _showTime;
	float _timer;
	
	public virtual void Awake() {
		_initScale = transform.localScale.x;
	}
	
	public virtual void show (Vector3 pos, Vector3 direction, int value) {
		gameObject.active = true;
		transform.position = pos;
		transform.rotation = Quaternion.identity;
		_textMesh.text = value.ToString();
		
		_dir = direction;
		
		_timer = 0;
		
		_rotSpeed *= -1 ;
	}
	
	public virtual void Update () {
		transform.position = transform.position + _dir*Time.deltaTime*_moveSpeed;
		
		float smoothX = transform.position.x + Player.REAL_DELTA_X;
		Vector3 newPos = transform.position;
		newPos.x = smoothX;
		transform.position = newPos;
		
		transform.Rotate(new Vector3(0,0,_rotSpeed*Time.deltaTime));
		
		_timer += Time.deltaTime;
		
		// Example: _showTime 1, _timer 0.25 and an initial scale of 2 give 1.5. Once the timer
		// passes _showTime the scale goes negative for that one frame before deactivation.
		float scale = (1-_timer/_showTime)*_initScale;
		
		Vector3 tmpScale = transform.localScale;
		tmpScale.y = scale;
		transform.localScale = tmpScale;
		
		tmpScale = transform.localScale;
		tmpScale.x = scale;
		transform.localScale = tmpScale;
		
		if(!(_timer < _showTime))
			gameObject.active = false;
	}
}
