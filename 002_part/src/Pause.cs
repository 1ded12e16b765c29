/*
 * Freezes play by setting Time.timeScale to 0 and showing its renderer when the app loses focus or
 * is paused, or on a tap in the top-left corner. It only pauses while Player.PAUSABLE is set, and
 * any tap while paused restores the saved time scale.
 */
using System;

using UnityEngine;


[Serializable]
public class Pause : MonoBehaviour
{
	private int _pauseX;

	private int _pauseY;

	private float _lastTimeScale;

	private bool _paused;

	public Pause()
	{
		_lastTimeScale = 1f;
	}

	public virtual void OnApplicationFocus(bool focus)
	{
		if (!focus)
		{
			OnApplicationPause(true);
		}
	}

	public virtual void OnApplicationPause(bool pause)
	{
		// Resuming the app does not unpause; a tap is needed.
		if (pause && !_paused && Player.PAUSABLE)
		{
			_paused = true;
			_lastTimeScale = Time.timeScale;
			Time.timeScale = 0f;
			renderer.enabled = true;
		}
	}

	public virtual void Start()
	{
		// A 1080 by 1920 screen gives _pauseX 162, capped to 70, and _pauseY 1708, so taps in the
		// top 11% and the leftmost 70 px pause.
		_pauseX = (int) (Screen.width * 0.15f);
		if (_pauseX > 70)
			_pauseX = 70;
		_pauseY = (int) (Screen.height - Screen.height * 0.11f);
	}

	public virtual void Update()
	{
		if (_paused)
		{
			if (Input.GetMouseButtonDown(0))
				unpause();
		}
		else
		{
			if (Input.GetMouseButtonDown(0))
				if (Input.mousePosition.y >= _pauseY)
				{
					if (Input.mousePosition.x < _pauseX)
						OnApplicationPause(true);
				}
		}
	}

	public virtual void unpause()
	{
		_paused = false;
		Time.timeScale = _lastTimeScale;
		renderer.enabled = false;
	}
}
