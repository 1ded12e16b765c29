/*
 * Destroys the target object when a press lands on this button.
 */
using UnityEngine;

public class DeleteOnClick : MonoBehaviour
{
	public GameObject _destroyThis;
	
	public void clickedDown()
	{
		GameObject.Destroy( _destroyThis );
	}
}
