/*
 * Sets the target's active flag when clicked, on unless _deactivate is set.
 */
using UnityEngine;

public class ActivateOnClick : MonoBehaviour
{
	public GameObject _objectToActivate;
	public bool _deactivate;
	
	public void clicked()
	{		
		_objectToActivate.active = !_deactivate;
	}
}
