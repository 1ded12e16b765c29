/*
 * Shows a short achievement-unlocked badge: Start builds its sprite and hides it, and show turns
 * it back on and restarts the timer. LateUpdate then places it once near the camera. Update
 * scales, spins and fades it over four and a half seconds, and then stop hides it again.
 */
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;

public class AchievementGet : MonoBehaviour {
	public Sprite _sprite;
	private float _timer;
	private float _y = -4.8f;
	private bool _once;
	public void Start() {
		var s = GameObject.Find(" SpriteManager");
		var manager = s.GetComponent("LinkedSpriteManager") as SpriteManager;
		_sprite = manager.AddSprite(this.gameObject,1.5f,771,244,105,105,false);
		manager.MoveInfrontOf(_sprite,BackgroundHandler._waves[0]);
		stop();
	}
	public void LateUpdate() {
		if(!_once) {
			_once = true;
			transform.position = Camera.main.transform.position + new Vector3(3,10,10);
		}
	}
	public void show() {
		gameObject.active = true;
		if(audio != null && audio.gameObject.active) audio.Play();
		_once = false;
		_timer = 0;
		_sprite.SetColor(Color.white);
	}
	public void Update() {
		var newX = transform.position.x + Player.REAL_DELTA_X;
		var pos = this.transform.position;
		pos.x = newX;
		transform.position = pos;
		_timer += Time.deltaTime;
		// Phases: from 0 to 0.5 s it grows from scale 0 to 1 while spinning two full turns (0.5 *
		// 1440 = 720 degrees). Until 4 s it holds still. Until 4.5 s it scales from 1 to 2 while
		// alpha drops from 1 to 0, then it hides.
		var t= 4;
		if(_timer<0.5f) {
			this.transform.localScale = new Vector3(_timer*2,_timer*2,1);
			this.transform.rotation = Quaternion.Euler(0,0,_timer*360*4);
		} else if(_timer<t) {
			this.transform.localScale = Vector3.one;
			this.transform.rotation = Quaternion.identity;
		} else if(_timer<t+0.5f) {
			this.transform.localScale = new Vector3(1+(_timer-t)*2,1+(_timer-t)*2,1);
			_sprite.SetColor(new Vector4(1,1,1,1-(_timer-t)*2));
		} else stop();
		var newY = Camera.main.transform.position.y + _y;
		pos = this.transform.position;
		pos.y = newY;
		transform.position = pos;
	}
	public void stop() {
		var y = 10;
		var pos = this.transform.position;
		pos.y = y;
		transform.position = pos;
		this.gameObject.active = false;
	}
	public void OnDestroy() {
		if(_sprite!=null) _sprite.manager.RemoveSprite(_sprite);
	}
}
