/*
 * A pickup made of a glow sprite and a barrel sprite, both placed behind GameOver._bgSprite. It
 * reports contact to the player and parks itself once the player has passed it.
 */
using UnityEngine;
using System;

[Serializable]
public class Bonus : MonoBehaviour
{
	private Sprite _barrelSprite;
	private Sprite _glowSprite;
	
	public Transform _glowObject;
	public Transform _barrelObject;
	
	public virtual void Awake () {//adds a linked sprite for the bonus
		/// SpriteManager
		GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
		SpriteManager spriteManagerScript = spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		_glowSprite = spriteManagerScript.AddSprite(_glowObject.gameObject,2.1f,288,278,143,143,false);
		_barrelSprite = spriteManagerScript.AddSprite(_barrelObject.gameObject,1f,230,230,57,90,false);
		
		spriteManagerScript.MoveBehind(_glowSprite,GameOver._bgSprite);
		spriteManagerScript.MoveBehind(_barrelSprite,GameOver._bgSprite);
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		// Only a live player triggers it, and the pickup passes its own GameObject to
		// onBonusEnter.
		if(other.gameObject.CompareTag("Player") && Player.IS_ALIVE){
			other.gameObject.SendMessage("onBonusEnter", gameObject);
		}
	}
	
	public virtual void Update() {
		// Falling more than 5 units behind the player counts as a miss and resets the in-a-row
		// count.
		if(transform.position.x < (Player.PLAYER_X-5)){
			Player.BARRELS_COLLECTED_IN_A_ROW = 0;
			destroy();
		}
		_glowObject.Rotate(new Vector3(0,0,Time.deltaTime*200));
	}
	
	/// <summary>
	/// Moves the object to y 10 and deactivates it rather than destroying it.
	/// </summary>
	public virtual void destroy () {
		Vector3 newPos = transform.position;
		newPos.y = 10;
		transform.position = newPos;
		gameObject.active = false;
	}
}
