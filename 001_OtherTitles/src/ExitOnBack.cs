/*
 * Quits the application once Escape has been held for RequiredHoldTimeSecs of accumulated frame
 * time, or at once while it is down when that setting is zero or negative; releasing the key
 * resets the timer.
 */
using UnityEngine;
using System;
using System.Threading;

public class ExitOnBack : MonoBehaviour
{
	float holdTimer;
	public float RequiredHoldTimeSecs	= 2f;


    public void Start()
    {
		holdTimer = 0;
    }
    public void LateUpdate()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
			if(0 < RequiredHoldTimeSecs)
			{
				holdTimer += Time.deltaTime;
				Debug.Log ("--- " + holdTimer.ToString("F3") + " ---");
				if(holdTimer >= RequiredHoldTimeSecs)
				{
					Quit ();
				}
			}
			else
			{
				Quit();
			}
        }
		else
		{
			holdTimer = 0;
			if(0 == RequiredHoldTimeSecs)
			{
				if(Input.GetKeyDown(KeyCode.Escape))
					Quit ();
			}
		}
    }


	void Quit()
	{
		Resources.UnloadUnusedAssets ();
		Thread.Sleep (0);
		GC.Collect ();
		Thread.Sleep (0);
		Application.Quit ();
	}
}
