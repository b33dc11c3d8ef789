using System;
using UnityEngine;

// A straight slide from -> to over `time` seconds of real time (runs while timeScale is 0),
// stepped by GUITextAI; the end call gets the end point and the key (0).
[Serializable]
public class GUIMoveLine
{
	public float time;
	public Vector2 from;
	public Vector2 to;
	public bool enabled;
	public float now;
	public int key;
	private Action<Vector2, int> endCall;

	public virtual void Init(float time, Vector2 from, Vector2 to)
	{
		this.time = time;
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
		float k = time > 0 ? Math.Min(1f, now / time) : 1f;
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
