/*
 * Slides _objToShowWhenLoaded in from a hidden offset once OtherTitlesMenu finishes preparing in
 * the background. Start computes the on-screen target, parks the object at the hidden position,
 * subscribes WhenDone and starts PrepareInBackground; WhenDone enables the animation and sets the
 * spotlight icon texture, and Update lerps over _animateSecs, then disables this component.
 */
using UnityEngine;

public class OtherTitlesManagedLoader : MonoBehaviour
{
	public GameObject 			_objToShowWhenLoaded;
	public float				_objHorizAlign_Offset = 0;
	public bool					_objHorizAlign_IsLeftEdge = false;
	public Vector3				_objHiddenPosOffset;
	public OtherTitlesMenu		_otherTitlesMenu;
	public float				_animateSecs; 
	public GameObject			_spotLightIcon;
	
	Vector3 _objShownHorizAlignedPos;
	Vector3 _objHiddenPos;
	bool 	_okToAnimate = false;
	float	_animateTimer = 0f;
	
	void Start ()
	{
		if(null == _objToShowWhenLoaded)
		{
			Debug.LogError ("OtherTitlesManagedLoader - Property _objToShowWhenLoaded is null !");
			return;
		}
		
		if(null == _otherTitlesMenu)
		{
			Debug.LogError ("OtherTitlesManagedLoader - Property _otherTitlesMenu is null !");
			return;
		}
		
		_okToAnimate = false;
		_animateTimer = 0f;
		
		float xDir = 1;
		if(_objHorizAlign_IsLeftEdge)
		{
			xDir = -1;
		}
		
		float x_0 = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
		float x_1 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
		// Screen width in world units at the camera, from the world x of the left and right screen
		// edges.
		float screenXdist = x_1 - x_0;
		
		
		_objShownHorizAlignedPos = _objToShowWhenLoaded.transform.position;
		// Target x sits on a screen edge plus the offset: with a 10-unit-wide view and the camera
		// at x 0, the right edge gives 5 and the left edge -5.
		_objShownHorizAlignedPos.x = Camera.main.transform.position.x + (screenXdist * (0.5f * xDir)) + _objHorizAlign_Offset;
		_objHiddenPos = _objShownHorizAlignedPos + _objHiddenPosOffset;
		
		_objToShowWhenLoaded.transform.position = _objHiddenPos;
		
		_otherTitlesMenu.enabled = true;
		_otherTitlesMenu._backgroundLoadingDone += WhenDone;
		StartCoroutine( _otherTitlesMenu.PrepareInBackground () );
	}

	void Update()
	{
		if(_okToAnimate)
		{
			_animateTimer += Time.smoothDeltaTime;
			float t = _animateTimer / _animateSecs;
			t = Mathf.Clamp01(t);
			_objToShowWhenLoaded.transform.position = Vector3.Lerp(_objHiddenPos, _objShownHorizAlignedPos, t);
			if(1 <= t)
			{
				_okToAnimate = false;
				enabled = false;
				return;
			}
		}
	}

	void WhenDone(bool error)
	{
		// Detaches first so later callbacks from the menu no longer reach this loader.
		_otherTitlesMenu._backgroundLoadingDone -= WhenDone;
		if(error)
		{
			Debug.LogWarning("OtherTitlesManagedLoader received WhenDone-delegate with an error!");
		}
		else
		{
			_okToAnimate = true;

			if(null != _spotLightIcon)
			{
				Texture2D texture = _otherTitlesMenu.GetSpotlightIconTexture();
				_spotLightIcon.renderer.sharedMaterials[0].SetTexture("_MainTex", texture);
				if(null == texture)
				{
					_spotLightIcon.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
}
