// Stand-in for the third-party sprite batcher (SpriteManager / LinkedSpriteManager / Sprite / UVAnimation):
// nothing is drawn; it keeps each sprite's size, UV cell, colour, hidden flag, offset and draw order
// (sprites list: a later index draws on top), advances UV animations each frame and, when linked,
// places each sprite with its client object. The atlas is a blank placeholder of atlasWidth x atlasHeight
// pixels; as the callers' frames show (e.g. a 184 px high frame whose lower left is at y 2040), pixel y
// counts down from the atlas top and a frame is given by its lower-left corner; UV y counts up.
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	public int atlasWidth = 2048, atlasHeight = 2048;
	public List<Sprite> sprites = new List<Sprite>();

	public Sprite AddSprite(GameObject client, float width, float height, int leftPx, int bottomPx, int pxW, int pxH, bool billboarded)
	{
		Sprite s = new Sprite();
		s.manager = this;
		s.client = client;
		s.billboarded = billboarded;
		s.SetSizeXY(width, height);
		s.lowerLeftUV = PixelCoordToUVCoord(leftPx, bottomPx);
		s.uvDimensions = PixelSpaceToUVSpace(new Vector2(pxW, pxH));
		sprites.Add(s);
		return s;
	}

	public Sprite AddSprite(GameObject client, float width, int leftPx, int bottomPx, int pxW, int pxH, bool billboarded)
	{
		return AddSprite(client, width, width * pxH / pxW, leftPx, bottomPx, pxW, pxH, billboarded);
	}

	public void RemoveSprite(Sprite s) { sprites.Remove(s); }

	public void MoveToFront(Sprite s) { if (sprites.Remove(s)) sprites.Add(s); }

	public void MoveToBack(Sprite s) { if (sprites.Remove(s)) sprites.Insert(0, s); }

	// Ordering against a sprite this manager does not hold (null, removed) leaves the order as it is.
	public void MoveBehind(Sprite s, Sprite other) { Place(s, other, 0); }

	public void MoveInfrontOf(Sprite s, Sprite other) { Place(s, other, 1); }

	void Place(Sprite s, Sprite other, int after)
	{
		if (s == other || !sprites.Contains(other) || !sprites.Remove(s)) return;
		sprites.Insert(sprites.IndexOf(other) + after, s);
	}

	public Vector2 PixelCoordToUVCoord(int x, int y) { return new Vector2((float)x / atlasWidth, 1f - (float)y / atlasHeight); }

	public Vector2 PixelCoordToUVCoord(Vector2 xy) { return new Vector2(xy.x / atlasWidth, 1f - xy.y / atlasHeight); }

	public Vector2 PixelSpaceToUVSpace(Vector2 xy) { return new Vector2(xy.x / atlasWidth, xy.y / atlasHeight); }

	public void Update()
	{
		for (int i = 0; i < sprites.Count; i++)
			if (!sprites[i].paused) sprites[i].StepAnim(Time.deltaTime);
	}
}

public class LinkedSpriteManager : SpriteManager
{
	// Each sprite sits where its client is, its offset turned and scaled with the client.
	public void LateUpdate()
	{
		for (int i = 0; i < sprites.Count; i++)
		{
			Sprite s = sprites[i];
			if (s.client) s.position = s.client.transform.TransformPoint(s.offset);
		}
	}
}

public class Sprite
{
	public SpriteManager manager;
	public GameObject client;
	public bool hidden, billboarded, paused;
	public float width, height;
	public Vector2 lowerLeftUV, uvDimensions;
	public Vector3 offset, position;
	public Color color = Color.white;
	public UVAnimation curAnim;
	List<UVAnimation> anims = new List<UVAnimation>();
	float animTime;

	public void SetColor(Color c) { color = c; }

	public void SetSizeXY(float w, float h) { width = w; height = h; }

	public void SetOffset(Vector3 o) { offset = o; }

	public void AddAnimation(UVAnimation anim) { anims.Add(anim); }

	public void AddAnimation(string name, Vector2[] frames, float fps, int loops)
	{
		anims.Add(new UVAnimation { name = name, frames = frames, framerate = fps, loopCycles = loops });
	}

	// Frames side by side, the first at the sprite's current cell.
	public void AddAnimation(string name, int frameCount, float fps, int loops)
	{
		Vector2[] frames = new Vector2[frameCount];
		for (int i = 0; i < frameCount; i++)
			frames[i] = lowerLeftUV + new Vector2(uvDimensions.x * i, 0);
		AddAnimation(name, frames, fps, loops);
	}

	public void PlayAnim(UVAnimation anim)
	{
		curAnim = anim;
		anim.frame = 0;
		anim.loopsDone = 0;
		animTime = 0;
		paused = false;
		lowerLeftUV = anim.frames[0];
	}

	public void PlayAnim(string name)
	{
		foreach (UVAnimation a in anims)
			if (a.name == name) { PlayAnim(a); return; }
	}

	public void PauseAnim() { paused = true; }

	// Advances the current animation by that many seconds; after its last loop it stays on its last frame.
	public void StepAnim(float time)
	{
		if (curAnim == null || curAnim.framerate <= 0) return;
		animTime += time;
		float spf = 1f / curAnim.framerate;
		UVAnimation a = curAnim;
		for (; animTime >= spf; animTime -= spf)
		{
			if (++a.frame < a.frames.Length) continue;
			if (a.loopCycles >= 0 && a.loopsDone++ >= a.loopCycles) { a.frame--; curAnim = null; break; }
			a.frame = 0;
		}
		lowerLeftUV = a.frames[a.frame];
	}
}

public class UVAnimation
{
	public string name;
	public Vector2[] frames = new Vector2[0];
	public float framerate;
	public int loopCycles, frame, loopsDone;

	// Cells read row by row, left to right, rows going down the atlas, up to totalCells.
	public void BuildUVAnim(Vector2 start, Vector2 cellSize, int columns, int rows, int totalCells, float fps)
	{
		frames = new Vector2[Mathf.Min(totalCells, columns * rows)];
		for (int i = 0; i < frames.Length; i++)
			frames[i] = start + new Vector2(cellSize.x * (i % columns), -cellSize.y * (i / columns));
		framerate = fps;
	}
}
