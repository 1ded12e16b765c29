/*
 * Moves this object once, in Start, to a screen-anchored point: a chosen edge or centre per axis
 * plus Offset, converted to world space by the main camera; an axis set to NOTHING keeps its
 * current world value, as does z.
 */
using UnityEngine;

public class PositionPixelsFromEdge : MonoBehaviour
{
	public enum XAlignment
	{
		LEFT,
		CENTER,
		RIGHT,
		NOTHING
	}

	public enum YAlignment
	{
		TOP,
		CENTER,
		BOTTOM,
		NOTHING
	}

	public bool OffsetInPercent;
	public XAlignment XAlign = XAlignment.CENTER;
	public YAlignment YAlign = YAlignment.CENTER;
	public Vector2 Offset = Vector2.zero;

	void Start()
	{
		Vector3 wPos = transform.position;
		float w = Screen.width;
		float h = Screen.height;
		float x = 0;
		float y = 0;
		
		
		switch(XAlign)
		{
		case XAlignment.LEFT :
			x = 0;
			break;
		case XAlignment.RIGHT :
			x = Screen.width;
			break;
		case XAlignment.NOTHING:
			break;
		default:
			x = w / 2;
			break;
		}
		
		switch(YAlign)
		{
		case YAlignment.TOP :
			y = h;
			break;
		case YAlignment.BOTTOM :
			y = 0;
			break;
		case YAlignment.NOTHING:
			break;
		default:
			y = h / 2;
			break;
		}

		if(OffsetInPercent)
		{
			// Percent offsets become pixels, e.g. 10 on an 800-pixel-wide screen gives 80; Offset
			// itself is overwritten with the pixel values.
			Offset.x = w * (Offset.x / 100f);
			Offset.y = h * (Offset.y / 100f);
		}
				
		x += Offset.x;
		y += Offset.y;
		
		Vector3 orth = Camera.main.ScreenToWorldPoint (new Vector3(x, y, 0));
		if(YAlignment.NOTHING == YAlign)
			orth.y = wPos.y;
		
		if(XAlignment.NOTHING == XAlign)
			orth.x = wPos.x;
		
		orth.z = wPos.z;
		
		transform.position = orth;
	}
}
