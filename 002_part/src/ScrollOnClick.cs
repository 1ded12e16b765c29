/// <summary>
/// Maps a page number to an x offset of page times screen width and writes it to
/// ScrollToPosition._target.x when clicked. It also sets the static _currentPage, which MainMenu
/// checks before accepting swipes. When Android_ListenForAndroidBack is set, LateUpdate watches
/// Escape and either quits, immediately or after a hold, or scrolls to Android_scrollToPage.
/// </summary>
public class ScrollOnClick : UnityEngine.MonoBehaviour
{
	public int scrollToPage;

	private float _scrollToX;

	/// <summary>
	/// Shared by every instance; the last click wins.
	/// </summary>
	[System.NonSerialized]
	public static int _currentPage;

	public int Android_scrollToPage;

	public float Android_RequiredHoldTimeSecs;

	public bool Android_ListenForAndroidBack;

	public bool Android_CanExitApp;

	private float Android_ScrollToX;

	/// <summary>
	/// Seconds Escape has been held this press; reset to 0 when released.
	/// </summary>
	private float Android_HoldTimer;


	public ScrollOnClick()
	{
		Android_RequiredHoldTimeSecs = 2f;
		Android_CanExitApp = true;
	}

	public virtual void Start()
	{
		float left = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(0, 0, 0)).x;
		float right = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Screen.width, 0, 0)).x;
		float pageWidth = right - left;
		_scrollToX = scrollToPage * pageWidth;
		Android_ScrollToX = Android_scrollToPage * pageWidth;
	}

	public virtual void LateUpdate()
	{
		if (Android_ListenForAndroidBack)
		{
			if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape))
			{
				if (Android_CanExitApp)
				{
					// Hold mode: with the default 2 s, the app quits once the accumulated time
					// reaches 2.
					if (!(Android_RequiredHoldTimeSecs <= 0))
					{
						Android_HoldTimer += UnityEngine.Time.deltaTime;
						if (!(Android_HoldTimer < Android_RequiredHoldTimeSecs))
						{
							Quit();
						}
					}
					else
					{
						Quit();
					}
				}
				else
				{
					// When exiting is not allowed, Escape scrolls back instead, reassigning the
					// same target on every frame it is held.
					clicked_android();
				}
			}
			else if (Android_CanExitApp && Android_RequiredHoldTimeSecs == 0 && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
			{
				Quit();
			}
			else
			{
				// A release before the hold time elapsed counts as a back tap. For example, a 0.5
				// s hold scrolls to the Android page, then the timer resets.
				if (Android_CanExitApp && Android_HoldTimer != 0)
				{
					clicked_android();
				}
				Android_HoldTimer = 0;
			}
		}
	}

	private void Quit()
	{
		UnityEngine.Application.Quit();
	}

	public virtual void clicked_android()
	{
		// Uses the x precomputed in Start from Android_scrollToPage.
		ScrollToPosition._target.x = Android_ScrollToX;
		_currentPage = Android_scrollToPage;
	}

	public virtual void clicked()
	{
		ScrollToPosition._target.x = _scrollToX;
		_currentPage = scrollToPage;
	}


}
