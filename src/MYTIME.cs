using System;
using UnityEngine;

/// <summary>
/// A timer of `block` seconds on Time.time, or on the clock the caller passes. CheckEnd answers
/// End once when the time is up (then Idle, unless autoRestart starts it again), Run before,
/// Idle when never started.
/// </summary>
[Serializable]
public class MYTIME
{
	public float block;
	public float start;
	public bool run;

	public virtual void Set_Block(float sec)
	{
		block = sec;
	}

	public virtual void Start()
	{
		Start(Time.time);
	}

	public virtual void Start(float now)
	{
		start = now;
		run = true;
	}

	public virtual MyTimeState CheckEnd(bool autoRestart)
	{
		return CheckEnd(autoRestart, Time.time);
	}

	public virtual MyTimeState CheckEnd(bool autoRestart, float now)
	{
		if (!run)
			return MyTimeState.Idle;
		if (now - start < block)
			return MyTimeState.Run;
		if (autoRestart)
			start = now;
		else
			run = false;
		return MyTimeState.End;
	}

	/// <summary>
	/// Share of the block still to run, 1 at start down to 0 at the end.
	/// </summary>
	public virtual float Get_TimeScale(float now)
	{
		return block <= 0f ? 0f : Mathf.Clamp01(1f - (now - start) / block);
	}
}
