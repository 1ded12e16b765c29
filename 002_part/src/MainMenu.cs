/// <summary>
/// Slides the main menu in on the first click and then handles vertical swipes on its first page.
/// Start places the object one screen width to the right. The first mouse press that misses every
/// collider in _otherButtons resets ScrollOnClick._currentPage to 0, plays the attached audio,
/// destroys _destroyThis and sets _scrollIn. From then on, each frame eases x toward _x. While
/// ScrollOnClick._currentPage is 0, a swipe flips _activePage between 0 and 1 and calls clicked on
/// the matching ScrollMenuContent, which sets the vertical scroll target.
/// </summary>
public class MainMenu : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Set once on the first qualifying click and never cleared, so the slide and swipe handling
	/// run on every later frame.
	/// </summary>
	private bool _scrollIn;

	/// <summary>
	/// Static, so the selected vertical page survives this object; after a swipe it only ever holds
	/// 0 or 1.
	/// </summary>
	[System.NonSerialized]
	public static int _activePage;

	/// <summary>
	/// Cooldown in seconds before a swipe is accepted. It starts at 0.6, so the first swipe waits
	/// 0.6 s of page-0 time after the click, and each accepted swipe resets it to 0.3.
	/// </summary>
	private float _yScrollTimer;

	public float _x;

	public UnityEngine.GameObject _destroyThis;

	public ScrollMenuContent[] _scrollMenuContents;

	public UnityEngine.GameObject _achievementsMenuObject;

	public UnityEngine.GameObject[] _otherButtons;



	public MainMenu()
	{
		_yScrollTimer = 0.6f;
	}

	public virtual void Start()
	{
		AudioMuter.mute();
		// The world-space width of the screen is used as the width of one page, the same way
		// ScrollOnClick and SetPositionAtPage compute it.
		float left = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(0, 0, 0)).x;
		float right = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Screen.width, 0, 0)).x;
		float pageWidth = right - left;
		UnityEngine.Vector3 position = transform.position;
		position.x = pageWidth;
		transform.position = position;
	}

	public virtual void Update()
	{
		UnityEngine.Vector3 mousePosition = UnityEngine.Input.mousePosition;
		mousePosition.z = transform.position.z;
		bool mouseButtonDown = UnityEngine.Input.GetMouseButtonDown(0);
		if (mouseButtonDown)
		{
			bool hitOtherButton = false;
			if (_otherButtons != null && _otherButtons.Length > 0)
			{
				for (int i = 0; i < _otherButtons.Length; i++)
				{
					UnityEngine.GameObject button = _otherButtons[i];
					if (!(button == null))
					{
						UnityEngine.Collider collider = button.collider;
						if (!(collider == null))
						{
							// The screen point is converted at depth 0, and then its z is replaced
							// with the button's z, so Bounds.Contains tests only the x/y overlap
							// in the button's own plane.
							UnityEngine.Vector3 worldPoint = mousePosition;
							worldPoint.z = 0;
							worldPoint = UnityEngine.Camera.main.ScreenToWorldPoint(worldPoint);
							worldPoint.z = button.transform.position.z;
							if (collider.bounds.Contains(worldPoint))
							{
								hitOtherButton = true;
								break;
							}
						}
					}
				}
			}
			if (hitOtherButton)
			{
				// Returning skips the whole frame, the slide step included, so a press on another
				// button never starts the scroll-in.
				return;
			}
		}
		if (!_scrollIn)
		{
			if (mouseButtonDown)
			{
				ScrollOnClick._currentPage = 0;
				_scrollIn = true;
				if (this.audio != null)
				{
					this.audio.Play();
				}
				if (_destroyThis != null)
				{
					UnityEngine.Object.Destroy(_destroyThis);
				}
			}
		}
		if (_scrollIn)
		{
			// Moves 10·deltaTime of the remaining gap each frame. At 60 fps that is about 17% per
			// frame, so a gap of 20 shrinks to about 16.7, easing in and only approaching _x.
			float x = transform.position.x + (_x - transform.position.x) * UnityEngine.Time.deltaTime * 10;
			UnityEngine.Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
			if (ScrollOnClick._currentPage == 0)
			{
				// A swipe needs a vertical touch delta above 30, an expired cooldown and a hidden
				// achievements menu.
				if (!(UnityEngine.Mathf.Abs(TouchInput.getHighestDelta().y) <= 30) && !(_yScrollTimer > 0) && !_achievementsMenuObject.active)
				{
					// Toggles 0→1→0; the bounds check below lets _scrollMenuContents hold fewer
					// than two entries.
					_activePage = (_activePage + 1) % 2;
					if (_scrollMenuContents != null && _activePage < _scrollMenuContents.Length && _scrollMenuContents[_activePage] != null)
					{
						_scrollMenuContents[_activePage].clicked();
					}
					_yScrollTimer = 0.3f;
				}
				if (!(_yScrollTimer <= 0))
				{
					_yScrollTimer -= UnityEngine.Time.deltaTime;
				}
			}
		}
	}


}
