/*
 * On Awake stops the screen from sleeping, then disables itself.
 */
using UnityEngine;
using System.Threading;

public sealed class ForceScreenNeverSleep : MonoBehaviour
{
	public void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Thread.Sleep(0);
		enabled = false;
	}
}
