/*
 * Drives a HUD bar whose x scale follows the fill value given to setScale, switching between an
 * idle color and a pulsing pair of colors when full. Start calls setupGui, which creates the bar
 * and border sprites once. setScale updates the display mode, swipe text, fire effect and sound.
 * Update recolors the bar every frame only while full, and once more when it drops back to idle.
 * The bar sprite is static so that setFireSpriteBehindBarSprite can order another sprite behind
 * it.
 */
using UnityEngine;
using System;

[Serializable]
public class BarGui : MonoBehaviour
{
	public Texture _barFrame;
	public Texture _barImage;
	public HUDFire _hudFire;
	public TextMesh _swipeText;
	
	int _screenHeight;
	int _middleScreen;
	float _scale;
	int _displayMode;
	int IDLE = 0, FULL = 1;
	
	public Color[] _colors;
	public float _faderTime = 0.5f;
	float _displayTimer;
	
	public AudioSource _turboActiveSound;
	
	public Transform _borderTransform;
	public Transform _barTransform;
	[NonSerialized] static Sprite _barSprite;
	
	public virtual void Start () {
		_screenHeight = Screen.height;
		_middleScreen = (int)(Screen.width*0.5f);
		setupGui();
	}
	
	/// <summary>
	/// Does nothing until setupGui has run, because the static bar sprite stays null before then.
	/// </summary>
	static public void setFireSpriteBehindBarSprite (Sprite fire){
		/// sets the linked sprite behind the tracker sprite
		if(_barSprite != null)
			_barSprite.manager.MoveBehind(fire, _barSprite);
	}
	
	
	public virtual void setupGui () {
		GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
		SpriteManager spriteManagerScript = spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		/// sets the linked sprite
		_barSprite = spriteManagerScript.AddSprite(_barTransform.gameObject,3.2080126f,1621,1886,16,16,false);
		// The offset is half the sprite width given above, so the sprite sits to one side of the
		// transform's origin and x scaling stretches it from there.
		_barSprite.SetOffset(new Vector3(1.6040063f,0,0));
		_barSprite.SetColor(_colors[0]);

		Vector2 spriteXY = new Vector2(1520,1864-18);
		
		spriteManagerScript.AddSprite(_borderTransform.gameObject,3.63f,(int)spriteXY.x,(int)spriteXY.y,256,32,false);
	}
	
	public virtual void setScale (float scale) {
		float oldScale = _scale;
		_scale = scale;
		
		Vector3 tmpScale = _barTransform.localScale;
		tmpScale.x = scale;
		_barTransform.localScale = tmpScale;
		
		if(scale == 1){
			if(!Player.IS_TURBO)
			_swipeText.renderer.enabled = true;
			_hudFire.toggleFire(true);

			// The sound plays only on the first call that reaches full; _displayMode stays FULL
			// afterwards and blocks replays.
			if(_displayMode != FULL){

				if(_turboActiveSound != null)
					if(_turboActiveSound.enabled)
						if(_turboActiveSound.gameObject != null)
							if(_turboActiveSound.gameObject.active)
								_turboActiveSound.Play();

				_displayMode = FULL;
			}
		}else if(scale == 0){
			_hudFire.toggleFire(false);
			_displayMode = IDLE;
			if(_swipeText)
				_swipeText.renderer.enabled = false;
			
		}else{
			// Between 0 and 1, a rising value calls getFire. A falling value hides the text and
			// fire and returns to idle unless turbo is on.
			if(oldScale < _scale){
				_hudFire.getFire();
			}else{
				if(_swipeText)
					_swipeText.renderer.enabled = false;
				_hudFire.toggleFire(false);
				if(!Player.IS_TURBO)
					_displayMode = IDLE;
			}
		}
	}

	int _lastDisplayMode;
	
	public virtual void Update () {
		if(_displayMode == FULL){
			_barSprite.SetColor(fadeColor());
			_lastDisplayMode = FULL;
		}else if(_displayMode == IDLE && _lastDisplayMode == FULL){
			_barSprite.SetColor(_colors[0]);
			_lastDisplayMode = IDLE;
		}
	}
	
	public virtual Color fadeColor () {
		// The timer wraps over 2*_faderTime, and t rises from 0 to 1 and falls back. Example:
		// _faderTime 0.5 and timer 0.75 give t = (1 - 0.75) / 0.5 = 0.5.
		_displayTimer = (_displayTimer + Time.deltaTime) % (_faderTime*2);
		
		float t = _displayTimer;
		
		if(!(_displayTimer < _faderTime))
			t = _faderTime*2 - _displayTimer;
		
		t /= _faderTime;
		
		return Color.Lerp(_colors[1],_colors[2],t);
	}
}
