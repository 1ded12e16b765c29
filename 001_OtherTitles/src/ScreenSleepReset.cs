using UnityEngine;
using System.Collections;

/// <summary>
/// Ensures that unity3d gets enough time at start to 
/// register & save the given screensleep value
/// </summary>
public sealed class ScreenSleepReset : MonoBehaviour
{
	public float WaitSecs = 10f;

	public void Awake()
	{
		// The wait is never shorter than one second.
		if( WaitSecs < 1f )
			WaitSecs = 1f;
	}

	public IEnumerator Start()
	{
		yield return new WaitForSeconds(WaitSecs);
		// Restores the device's own sleep setting after the delay.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
}
