using System;
using UnityEngine;

/// <summary>
/// A menu or lobby screen. Its manager calls Init once, CheckIn when it opens, CheckButton each
/// frame (the next state; keyState means stay), Check_State to know whether to stay, CheckOut
/// when it closes.
/// </summary>
[Serializable]
public class BaseUIClass
{
	public ButtonTouch buttonTouch = new ButtonTouch();
	public int keyState;
	public Material[] mat;
	public UnityScript.Lang.Array[] list_info_tex;
	public UnityScript.Lang.Array[] list_info_plist;
	public bool enabled = true;
	// The touch rects as read (GM2 layout coordinates).
	public Rect[] before_rect;
	public bool bFirst_CheckIn;

	/// <summary>
	/// Reads count touch rects from TexFile/name into buttonTouch, all switched off: the screen
	/// switches on what it shows.
	/// </summary>
	public virtual void Set_Touch(int count, string name)
	{
		before_rect = new Rect[count];
		ReadFile.ReadTouchInfoFile(MyDevice.DevicePath + "TexFile/" + name, before_rect);
		Rect[] rects = (Rect[])before_rect.Clone();
		iPhoneConver.CGM2RectArray(rects);
		buttonTouch.touchRect = MyTouchRect.ConverRect(rects);
		buttonTouch.SwitchAll(false);
	}

	public virtual void Init(MyTouchRect[] touchRect, UnityScript.Lang.Array[] list_info_tex, UnityScript.Lang.Array[] list_info_plist)
	{
	}

	public virtual void CheckIn()
	{
	}

	/// <summary>
	/// Lets go of the screen's textures.
	/// </summary>
	public virtual void CheckOut()
	{
		for (int i = 0; i < mat.Length; i++)
			mat[i].mainTexture = null;
		ImageLoad.self.UnLoadRes();
	}

	public virtual int CheckButton()
	{
		return keyState;
	}

	/// <summary>
	/// True to stay on this screen.
	/// </summary>
	public virtual bool Check_State(int next)
	{
		return next == keyState;
	}

	public virtual void OnApplicationPause(bool pause)
	{
	}
}
