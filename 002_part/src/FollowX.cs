/*
 * Keeps its object at least _offset ahead of the target's x and only ever moves it right. Awake
 * measures half the screen width in world units into a shared static field, and widens _offset by
 * half the excess over a 16.5-unit base.
 */
using UnityEngine;
using System;

[Serializable]
public class FollowX : MonoBehaviour
{
	public Transform _target;
	public float _offset;
	private float _realOffset;
	
	[NonSerialized] static public float _halfScreenWidth;
	
	public virtual void Awake() {
		float initWidth = 16.5f;
		
		/// measures the screen width in unity hardunits
		Vector3 posWithPixels = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0));
		
		/// gets the width
		float currentWidth = (posWithPixels.x - 0)*2;
		
		/// sets the half screen width
		_halfScreenWidth = currentWidth*0.5f;
		
		_offset += (currentWidth-initWidth)*0.5f;
	}
	
 	public virtual void LateUpdate() {
		
		if(_target){
			
			if(_target.position.x > transform.position.x - (_offset)){
			
				float newX = _target.position.x + _offset;
				Vector3 newPos = transform.position;
				newPos.x = newX;
				transform.position=newPos;
			}
		}
	}
}
