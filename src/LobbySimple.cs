using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A lobby screen showing only its title, back button, kill and gold: those sprites of the role
/// atlas (one "ui_lobby" list shared by such screens), the back rect of the role touch file, and
/// text slots 0 (kill) and 1 (gold) laid out by the screen's device-difference class. The back
/// button and the device back key return to the role screen.
/// </summary>
[Serializable]
public class LobbySimple : BaseUIClass
{
	private BaseDeviceDifference dd;
	private List<GM2GUITouchAI> list_sprite;

	/// <summary>
	/// Called from the screen's Init with its EM_LobbyState and its text layout.
	/// </summary>
	public virtual void Init_Screen(EM_LobbyState state, BaseDeviceDifference dd)
	{
		keyState = (int)state;
		this.dd = dd;
		Set_Touch((int)LobbyRole.EM_UITouch.max, "role");
		mat = new Material[1];
	}

	public override void CheckIn()
	{
		for (int i = 0; i < 2; i++)
			dd.Set_TextInfo(i, ManagerText.self.GetTextObj(i));
		ManagerText.self.SetText((int)LobbyRole.EM_TEXT.kill, string.Empty + SAVEDATA.getKill());
		ManagerText.self.SetText((int)LobbyRole.EM_TEXT.gold, string.Empty + SAVEDATA.data.AllGold());
		Texture2D tex = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "role00");
		GUIMgrInfo info = ImageLoad.self.Get_Mgrinfo("ui_lobby");
		if (info == null)
		{
			UnityScript.Lang.Array info_tex = new UnityScript.Lang.Array();
			UnityScript.Lang.Array info_plist = new UnityScript.Lang.Array();
			ImageLoad.self.Read_tex("role", info_tex);
			ImageLoad.self.Read_plist("role00", info_plist);
			Material material = ImageLoad.self.Create_Material();
			material.mainTexture = tex;
			info = ImageLoad.self.Create_SpriteList("ui_lobby", info_tex, info_plist, GUIManager.Layers.TOUCH, material);
			for (int i = 0; i < info.list_sprite.Count; i++)
				info.list_sprite[i].SetVisible(i <= (int)LobbyRole.EM_Sprite.back || i == (int)LobbyRole.EM_Sprite.gold || i == (int)LobbyRole.EM_Sprite.kill);
		}
		list_sprite = info.list_sprite;
		mat[0] = info.guimgr.material;
		mat[0].mainTexture = tex;
		info.Show();
		buttonTouch.Switch((int)LobbyRole.EM_UITouch.back, true);
	}

	public override void CheckOut()
	{
		ImageLoad.self.Close_Mgrinfo("ui_lobby");
		buttonTouch.SwitchAll(false);
		ManagerText.self.SetEnable((int)LobbyRole.EM_TEXT.kill, false);
		ManagerText.self.SetEnable((int)LobbyRole.EM_TEXT.gold, false);
		base.CheckOut();
	}

	public override int CheckButton()
	{
		int next = keyState;
		buttonTouch.Check();
		TOUCHSTATE state = buttonTouch.touchState;
		if (buttonTouch.touchIndex == (int)LobbyRole.EM_UITouch.back)
		{
			GM2GUITouchAI back = list_sprite[(int)LobbyRole.EM_Sprite.back];
			if (state == TOUCHSTATE.down)
			{
				back.SetSize(1.2f, 1.2f);
				SoundPlay.Self.PlaySound("button");
			}
			else if (state == TOUCHSTATE.sameup || state == TOUCHSTATE.anotherup)
				back.SetSize(1f, 1f);
			if (state == TOUCHSTATE.sameup)
				next = (int)EM_LobbyState.role;
		}
		if (buttonTouch.Check_ButtonBack())
			next = (int)EM_LobbyState.role;
		return next;
	}
}
