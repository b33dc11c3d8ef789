/*
 * Runs the options screen with two volume sliders, music on bar 1 and sound on bar 2. Dragging a
 * bar's touch rect moves its knob sprite by the same screen distance. The knob's x position within
 * [x_min, x_max] is mapped linearly to a 0..1 volume, which is applied to the player and the sound
 * manager's static fields. Slider range and starting knob positions are set on the first CheckIn
 * only. CheckOut saves both volumes. The static self lets other code reach the live instance, for
 * example Set_SaveOption.
 */
using UnityEngine;
using System;
using Object=UnityEngine.Object;

[Serializable]
public class MenuOption:BaseUIClass
{
	public System.Collections.Generic.List<GM2GUITouchAI> list_sprite;//menu00
	public GM2GUITouchAI bg_sprite;
	/// <summary>
	/// Pixel bounds for a bar control's rect x. x_min is bar 1's starting x, and x_max depends on
	/// the device type, so both bars share this range.
	/// </summary>
	private int x_min;
	private int x_max;
	/// <summary>
	/// Guards the one-time slider setup. Set_vol_pos and RectReset are given offsets from the
	/// current positions, so repeating the setup would shift the knobs again.
	/// </summary>
	private bool bfirst = true;
	
	[NonSerialized]
	public static MenuOption self;
	public MenuOption ()
	{
	}
	public override void Init(MyTouchRect[] touchRect,UnityScript.Lang.Array[] list_info_tex,UnityScript.Lang.Array[] list_info_plist)
	{
		Debug.Log("Option init !");
		self = this;
		GameObject root = GameObject.Find("UI Root");
		// Sends the current sound and music volumes, joined by '|', to the "UI Root" object's
		// loadVolToGo handler.
		root.SendMessage("loadVolToGo",SoundManager.vol_sound+"|"+SoundManager.vol_music);
		
		buttonTouch.touchRect=touchRect;
		
		this.list_info_plist=list_info_plist;
		this.list_info_tex=list_info_tex;
		keyState=(int)EM_MenuState.option;
		mat=new Material[2];
	}
	public override void CheckIn ()
	{
		GUIMgrInfo info = ImageLoad.self.Get_Mgrinfo("bg");
		if (info == null){
			mat[0] = ImageLoad.self.Create_Material();mat[0].mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/common/","bg00");
			Rect rect = new Rect(mat[0].mainTexture.width/2,mat[0].mainTexture.height/2,mat[0].mainTexture.width,mat[0].mainTexture.height);
			info=ImageLoad.self.Create_SpriteList("bg",GUIManager.Layers.background,rect,false,mat[0]);
			bg_sprite=info.list_sprite[info.list_sprite.Count-1];
		}
		else{
			mat[0]=info.guimgr.material;mat[0].mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/common/","bg00");
			if (bg_sprite==null) bg_sprite=info.list_sprite[info.list_sprite.Count-1];
		}
	
		
		
		info = ImageLoad.self.Get_Mgrinfo("menu00");
		if (info == null){
			mat[1] = ImageLoad.self.Create_Material();mat[1].mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/"+Global.LocalPath,"menu00");
			info=ImageLoad.self.Create_SpriteList("menu00",list_info_tex[0],list_info_plist[0],GUIManager.Layers.panel,mat[1]);
			list_sprite = info.list_sprite;
		}
		else{
			list_sprite = info.list_sprite;
			mat[1]=info.guimgr.material;mat[1].mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/"+Global.LocalPath,"menu00");
		}
		
		Show(true);
		// The range must be computed before Init_Sound and Init_Music, because they scale each
		// volume by x_max - x_min.
		if (bfirst) {
			Init_Range ();
			Init_Sound ();
			Init_Music ();
			bfirst = false;
		}
	}
	public override void CheckOut ()
	{
		Show(false);
		bg_sprite.SetVisible(false);
		buttonTouch.Switch((int)EM_MenuOption.EM_BACK,false);
		buttonTouch.Switch((int)EM_MenuOption.EM_BAR01_CONTROL,false);
		buttonTouch.Switch((int)EM_MenuOption.EM_BAR02_CONTROL,false);
		mat[0].mainTexture = null;
		mat[1].mainTexture = null;
		// Saves both volumes every time the screen is left, after the touch rects are switched
		// off.
		SaveOption();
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
			if (button_id == (int)EM_MenuOption.EM_BACK)
			{
				list_sprite[5].SetSize(1.2f,1.2f);	
				SoundPlay.Self.PlaySound("button");
			}
		}
		else if (buttonTouch.touchState==TOUCHSTATE.sameup)
		{
			int button_id;
			button_id=buttonTouch.touchIndex;
			if (button_id == (int)EM_MenuOption.EM_BACK)
			{
				list_sprite[5].SetSize(1,1);	
				state=EM_MenuState.begin;
			}
			else if (button_id == (int)EM_MenuOption.EM_BAR02_CONTROL){
				SoundPlay.Self.PlaySound("button");
			}
		}
		else if (buttonTouch.touchState==TOUCHSTATE.anotherup)
		{
			int button_id;
			button_id=buttonTouch.touchIndex;
			if (button_id == (int)EM_MenuOption.EM_BACK)
			{
				list_sprite[5].SetSize(1,1);	
			}
			else if (button_id == (int)EM_MenuOption.EM_BAR02_CONTROL){
				SoundPlay.Self.PlaySound("button");
			}
		}
		else if (buttonTouch.touchState==TOUCHSTATE.move)
		{
			// Moves the dragged control rect by the horizontal drag distance if it stays in range,
			// moves the matching knob sprite by the same amount, then recomputes that volume from
			// the rect's new x.
			int xx = 0;
			int button_id= buttonTouch.touchIndex;
			if (button_id == (int)EM_MenuOption.EM_BAR01_CONTROL) {
				xx = Check_Dis ((int)buttonTouch.touchRect [(int)EM_MenuOption.EM_BAR01_CONTROL].rect.x, (int)buttonTouch.touchDis.x);
				buttonTouch.touchRect [(int)EM_MenuOption.EM_BAR01_CONTROL].rect.x = buttonTouch.touchRect [(int)EM_MenuOption.EM_BAR01_CONTROL].rect.x + xx;
				Set_vol_pos ((int)EM_MenuOption.EM_BAR01_POS, xx);
				Set_Music ();
			} else if (button_id == (int)EM_MenuOption.EM_BAR02_CONTROL) {
				xx = Check_Dis ((int)buttonTouch.touchRect [(int)EM_MenuOption.EM_BAR02_CONTROL].rect.x, (int)buttonTouch.touchDis.x);
				buttonTouch.touchRect [(int)EM_MenuOption.EM_BAR02_CONTROL].rect.x = buttonTouch.touchRect [(int)EM_MenuOption.EM_BAR02_CONTROL].rect.x + xx;
				Set_vol_pos ((int)EM_MenuOption.EM_BAR02_POS, xx);
				Set_Sound ();
			}
		}
		if (buttonTouch.Check_ButtonBack()) state=EM_MenuState.begin;
		return ((int)state);
	}
	public virtual void Show(bool visible)
	{
		bg_sprite.SetVisible(visible);
	}
	
	/// <summary>
	/// Example: on iPhone4, with the bar starting at x 100, the range is 100 to 416. On device
	/// types not listed, x_max keeps its default of 0.
	/// </summary>
	private void Init_Range()
	{
		x_min = (int)buttonTouch.touchRect[(int)EM_MenuOption.EM_BAR01_CONTROL].rect.x;
		DEVICETYPE device_type = MyDevice.Type;
		if (device_type==DEVICETYPE.iPhone4 || device_type==DEVICETYPE.iPhone5){
			x_max = x_min + 316;
		}
		else if (device_type==DEVICETYPE.iPhone || device_type==DEVICETYPE.Android320x480){
			x_max = x_min + 158;
		}
		else if (device_type==DEVICETYPE.iPad){
			x_max = x_min + 300;
		}
		else if (device_type==DEVICETYPE.Android480x800){
			x_max = x_min + 236;
		}
		
	}
	private void Init_Sound()
	{
		int sound_x;
		
		// Example: vol_sound 0.5 with a range width of 316 gives an offset of 158 pixels from the
		// bar's start for both the rect and the knob sprite.
		sound_x = (int)(SoundManager.vol_sound*(x_max-x_min));
		buttonTouch.RectReset((int)EM_MenuOption.EM_BAR02_CONTROL,new Vector2(sound_x,0));
		Set_vol_pos((int)EM_MenuOption.EM_BAR02_POS,sound_x);
	}
	private void Init_Music()
	{
		int music_x;
		
		music_x = (int)(SoundManager.vol_music*(x_max-x_min));
		buttonTouch.RectReset((int)EM_MenuOption.EM_BAR01_CONTROL,new Vector2(music_x,0));
		Set_vol_pos((int)EM_MenuOption.EM_BAR01_POS,music_x);
	}
	private int Check_Dis(int rect_x, int dis)
	{
		// A move that would leave the range is dropped entirely rather than clamped. Example: rect
		// at 400 with a drag of 30 in the 100 to 416 range gives 430, so 0 is returned and the
		// knob stays at 400.
		int des_x =rect_x+dis;
		if (des_x < x_min || des_x > x_max) dis = 0;
		return dis;
	}
	private float GetVol(int xpos)
	{
		// Example: x 258 in the 100 to 416 range gives 158/316 = 0.5. The span is turned into a
		// float through its string form.
		return ((xpos-x_min)/float.Parse((x_max-x_min).ToString()));
	}
	private void Set_Music()
	{
		SoundManager.vol_music = GetVol ((int)buttonTouch.touchRect [(int)EM_MenuOption.EM_BAR01_CONTROL].rect.x);
		SoundPlay.Self.Set_MusicVol (SoundManager.vol_music);
	}
	private void Set_Sound()
	{
		SoundManager.vol_sound = GetVol ((int)buttonTouch.touchRect [(int)EM_MenuOption.EM_BAR02_CONTROL].rect.x);
		SoundPlay.Self.Set_SoundVol (SoundManager.vol_sound);
	}
	public virtual void Set_SaveOption(string vol){
		// Expects a "music|sound" string. The first field becomes the music volume and the second
		// the sound volume, and both are applied and saved right away.
		string[] sound_info = vol.Split(new char[]{'|'});
		float music = float.Parse(sound_info[0]);	float sound = float.Parse(sound_info[1]);
		
		Debug.Log("Music vol = "+music+"  Sound vol = "+sound);
		SoundManager.vol_music = music;
		SoundPlay.Self.Set_MusicVol (SoundManager.vol_music);
		SoundManager.vol_sound = sound;
		SoundPlay.Self.Set_SoundVol (SoundManager.vol_sound);
		SaveOption();
	}
	private void Set_vol_pos(int option, int shift_x)
	{
		Vector2 temp_pos = list_sprite[option].GetPos();
		// The screen-pixel shift is converted to GM2 coordinates before being added, so the knob
		// sprite tracks the touch rect.
		temp_pos.x = temp_pos.x + iPhoneConver.ScreenPosToGm2Pos(new Vector2(shift_x,0)).x;
		list_sprite[option].SetPos(temp_pos.x,temp_pos.y);
	}
	private void SaveOption()
	{
		Debug.Log("Music / Sound Vol Saved !");
		GameSaveLoad.SaveVol_Music();
		GameSaveLoad.SaveVol_Sound();
	}
}
