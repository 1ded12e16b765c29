/*
 * Destroys its GameObject once it is more than 5 units behind the player's x.
 */
using UnityEngine;
using System;

[Serializable]
public class FlyingObject : MonoBehaviour
{
	/// auto destruct
	public virtual void Update () {
			
		if(transform.position.x < (Player.PLAYER_X - 5))
			Destroy(gameObject);
	}
}
