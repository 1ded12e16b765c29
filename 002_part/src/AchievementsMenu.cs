/*
 * Draws a full-screen, scrollable list of every achievement, with distinct looks for unlocked,
 * locked and newly unlocked entries, plus a header showing the unlocked count and a close button.
 * Awake picks a scale of 1, 1.5 or 2 from the screen width, and Start measures the list and hides
 * the object. Once the menu is shown, OnGUI slides it up into place while Update handles drag and
 * inertia scrolling, horizontal panning, and the close and Game Center taps. Closing clears the
 * new marks and reactivates the sprite manager.
 */
using UnityEngine;
using System;

public class AchievementsMenu : MonoBehaviour {
	public Texture _texture;
	public Font _bigFont;
	public Font _smallFont;
	public Font _mediumFont;
	public Color _bgColor;
	public Color _yellow;
	public int _maxScroll;
	public Texture _caption;
	public Color[] _headerColors;
	public Texture _trophy;
	public Texture _new;
	public Texture _listingBg;
	public Color _takenColor;
	public Color _notTakenColor;
	public Color _notTakenTrophyColor;
	public Texture _scroller;
	public Texture _closeButton;
	public Texture _gameCenter;
	public AudioSource _closeAudio;
	public GameObject _spriteManager;
	private float oneScrollHeight;
	private bool _showGameCenter = false;
	private int _closeSize;
	private bool _letGoFirst;
	private GUIStyle _style;
	private GUIStyle _styleCenter;
	private float _scrollX;
	private float _scrollY;
	private float _scrollSpeed;
	private float _newFlasherTimer;
	/// <summary>
	/// Slide-in progress, from 1 (pushed a full screen down) to 0 (in place); Update ignores all
	/// input until it reaches 0.
	/// </summary>
	private float _slideIn;
	private int _guiWidth;
	private Vector2 _lastMousePosition;
	private int _screenW;
	private int _screenH;
	private float _format;
	private int _numOfAch;
	private Vector2 _captionSize;
	private float _achTitleH;
	private int _scrollerWidth;

	public AchievementsMenu() {
		this._slideIn = 1;
		this._guiWidth = 480;
		this._format = 1;
		this._scrollerWidth = 16;
	}
	public void Awake() {
		this._style = new GUIStyle();
		this._style.normal.textColor = Color.white;
		this._style.font = this._smallFont;
		this._style.wordWrap = true;
		this._styleCenter = new GUIStyle();
		this._styleCenter.normal.textColor = Color.white;
		this._styleCenter.font = this._smallFont;
		this._styleCenter.alignment = TextAnchor.UpperCenter;
		this._screenW = Screen.width;
		this._screenH = Screen.height;
		// Example: an 800 pixel wide screen is over 720 but under 960, so the 1.5 scale applies,
		// the GUI becomes 720 wide and the caption 384 by 96.
		if(this._screenW>=this._guiWidth*2) {
			this._format = 2;
			this._guiWidth*=2;
			this._style.font = this._styleCenter.font = this._bigFont;
		} else if(this._screenW>this._guiWidth*1.5f) {
			this._format = 1.5f;
			this._guiWidth=(int)(this._guiWidth*1.5f);
			this._style.font = this._styleCenter.font = this._mediumFont;
		} else {
			this._style.font = this._styleCenter.font = this._smallFont;
		}
		
		this._captionSize = new Vector2(256,64)*this._format;
		
		this._closeSize = (int)this._captionSize.y;
		this._achTitleH = this._style.lineHeight;
	}
	public void Start() {
		_numOfAch = Achievements.getNumberOfAchievements();
		// The list height estimate grows by 7 pixels per scale unit for each achievement beyond
		// two. oneScrollHeight is the visible height divided by that total, times the achievement
		// count, and sets how far one pixel of drag scrolls.
		var h = 7f*_format*(_numOfAch-2);
		var maxScrollProtoValue = _maxScroll+(h+_captionSize.y);
		var visibleH = (float)Screen.height-2;
		oneScrollHeight = visibleH/maxScrollProtoValue*_numOfAch;
		this.gameObject.active = false;
	}
	public void OnGUI() {
		var dt = Time.smoothDeltaTime;
		if(_slideIn!=0) {
			// The step is proportional to the remaining offset plus a small constant, so the panel
			// eases in yet still reaches 0, where it is clamped.
			_slideIn -= dt*(_slideIn*2)+dt*0.1f;
			if(_slideIn<=0) _slideIn = 0;
 			GUI.matrix = Matrix4x4.TRS(new Vector3(0,_screenH*_slideIn,0), Quaternion.identity, new Vector3(1,1,1));
		}
		// The timer wraps at 2 and the two branches form a triangle wave, so new entries pulse
		// from blue to the taken color and back every two seconds.
		_newFlasherTimer = (_newFlasherTimer+dt)%2;
		Color _newHighlightedColor;
		if(_newFlasherTimer<1) _newHighlightedColor = Color.Lerp(Color.blue, _takenColor, _newFlasherTimer);
		else _newHighlightedColor = Color.Lerp(Color.blue, _takenColor, 2-_newFlasherTimer);
		GUI.depth = -5;
		int posX = (int)((_screenW-_guiWidth)*0.5f+_scrollX);
		GUI.color = _bgColor;
		GUI.DrawTexture(new Rect(0,0,_screenW,_screenH),_texture);
		var posY = _captionSize.y+20+_scrollY;
		var spacerH = 20*_format;
		var achlisting = _achTitleH*3;
		float _listingW=_guiWidth-_scrollerWidth;
		
		int listingH = (int)(_listingW*0.25f);
		// The negative gap makes rows overlap. At scale 1 a listing is 464 wide and 116 tall, so
		// each row advances 116 - 27 = 89 pixels.
		int listingGap = (int)(-27*_format);
		// precalc
		int oneListingH = listingH+listingGap;
		int achX = 10;
		
		int trophySize = (int)achlisting;
		
		int titleX = (int)(posX+achlisting+achX*2);
		int titleW = (int)(_listingW-trophySize-achX*4);
		
		// This is recomputed every frame from the row step, one extra row and the screen height;
		// Update clamps _scrollY into the range -_maxScroll to 0.
		_maxScroll = oneListingH * (_numOfAch+1) - _screenH;
		// Rows above the top of the screen are skipped, and the loop stops at the first row that
		// starts below the screen, so only visible rows are drawn.
		int firstVisibleI = (int)(posY/oneListingH*-1);
		for(int i=firstVisibleI; i<_numOfAch; ++i) {
			if(posY+oneListingH * i>_screenH) break;
			bool status = Achievements.getAchievementStatus(i);
			bool isNew = Achievements.getAchievement(i)._isNew;
			if(isNew) GUI.color = _newHighlightedColor;
			else if(status) GUI.color = _takenColor;
			else GUI.color = _notTakenColor;
			GUI.DrawTexture(new Rect(posX,posY+oneListingH*i,_listingW,listingH),_listingBg);
			if(status) GUI.color = Color.white;
			else GUI.color = _notTakenTrophyColor;
			GUI.DrawTexture(new Rect(posX+achX*1.5f,posY+oneListingH*i+spacerH,trophySize,trophySize),_trophy);
			if(isNew) GUI.DrawTexture(new Rect(posX+achX*1.5f+trophySize*0.25f,posY+oneListingH*i+spacerH+trophySize*0.25f,trophySize*0.5f,trophySize*0.5f),_new);
			GUI.color = _yellow;
			GUI.Label(new Rect(titleX,posY+oneListingH * i+spacerH, titleW, _achTitleH), Achievements.getAchievement(i)._title.ToUpper(), _style);
			GUI.color = Color.white;
			GUI.Label(new Rect(titleX,posY+oneListingH * i+_achTitleH+spacerH, titleW, achlisting*0.67f), Achievements.getAchievement(i)._description, _style);
		}
		
		
		GUI.color = _notTakenTrophyColor;
		GUI.DrawTexture(new Rect(_screenW-_scrollerWidth,_captionSize.y, _scrollerWidth,_screenH-_captionSize.y), _texture);
		// With _scrollY between -_maxScroll and 0, this runs from 0 at the top to 1 at the bottom
		// and places the thumb inside the track below the header.
		float scrollerPos = -_scrollY/_maxScroll;
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(_screenW-_scrollerWidth,(_screenH-_scrollerWidth*4-_captionSize.y)*scrollerPos+_captionSize.y, _scrollerWidth,_scrollerWidth*4), _scroller);
		int _headerEdge = (int)(4*_format);
		GUI.color = _headerColors[1];
		GUI.DrawTexture(new Rect(0,0, _screenW,_captionSize.y), _texture);
		GUI.color = _headerColors[0];
		GUI.DrawTexture(new Rect(0,0, _screenW,_headerEdge), _texture);
		GUI.color = _headerColors[2];
		GUI.DrawTexture(new Rect(0,_captionSize.y-_headerEdge, _screenW,_headerEdge), _texture);

		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(posX,0, _captionSize.x,_captionSize.y), _caption);
		int _trophyAchivemetsSmall = (int)(32*_format);
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(posX+_captionSize.x+20*_format,_headerEdge*2, _trophyAchivemetsSmall,_trophyAchivemetsSmall), _trophy);
		var _achStatusString = Achievements.getTotalStatusString();
		
		GUI.color = Color.white;
		GUI.Label(new Rect(posX+_captionSize.x-1, _trophyAchivemetsSmall+_headerEdge*2-2, _trophyAchivemetsSmall+40*_format, 64*_format), _achStatusString, _styleCenter);
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(_screenW-_closeSize+_headerEdge*5,_headerEdge*4,_closeSize-_headerEdge*8,_closeSize-_headerEdge*8), _closeButton);
		
		if(_showGameCenter) 
			GUI.DrawTexture(new Rect(_screenW-_closeSize*2+_headerEdge*10,_headerEdge*4,_closeSize-_headerEdge*8,_closeSize-_headerEdge*8), _gameCenter);
	}
	public void Update() {
		var dt = Time.smoothDeltaTime;
		if(_slideIn==0) {
			// A single moving finger sets the speed straight from the drag. Otherwise the last
			// speed keeps scrolling and shrinks by a factor of 1 - 4dt each frame.
			if (Input.touchCount == 1) {
		        Touch touch = Input.GetTouch(0);
		        if (touch.phase == TouchPhase.Moved) {
		            _scrollSpeed = - (touch.deltaPosition.y*oneScrollHeight);
		            _scrollY += _scrollSpeed;
		        }
			} else {
				_scrollY += _scrollSpeed;
				_scrollSpeed *= 1-dt*4;
			}
			// Horizontal panning is only possible when the screen is narrower than the GUI.
			// The pan waits until the press that opened the menu has been let go.
			if(Screen.width<_guiWidth) {
				if(!Input.GetMouseButton(0)) _letGoFirst = true;
				if(Input.GetMouseButton(0) && _letGoFirst) {
					_scrollX-= TouchInput.getHighestDelta().x;
					_scrollX = Mathf.Clamp(_scrollX,(Screen.width-_guiWidth)*0.5f,(_guiWidth-Screen.width)*0.5f);
				}
			} else {
				_scrollX = 0;
			}
			// The first frame after the slide-in finishes hides the sprite manager. It also
			// re-posts unlocked achievements when the Game Center button is enabled.
			if(_spriteManager.active) {
				_spriteManager.active = false;
				if(_showGameCenter) Achievements.rePostAllAchievements();
			}
			
			
			if(Input.GetMouseButtonDown(0)) {
				// Mouse coordinates start at the bottom-left, so this catches a press in the
				// top-right corner where the close button is drawn.
				if(Input.mousePosition.x>Screen.width-_closeSize*0.9f) {
					if(Input.mousePosition.y>Screen.height-_closeSize) {
						if(_closeAudio.enabled && _closeAudio.gameObject!=null && _closeAudio.gameObject.active) _closeAudio.Play();
						// Closing resets the slide, the scroll and the pan guard so the next
						// opening starts from the top, and reactivates the sprite manager hidden
						// above.
						_slideIn = 1;
						Achievements.clearAllNewStatuses();
						_scrollY = 0;
						_letGoFirst = false;
						_spriteManager.active = true;
						this.gameObject.active =false;
						if(Application.loadedLevelName=="menu") AdMobAndroid.hideBanner(false);
					}
				} else if(_showGameCenter) {
					// A press left of the close button within the top band opens Game Center,
					// asking the player to sign in first if not yet authenticated.
					if(Input.mousePosition.x<Screen.width-_closeSize*0.9f) {
						if(Input.mousePosition.y>Screen.height-_closeSize) {
							if(!GameCenterBinding.isGameCenterAvailable()) return;
							if(!GameCenterBinding.isPlayerAuthenticated()) GameCenterBinding.authenticateLocalPlayer();
							else GameCenterBinding.showAchievements();
						}
					}
				}
			}
			
		}
		_scrollY = Mathf.Clamp(_scrollY,-_maxScroll,0);
	}
	
}
