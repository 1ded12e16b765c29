/*
 * Trigger that reports a hit by a live player to the player object and turns contact with a Close
 * Shave collider into a MessageCloseShave at the hazard's height.
 */
using System;

using UnityEngine;


[Serializable]
public class Hazardous : MonoBehaviour
{
	private Sprite _sprite;

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player") && Player.IS_ALIVE)
			other.gameObject.SendMessage("onHazardousEnter", gameObject);
		else
		{
			if (other.gameObject.CompareTag("Close Shave"))
				new MessageCloseShave(transform.position.y);
		}
	}

	
}
