/*
 * Runs the help screen, which shows a single tutorial image on the background layer. Its back
 * button uses sprite 5 of the shared menu00 sheet. Init stores the touch rects and texture info.
 * CheckIn loads or reuses the "tutorials" and "menu00" sprite groups and shows the image.
 * CheckButton returns the menu state to switch to each frame. CheckOut hides the image, turns off
 * the back button, clears both material textures and unloads the resources.
 */
using UnityEngine;
using System;
using Object=UnityEngine.Object;

[Serializable]
public class MenuHelp:BaseUIClass
{
	/// <summary>
	/// Taken as the last sprite of the "tutorials" list. It is kept across visits and only looked
	/// up again while it is null.
	/// </summary>
	private GM2GUITouchAI spriteHelp;//help,tutorial
	public System.Collections.Generic.List<GM2GUITouchAI> list_sprite_menu00;//menu00		
	
	public MenuHelp ()
	{
	}
	public override void Init(MyTouchRect[] touchRect,UnityScript.Lang.Array[] list_info_tex,UnityScript.Lang.Array[] list_info_plist)
	{
		buttonTouch.touchRect=touchRect;
		
		this.list_info_plist=list_info_plist;
		this.list_info_tex=list_info_tex;
		// The help state is this screen's id. CheckButton returns it until the player leaves.
		keyState=(int)EM_MenuState.help;
		// Slot 0 is the tutorial image and slot 1 is the menu00 sheet.
		mat=new Material[2];
	}
	public override void CheckIn ()
	{
		GUIMgrInfo info = ImageLoad.self.Get_Mgrinfo("tutorials");
		if (info == null){
			
			
			mat[0] = ImageLoad.self.Create_Material();
			mat[0].mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/"+Global.LocalPath,"tutorials");
			// Centred at half the texture size with the texture's full size, so the image's corner
			// sits at the origin.
			Rect rect = new Rect(mat[0].mainTexture.width/2,mat[0].mainTexture.height/2,mat[0].mainTexture.width,mat[0].mainTexture.height);
			info=ImageLoad.self.Create_SpriteList("tutorials",GUIManager.Layers.background,rect,false,mat[0]);
			spriteHelp=info.list_sprite[info.list_sprite.Count-1];
		}
		else{
			mat[0]=info.guimgr.material;
			mat[0].mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/"+Global.LocalPath,"tutorials");
			if (spriteHelp==null) spriteHelp=info.list_sprite[info.list_sprite.Count-1];
		}
		// Here menu00 is needed only for sprite 5, which is resized as the back button is pressed
		// and released.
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
		
		Show(true);
	}
	public override void CheckOut ()
	{
		Show(false);
		buttonTouch.Switch((int)EM_MenuHelp.EM_BACK,false);
		// Textures are cleared on both materials before UnLoadRes. CheckIn reassigns them on the
		// next visit.
		for (int iCount=0;iCount < mat.Length;iCount++) mat[iCount].mainTexture = null;
		ImageLoad.self.UnLoadRes();
	}
	public override int CheckButton ()
	{
		EM_MenuState state=(EM_MenuState)keyState;
		buttonTouch.Check();
		
		
		if (buttonTouch.touchState==TOUCHSTATE.down)
		{
			int button_id;
			button_id=buttonTouch.touchIndex;
			if (button_id == (int)EM_MenuHelp.EM_BACK)
			{
				list_sprite_menu00[5].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
			}
		}
		else if (buttonTouch.touchState==TOUCHSTATE.sameup)
		{
			// A release on the same button it was pressed on returns to the begin state for any
			// button index, not only the back button. Only the back button also restores its
			// sprite size.
			int button_id;
			button_id=buttonTouch.touchIndex;
			if (button_id == (int)EM_MenuHelp.EM_BACK)
			{
				list_sprite_menu00[5].SetSize(1,1);
				state=EM_MenuState.begin;
			}
			else state=EM_MenuState.begin;
		}
		else if (buttonTouch.touchState==TOUCHSTATE.anotherup)
		{
			int button_id;
			button_id=buttonTouch.touchIndex;
			if (button_id == (int)EM_MenuHelp.EM_BACK)
			{
				list_sprite_menu00[5].SetSize(1,1);
			}
		}
		if (buttonTouch.Check_ButtonBack()) state=EM_MenuState.begin;
		
		return ((int)state);
	}
	public virtual void Show(bool visible)
	{
		spriteHelp.SetVisible(visible);
	}
}
