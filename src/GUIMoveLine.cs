using System;
using UnityEngine;

// A straight slide from -> to at `speed` lines a second of real time (2: half a second a slide;
// runs while timeScale is 0), stepped by GUITextAI; the end call gets the end point and the key (0).
[Serializable]
public class GUIMoveLine
{
	public float speed;
	public Vector2 from;
	public Vector2 to;
	public bool enabled;
	public float now;
	public int key;
	private Action<Vector2, int> endCall;

	public virtual void Init(float speed, Vector2 from, Vector2 to)
	{
		this.speed = speed;
		this.from = from;
		this.to = to;
		now = 0;
	}

	public virtual void Set_EndCall(Action<Vector2, int> call)
	{
		endCall = call;
	}

	public virtual void Set_Enabled(bool on)
	{
		enabled = on;
	}

	// Rewinds to the start point.
	public virtual void Reset()
	{
		now = 0;
	}

	// Advances by dt while enabled and returns the position; at the end it stops and calls the end call.
	public virtual Vector2 Run(float dt)
	{
		now += dt;
		float k = Math.Min(1f, now * speed);
		Vector2 pos = new Vector2(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k);
		if (k >= 1f)
		{
			enabled = false;
			if (endCall != null)
				endCall(pos, key);
		}
		return pos;
	}
}
