/*
 * Turns the GameObject into a clickable sprite button. Awake registers a sprite with a named
 * sprite manager, and Start relies on that sprite to bring it to the front. clickedDown plays a
 * click sound and a brief shrink animation, activate swaps between the normal color and a dark
 * tint, and OnDestroy removes the sprite from its manager.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SpriteButton : MonoBehaviour
{
    private Vector3 _startScale;
    protected Sprite _sprite;
    protected bool _isActive = true;
    public bool _standardButton;
    public Color _color = Color.white;
    private Color _inactiveColor = Color.grey;
    public Vector2 _frameCorner;
    public Vector2 _frameSize;
    public bool _bringToFront = true;
    public bool _useClickScaleAnimation = true;
    public string _spriteManager = "SpriteManager";
    
    public void Awake () {
        // The manager object is found by a name made of a leading space followed by
        // _spriteManager, and its LinkedSpriteManager component is the one used.
        GameObject go = GameObject.Find(" " + _spriteManager);
        SpriteManager sm = go.GetComponent("LinkedSpriteManager") as SpriteManager;
        if (_standardButton) {
            Vector2 startFrameCorner = new Vector2(1099, 2040);
            _sprite = sm.AddSprite(gameObject, 1, (int)startFrameCorner.x, (int)startFrameCorner.y, 641, 184, false);
        } else {
            _sprite = sm.AddSprite(gameObject, 1, (int)_frameCorner.x, (int)_frameCorner.y, (int)_frameSize.x, (int)_frameSize.y, false);
        }
        _sprite.SetColor(_color);
        _startScale = transform.localScale;
        _inactiveColor = new Vector4(0.2f, 0.2f, 0.2f, 1);
    }
    
    public virtual void Start () {
        if (_bringToFront) _sprite.manager.MoveToFront(_sprite);
    }
    
    public virtual IEnumerator clicked () {
        if (_isActive && audio) audio.Play();
        // The sound plays whenever the button is active, but the shrink to 90% for 0.1 s is
        // skipped when the button is inactive or the animation is turned off.
        if (!_isActive || !_useClickScaleAnimation) yield break;
        transform.localScale = _startScale * .9f;
        yield return new WaitForSeconds(.1f);
        transform.localScale = _startScale;
    }
    
    public virtual void clickedDown () {
        StartCoroutine(clicked());
    }
    
    public virtual void activate (bool active) {
        _isActive = active;
        if (!active) _sprite.SetColor(_inactiveColor);
        else _sprite.SetColor(_color);
    }
    
    public void OnDestroy () {
        if (_sprite != null) _sprite.manager.RemoveSprite(_sprite);
    }
}
