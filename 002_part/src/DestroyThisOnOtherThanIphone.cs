/*
 * Destroys its own game object in Awake, with no condition.
 */
using UnityEngine;

public class DestroyThisOnOtherThanIphone : MonoBehaviour
{
	public void Awake()
	{
		GameObject.Destroy( gameObject );
	}
}
