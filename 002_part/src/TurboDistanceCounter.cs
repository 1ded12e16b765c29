/*
 * Shows a counter text. show activates it at 0 and setCounter writes values. After turboOver,
 * Update blinks the renderer, visible for 0.3 s of every 0.5 s, until _blinkTime passes, then
 * deactivates it.
 */
using UnityEngine;

[System.Serializable]
public class TurboDistanceCounter : MonoBehaviour{
	public TextMesh _textMesh;
	public float _blinkTime = 2;
	private bool _over;
	private float _timer;

	public TurboDistanceCounter()
	{
	}
	
	public virtual void show (   )
	{
		gameObject.active = true;
		_textMesh.text = "0";
		_over = false;
		// The renderer is re-enabled here because a previous blink may have left it off.
		renderer.enabled = true;
	}
	
	public virtual void setCounter ( int value  )
	{
		_textMesh.text = value.ToString();
	}
	
	public virtual void  remove ()
	{
		gameObject.active = false;
	}
	
	public virtual void turboOver ()
	{
		_over = true;
		_timer = 0;
	}
	
	public virtual void Update ()
	{
		if(_over)
		{
			_timer +=  Time.deltaTime ;
			if(_timer % 0.5F < 0.3F)
			{
				renderer.enabled = true;
			}else
			{
				renderer.enabled = false;
			}
			
			if(_timer > _blinkTime)
			{
				remove();
			}
		}
	}
}
