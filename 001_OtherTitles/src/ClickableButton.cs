/*
 * Base for buttons that grow while held and then ignore further clicks for a 0.25 s cooldown
 * counted down in Update.
 */
using UnityEngine;

/// <summary>
/// Scale animation
/// </summary>
public abstract class ClickableButton : MonoBehaviour
{
	public bool _growWhenHeld;
	public float _growScale = 1.25f;
	private const float _clickedTime = 0.25f;
	protected const string SoundCat = "GUI";

	protected float _timer;
	protected bool _waitingForTimer;
	private Vector3 _defaultScale;
	private Vector3 defaultScale
	{
		get
		{
			// The rest scale is captured lazily on first use, treating an x of zero as not yet
			// captured.
			if(_defaultScale.x == 0 )
				_defaultScale = transform.localScale;
			return _defaultScale;
		}
	}

	public void Start()
	{
		gameObject.tag = "Button";
	}

	#region InvokeFromGameObject
	/// <summary>
	/// These lowercase entry points forward to the virtual handlers; both press variants only call
	/// Hover.
	/// </summary>
	public void clicked(){Clicked();}
	public void clickedDown(){Hover();}
	public void repeatClicked(){Hover();}
	#endregion

	#region Common code
	public virtual void Clicked()
	{
		if(_waitingForTimer)return;
		NormalScale();
		_timer = 0f;
		_waitingForTimer = true;
	}

	public virtual void NormalScale ()
	{
		transform.localScale = defaultScale;
	}

	public virtual void Hover ()
	{
		// Example: default scale 1, _growScale 1.25, _timer 0.125 with a tiny deltaTime gives 1 +
		// 1.25 × 0.5 = 1.625.
		if(_growWhenHeld)
			transform.localScale = defaultScale * (1f+ _growScale 
				* Mathf.Clamp01((_timer+ Time.deltaTime) / _clickedTime));
	}

	public virtual void RepeatClicked()
	{
		//default do nothing
	}

	public virtual void ClickedDown()
	{
		if(_waitingForTimer)
		{
			Debug.Log("_timer = "+_timer.ToString("F2") +" / "+ _clickedTime.ToString("F2"));
			return;
		}

		_waitingForTimer = true;
		Hover();
	}

	public virtual void Update()
	{
		if(_waitingForTimer)
		{
			_timer += Time.deltaTime;
			if(_timer >= _clickedTime)
			{
				_timer = 0f;
				_waitingForTimer = false;
			}
		}
	}

	private void OnEnable()
	{
		NormalScale();
	}
	#endregion
}
