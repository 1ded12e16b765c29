/*
 * Keeps its starting height, shifted by the camera's height minus _offset. LateUpdate applies this
 * after every Update of the frame.
 */
using UnityEngine;
using System;

[Serializable]
public class FollowCamera : MonoBehaviour
{
	public float _offset = 0.183f;
	float _initY;
	
	private Transform _cam;
	
	public virtual void Start() {
		_initY = transform.position.y;
		_cam = Camera.main.transform;
	}
	
	public virtual void LateUpdate() {
		float newY = _initY + (_cam.position.y - _offset);
		Vector3 newPos = transform.position;
		newPos.y = newY;
		transform.position=newPos;
	}
}
