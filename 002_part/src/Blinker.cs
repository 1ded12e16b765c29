/*
 * Waits _startDelay seconds, then loops the renderer: visible for _visibleTime, hidden for
 * _invisibleTime.
 */
using UnityEngine;
using System;

[Serializable]
public class Blinker : MonoBehaviour
{
	public float _visibleTime;
	public float _invisibleTime;
	public float _startDelay;
	
	bool _delayOver;
	
	float _total;
	float _timer;
	
	public virtual void Start() {
		_total = _visibleTime + _invisibleTime;
	}
	
	public virtual void Update () {
		if(!_delayOver){
			_timer += Time.deltaTime;
			if(!(_timer < _startDelay)){
				// The frame that ends the delay also advances the cycle timer below.
				_timer = 0;
				_delayOver = true;
			}
		}
		
		if(_delayOver){
			_timer = (_timer + Time.deltaTime) % _total;
			
			if(!(_timer >= _visibleTime))
				renderer.enabled = true;
			else
				renderer.enabled = false;
		}
	}
}
