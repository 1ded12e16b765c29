/*
 * Static helpers that scan every touch in the Moved phase and return, per axis, the signed delta
 * with the largest magnitude. Each axis is chosen independently, so X and Y may come from
 * different touches, and both are 0 when nothing moved.
 */
using UnityEngine;

[System.Serializable]
public class TouchInput : MonoBehaviour{
	public TouchInput()
	{
	}
	
	public static Vector2 getHighestDelta()
	{
		float _biggestX = 0;
		float _biggestY = 0;
		
		int t = Input.touchCount;
		
		for(int i = 0; i < t; i++)
		{
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Moved)
			{
				// The sign is kept: a touch moving -30 beats one moving +20, giving -30.
				if(System.Math.Abs(touch.deltaPosition.x) > System.Math.Abs(_biggestX))
				{
					_biggestX = touch.deltaPosition.x;
				}
				
				if(System.Math.Abs(touch.deltaPosition.y) > System.Math.Abs(_biggestY))
				{
					_biggestY = touch.deltaPosition.y;
				}
			}
		}
		
		return new Vector2(_biggestX,_biggestY);
	}
	
	public static Vector2 getHighestScreenDelta()
	{
		float _biggestX = 0;
		float _biggestY = 0;
		float _screenWidth = (float)Screen.width;
		float _screenHeight = (float)Screen.height;
		
		int t = Input.touchCount;
		
		for(int i = 0; i < t; i++)
		{
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Moved)
			{
				float _deltaTime = touch.deltaTime;
				// Touches whose deltaTime is below float.Epsilon are skipped, which avoids
				// dividing by zero.
				if((float.Epsilon) > _deltaTime){
				continue ;}
				// For example, 96 px on a 960-px-wide screen over 0.02 s gives 0.1 / 0.02 = 5
				// screen widths per second.
				float _touchDeltaX = (touch.deltaPosition.x / _screenWidth) / _deltaTime;
				float _touchDeltaY = (touch.deltaPosition.y / _screenHeight) / _deltaTime;
				if(System.Math.Abs(_touchDeltaX) > System.Math.Abs(_biggestX))
				{
					_biggestX = _touchDeltaX;
				}
				
				if(System.Math.Abs(_touchDeltaY) > System.Math.Abs(_biggestY))
				{
					_biggestY = _touchDeltaY;
				}
			}
		}
		
		return new Vector2(_biggestX,_biggestY);
	}
}
