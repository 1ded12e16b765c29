/*
 * Shows a bar whose x scale grows toward the target from setScale at one unit per second, drops
 * straight to a lower target, and collapses to zero once the player is dead.
 */
using UnityEngine;
using System;

[Serializable]
public class BossCounter : MonoBehaviour
{
	Sprite _sprite;
	float _targetScale;
	
	public virtual void Start() {
		/// SpriteManager
		GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
		SpriteManager spriteManagerScript = spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		_sprite = spriteManagerScript.AddSprite(gameObject,6f,0.2f,956,2029,62,22,false);
	}
	
	public virtual void Update () {
		
		// Growth can overshoot by up to one frame's step, and the else branch snaps it back next
		// frame.
		if(_targetScale > transform.localScale.x){
			float newScale = transform.localScale.x + Time.deltaTime;
			
			Vector3 tmpScale = transform.localScale;
			tmpScale.x = newScale;
			transform.localScale = tmpScale;

		}else{
			Vector3 localScale = transform.localScale;
			localScale.x = _targetScale;
			transform.localScale = localScale;
		}
		if(!Player.IS_ALIVE)
			setScale(0);
	}
	
	public virtual void setScale(float scale){
		_targetScale = scale;
	}
}
