using System;
using UnityEngine;

// One step of a sprite's scale animation: from -> to over `time` seconds (real time).
[Serializable]
public class GUIScaleSimple
{
	public float time;
	public Vector2 from;
	public Vector2 to;
	public int key;
	public bool enabled;
	public float now;

	public virtual void Init(float time, Vector2 fromScale, Vector2 toScale)
	{
		this.time = time;
		from = fromScale;
		to = toScale;
		now = 0;
	}

	public virtual void Set_Key(int key)
	{
		this.key = key;
	}

	// Enabling restarts the step.
	public virtual void Set_Enabled(bool on)
	{
		enabled = on;
		now = 0;
	}

	// Advances by dt; returns the scale now. Finished() tells when the step is over.
	public virtual Vector2 Run(float dt)
	{
		now += dt;
		float k = time > 0 ? Math.Min(1f, now / time) : 1f;
		return new Vector2(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k);
	}

	public virtual bool Finished()
	{
		return now >= time;
	}
}
