using System;
using System.Collections.Generic;
using UnityEngine;

// One sprite quad: GM2 centre and size, scale, tint with alpha, shown flag, child sprites.
// Tweens, fades, scale animation and spin advance on real time in Update.
[Serializable]
public class GM2GUITouchAI : MonoBehaviour
{
	public Vector2 pos;
	public Vector2 size;
	public Vector2 scale = new Vector2(1, 1);
	public Color color = Color.white;
	public bool visible;
	public Rect org;
	public float angle;
	public List<GM2GUITouchAI> children = new List<GM2GUITouchAI>();

	private bool moving;
	private float move_from, move_to, move_time, move_now;
	private Action moveEndCall;
	private bool fading;
	private float fade_from, fade_to, fade_time, fade_now;
	private List<GUIScaleSimple> list_scale = new List<GUIScaleSimple>();
	private int scale_idx = -1;
	private bool rotating;
	private float rot_speed;

	// Binds the quad Utility has just built.
	public virtual void Init()
	{
		pos = new Vector2(Utility.NewRect.x, Utility.NewRect.y);
		size = new Vector2(Utility.NewRect.width, Utility.NewRect.height);
		org = Utility.NewFrame;
		visible = Utility.NewVisible;
	}

	// Children follow the parent's moves and show/hide.
	public virtual void AddChild(GameObject child)
	{
		children.Add(child.GetComponent(typeof(GM2GUITouchAI)) as GM2GUITouchAI);
	}

	public virtual void SetVisible(bool on)
	{
		visible = on;
		foreach (GM2GUITouchAI c in children)
			c.SetVisible(on);
	}

	public virtual bool IsVisible()
	{
		return visible && gameObject.activeInHierarchy;
	}

	public virtual void SetSize(float sx, float sy)
	{
		scale = new Vector2(sx, sy);
	}

	public virtual Vector2 GetScale()
	{
		return scale;
	}

	public virtual void SetColor(Color c)
	{
		color = c;
	}

	public virtual Color GetColor()
	{
		return color;
	}

	public virtual void SetAlpha(float a)
	{
		fading = false;
		color.a = a;
	}

	// Fades the alpha to `target` over `time` seconds.
	public virtual void SetAlphaOffset(float target, float time)
	{
		fading = true;
		fade_from = color.a;
		fade_to = target;
		fade_time = time;
		fade_now = 0;
	}

	public virtual void SetPos(float x, float y)
	{
		moving = false;
		Move(x - pos.x, y - pos.y);
	}

	private void Move(float dx, float dy)
	{
		pos = new Vector2(pos.x + dx, pos.y + dy);
		foreach (GM2GUITouchAI c in children)
			c.Move(dx, dy);
	}

	public virtual Vector2 GetPos()
	{
		return pos;
	}

	public virtual float GetWidth()
	{
		return size.x;
	}

	public virtual float GetHeight()
	{
		return size.y;
	}

	public virtual Rect GetOrgRect()
	{
		return org;
	}

	// Slides x to `x` over `time` seconds; the move end call fires when it arrives.
	public virtual void SetDestPosX(float x, float time, bool unused)
	{
		moving = true;
		move_from = pos.x;
		move_to = x;
		move_time = time;
		move_now = 0;
	}

	public virtual void Set_MoveEndCall(Action call)
	{
		moveEndCall = call;
	}

	public virtual void Reset_ScaleAnimation(bool resetScale)
	{
		list_scale.Clear();
		scale_idx = -1;
		if (resetScale)
			scale = new Vector2(1, 1);
	}

	// Steps play in list order from the first enabled one, each enabling the next, looping at the end.
	public virtual void Add_ScaleAnimation(GUIScaleSimple step)
	{
		list_scale.Add(step);
		if (scale_idx < 0 && step.enabled)
			scale_idx = list_scale.Count - 1;
	}

	public virtual void RotationEnabled(bool on, float speed = 0)
	{
		rotating = on;
		rot_speed = speed;
	}

	public virtual void Update()
	{
		float dt = Time.unscaledDeltaTime;
		if (moving)
		{
			move_now += dt;
			float k = move_time > 0 ? Math.Min(1f, move_now / move_time) : 1f;
			Move(move_from + (move_to - move_from) * k - pos.x, 0);
			if (k >= 1f)
			{
				moving = false;
				if (moveEndCall != null)
					moveEndCall();
			}
		}
		if (fading)
		{
			fade_now += dt;
			float k = fade_time > 0 ? Math.Min(1f, fade_now / fade_time) : 1f;
			color.a = fade_from + (fade_to - fade_from) * k;
			fading = k < 1f;
		}
		if (scale_idx >= 0)
		{
			GUIScaleSimple step = list_scale[scale_idx];
			scale = step.Run(dt);
			if (step.Finished())
			{
				step.Set_Enabled(false);
				scale_idx = (scale_idx + 1) % list_scale.Count;
				list_scale[scale_idx].Set_Enabled(true);
			}
		}
		if (rotating)
			angle += rot_speed;
	}
}
