/*
 * Runs the credits screen. Init records the running game version in player prefs. CheckIn binds
 * the version text slot and loads or reuses three sprite groups: the background, the credits image
 * and the shared menu00 sheet, each with its material. It then leaves the credits image and the
 * menu group hidden until ChangeCredit swaps between them. CheckButton handles the back button
 * each frame and returns the state the caller should switch to. CheckOut hides everything, clears
 * the material textures and unloads the image resources.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object=UnityEngine.Object;

[Serializable]
public class MenuCredit:BaseUIClass
{
	public enum EM_TEXT
	{
		version, max
	};
	
	/// <summary>
	/// Shared menu00 sprite list. Index 5 is the back button, and indices 15 to 32 make up the menu
	/// group shown by Show(1), so the list needs at least 33 entries.
	/// </summary>
	public List<GM2GUITouchAI> list_sprite_menu00;//menu00
	public GM2GUITouchAI bg_sprite;//bg
	private GM2GUITouchAI spriteCredits;//credits
	/// <summary>
	/// Starts true, so the first ChangeCredit hides group 0 and shows group 1.
	/// </summary>
	private bool isCredit;
	private DDMenuCredit dd_credit;
	public MenuCredit ()
	{
		isCredit=true;
		dd_credit = new DDMenuCredit ();
	}
	public override void Init(MyTouchRect[] touchRect,UnityScript.Lang.Array[] list_info_tex,UnityScript.Lang.Array[] list_info_plist)
	{
		Debug.Log ("MenuCredit.Init");
		buttonTouch.touchRect=touchRect;
		
		// Writes the current version string to player prefs under the key "NowGmaeVersion" each
		// time the screen is set up.
		PlayerPrefs.SetString ("NowGmaeVersion", MyGameSetting.ver);
		
		this.list_info_plist=list_info_plist;
		this.list_info_tex=list_info_tex;
		keyState=(int)EM_MenuState.credit;
		// Slot 0 holds the background, slot 1 the menu00 sheet and slot 2 the credits image.
		// CheckOut clears the texture of all three.
		mat=new Material[3];
		dd_credit.Init ();
	}
	public override void CheckIn ()
	{
		int i;
		// Binds every text index below max, which here is only version, to the text manager's
		// object with the same index.
		for (i=0;i<(int)EM_TEXT.max;i++){
			GUITextObj text_obj = ManagerText.self.GetTextObj(i);
			dd_credit.Set_TextInfo(i,text_obj);
		}
		ManagerText.self.SetText((int)EM_TEXT.version,"Ver. "+MyGameSetting.ver);
		

		// If a sprite manager named "bg" already exists, its material and last sprite are reused
		// instead of creating a new one. The texture is assigned again either way because CheckOut
		// nulls it.
		GUIMgrInfo info = ImageLoad.self.Get_Mgrinfo("bg");
		if (info == null){
			
			mat[0] = ImageLoad.self.Create_Material();mat[0].mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/common/","bg00");
			// The rect is centred at half the texture size. For example, a 960x640 texture gives a
			// centre of (480,320) and size 960x640, which covers the screen from its corner.
			Rect rect = new Rect(mat[0].mainTexture.width/2,mat[0].mainTexture.height/2,mat[0].mainTexture.width,mat[0].mainTexture.height);
			info=ImageLoad.self.Create_SpriteList("bg",GUIManager.Layers.background,rect,false,mat[0]);
			bg_sprite=info.list_sprite[info.list_sprite.Count-1];
		}
		else{
			mat[0]=info.guimgr.material;mat[0].mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/common/","bg00");
			if (bg_sprite==null) bg_sprite=info.list_sprite[info.list_sprite.Count-1];
		}		
		info = ImageLoad.self.Get_Mgrinfo("credits");
		if (info == null){
			
			mat[2] = ImageLoad.self.Create_Material();mat[2].mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/common/","credits");
			// Unlike the background, the credits image is centred on the actual screen centre.
			Rect rect = new Rect(Screen.width/2,Screen.height/2,mat[2].mainTexture.width,mat[2].mainTexture.height);
			info=ImageLoad.self.Create_SpriteList("credits",GUIManager.Layers.middle,rect,false,mat[2]);
			spriteCredits=info.list_sprite[info.list_sprite.Count-1];
		}
		else{
			mat[2]=info.guimgr.material;mat[2].mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/common/","credits");
			if (spriteCredits==null) spriteCredits=info.list_sprite[info.list_sprite.Count-1];
		}
		
		info = ImageLoad.self.Get_Mgrinfo("menu00");
		if (info == null){
			mat[1] = ImageLoad.self.Create_Material();mat[1].mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/"+Global.LocalPath,"menu00");
			info=ImageLoad.self.Create_SpriteList("menu00",list_info_tex[0],list_info_plist[0],GUIManager.Layers.panel,mat[1]);
			list_sprite_menu00 = info.list_sprite;
		}
		else{
			list_sprite_menu00 = info.list_sprite;
			mat[1]=info.guimgr.material;mat[1].mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/"+Global.LocalPath,"menu00");
		}
		
		Show(0,true);
		ShowBase(true);
		buttonTouch.Switch((int)EM_MenuCredit.BACK,true);
		
		//init
		Show(0,false);
		Show(1,false);
		ManagerText.self.SetEnable((int)EM_TEXT.version,false);
	}
	public override void CheckOut ()
	{
		Show(0,false);//credits
		Show(1,false);//menu
		ShowBase(false);
		ManagerText.self.SetEnable((int)EM_TEXT.version,false);
		buttonTouch.Switch((int)EM_MenuCredit.BACK,false);
		// Every material's texture is dropped before UnLoadRes. The next CheckIn assigns the
		// textures again.
		for (int iCount=0;iCount < mat.Length;iCount++) mat[iCount].mainTexture = null;
		ImageLoad.self.UnLoadRes();
	}
	public override int CheckButton ()
	{
		// Defaults to this screen's own state, so returning it unchanged keeps the credits screen
		// active.
		EM_MenuState state=(EM_MenuState)keyState;
		buttonTouch.Check();
		if (buttonTouch.touchState==TOUCHSTATE.down)
		{
			int button_id;
			button_id=buttonTouch.touchIndex;
			if (button_id == (int)EM_MenuCredit.BACK)
			{
				// On press, the back sprite grows to 1.2 scale and a click plays. Releasing on the
				// same button restores its size and leaves, and releasing elsewhere only restores
				// the size.
				list_sprite_menu00[5].SetSize(1.2f,1.2f);	
				SoundPlay.Self.PlaySound("button");
			}
		}
		else if (buttonTouch.touchState==TOUCHSTATE.sameup)
		{
			int button_id;
			button_id=buttonTouch.touchIndex;
			if (button_id == (int)EM_MenuCredit.BACK)
			{
				list_sprite_menu00[5].SetSize(1,1);	
				state=EM_MenuState.begin;
			}
		}
		else if (buttonTouch.touchState==TOUCHSTATE.anotherup)
		{
			int button_id;
			button_id=buttonTouch.touchIndex;
			if (button_id == (int)EM_MenuCredit.BACK)
			{
				list_sprite_menu00[5].SetSize(1,1);	
			}
		}
		if (buttonTouch.Check_ButtonBack()) state=EM_MenuState.begin;
		return (int)state;
	}
	public virtual void ChangeCredit()
	{
		// Hides the current group, flips the flag and shows the other one. From the starting true
		// it goes credits (0) off, then menu (1) on, and the next call reverses that.
		Show(isCredit?0:1,false);
		isCredit=!isCredit;
		Show(isCredit?0:1,true);
	}
	
	public virtual void Show(int state,bool visible)
	{
		switch (state){
			case 0://credits
				spriteCredits.SetVisible(visible);
				break;
			case 1://menu
				list_sprite_menu00[15].SetVisible(visible);
				for (int i=16;i<=32;i++) list_sprite_menu00[i].SetVisible(visible);
				break;
		}
	}
	public virtual void ShowBase(bool visible)
	{
		// The back sprite is hidden whatever visible says. Only the background follows the flag.
		list_sprite_menu00[5].SetVisible(false);//back
		bg_sprite.SetVisible(visible);
	}
}
