/*
 * Checks each mouse-down against this object's collider bounds, projected onto the object's depth,
 * and calls select on a hit.
 */
using UnityEngine;

/// <summary>
/// Simple collider based button implementation 
/// for mobile & desktop.
/// </summary>
public class ClickableItem : MonoBehaviour
{
	private float _cameraDistance;
	private static bool _ignore;
	/// <summary>
	/// Setting ignore to true stops click checks on every instance, since the flag is static.
	/// </summary>
	public static bool ignore{set{_ignore = value;}}

	public void Start ()
	{
		_cameraDistance = -Camera.main.transform.position.z;
	}

	public void Update()
	{
		if(_ignore)return;
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 mousePosition = Input.mousePosition;
			mousePosition.z = transform.position.z + _cameraDistance;
			mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

			if(collider.bounds.Contains(mousePosition))
				select();
		}
	}
	
	protected virtual void select(){}
}
