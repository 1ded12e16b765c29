/*
 * Moves a cloud sprite rightward at a random speed and wraps it around the camera view. A cloud
 * that leaves one side by a margin is placed just off the other side with a new speed. _halfWidth
 * is read from FollowX in Start.
 */
using UnityEngine;
using System;

[Serializable]
public class Cloud : MonoBehaviour
{
	float _speed;
	public float _startY;
	Transform _cam;
	
	
	public bool _smallOne;
	float _halfWidth;
	
	public virtual void Start() {
		_halfWidth = FollowX._halfScreenWidth;
		_startY = transform.position.y;
		
		/// SpriteManager
		GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
		SpriteManager spriteManagerScript = spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		Sprite worldSprite = null;
		
		if(_smallOne){
			worldSprite = spriteManagerScript.AddSprite(gameObject, 4f, 1783, 323, 261, 148, true);
		}else{
			worldSprite = spriteManagerScript.AddSprite(gameObject, 8f, 1046, 234, 503, 226, true);
		}
		
		spriteManagerScript.MoveToBack(worldSprite);
		
		setSpeed();
		_cam = Camera.main.transform;
	}
	
	public virtual void Update () {
		float smoothX = transform.position.x + _speed*Time.deltaTime;
		Vector3 newPos = transform.position;
		newPos.x = smoothX;
		transform.position = newPos;
		
		// Turbo subtracts 10 units per second, more than the highest speed, so clouds drift left
		// while it lasts.
		if(Player.IS_TURBO){
			float turboX = transform.position.x - Time.deltaTime*10;
			Vector3 pos = transform.position;
			pos.x = turboX;
			transform.position=pos;
		}
		
		// Left exit sends it 3.75 past the right edge. Right exit needs 4.75, so a cloud just
		// moved there does not bounce straight back.
		if(transform.position.x < _cam.position.x - _halfWidth - 3.75f){
			float newX = _cam.position.x + _halfWidth + 3.75f;
			
			Vector3 newPos2 = transform.position;
			newPos2.x = newX;
			transform.position=newPos2;
			
			setSpeed();
		}else if(transform.position.x > _cam.position.x + _halfWidth + 4.75f){
			
			setSpeed();
			
			float newX = _cam.position.x - _halfWidth - 3.75f;
			
			Vector3 newPos2 = transform.position;
			newPos2.x = newX;
			transform.position=newPos2;
		}
	}
	
	public virtual void setSpeed() {
	// Gives a speed from 0.3 to 3.3 units per second, always rightward.
	_speed = 0.3f + UnityEngine.Random.value*3;
	}
}
