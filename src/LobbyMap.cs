/*
 * Drives the lobby screen where the player scrolls through stages, sees each one's name, caption,
 * cost and earned stars, and unlocks or starts it. Init loads textures, sprite sheets and
 * materials once. CheckIn builds the sprite lists on the first visit and only re-shows them on
 * later visits, then refreshes the selected stage. CheckButton runs every frame, turns touch
 * states into sprite feedback and actions, and returns the next lobby state. SelectMap and
 * Check_UnLock share select_info and set the lock, unlock and go controls from the save data's
 * stage status, which UnLock and the three unlock callbacks then update.
 */
using UnityEngine; 
using System.Collections.Generic;

[System.Serializable]
public class LobbyMap:BaseUIClass{
	
	/// <summary>
	/// Indices into list_sprite_ui, so the order must match the sprites in the "ui_map" list.
	/// stageStarBase01..03 and stageStar01..03 must stay contiguous because code reaches them as
	/// base + i.
	/// </summary>
	public enum EM_Sprite{
		title = 0,
		back,
		item,
		weapon,
		stage,
		offerwall,
		iap,
		unlock,
		gold,
		kill,
		@lock,
		story,
		achievement,
		leaderboard,
		facebook,
		twitter,
		mail,
		weibo,
		story2,
		gift,
		title_map,
		go,
		select,
		nouse1,
		nouse2,
		nouse3,
		stageStarBase01,
		stageStarBase02,
		stageStarBase03,
		stageStar01,
		stageStar02,
		stageStar03,
		max,
	}
	/// <summary>
	/// Button indices registered with buttonTouch; max sizes the touch set in Init.
	/// </summary>
	public enum EM_UITouch{
		back = 0,
		item,
		weapon,
		stage,
		offerwall,
		iap,
		achievement,
		leaderboard,
		facebook,
		twitter,
		unlock,
		roleHelp,
		mail,
		select,
		story,
		story2,
		roleup,
		max,
	}
	
	/// <summary>
	/// Text slot indices in ManagerText; CheckIn and CheckOut loop over every slot below max.
	/// </summary>
	public enum EM_TEXT{
		kill = 0,
		gold,
		name,
		type,
		price,
		caption,
		max,
	}
	
	/// <summary>
	/// Indices for dd_role.Get_OtherPos; caption_wh gives the width and height used to wrap the
	/// caption.
	/// </summary>
	public enum EM_OTHERPOS{
		caption_wh = 0,
		max,
	}
	
	/// <summary>
	/// Sprite manager for the lobby UI sheet, built on the first CheckIn; null until then, which is
	/// how CheckIn tells a first visit from a return.
	/// </summary>
	private GUIMgrInfo mgrinfo_ui;
	private List<GM2GUITouchAI> list_sprite_ui;
	
	/// <summary>
	/// Highlight frame, taken from sprite 0 of the icon list; stage icons therefore start at sprite
	/// 1.
	/// </summary>
	private GM2GUITouchAI sprite_select;
	
	/// <summary>
	/// Holds one manager, so every RANKINFO entry's mat must be 0 or the icon lookup in CheckIn
	/// goes out of range.
	/// </summary>
	private GUIMgrInfo[] mgrinfo_icon;
	
	/// <summary>
	/// One icon per RANKINFO entry, in RANKINFO order, so a groupmove index is also a RANKINFO.list
	/// index.
	/// </summary>
	private List<GM2GUITouchAI> list_sprite_icon = new List<GM2GUITouchAI>();
	
	private int select_index = 0;
	
	/// <summary>
	/// Mission shown at groupmove.now_idx; UnLock, OnCMBillingMap and unLockMap all act on it.
	/// </summary>
	private MISSIONINFO select_info = null;
	
	private GUIGroupMove groupmove = new GUIGroupMove();
	
	private DDLobbyRole dd_role = new DDLobbyRole();
	
	private WrapFeedText text_wrap = null;
	
	private C_ROLESTARPLUS roleStarPlus = null;
	
	private PLAYERROLEINFO playerInfo = null;
	
	/// <summary>
	/// Static handle set in Init so other code can reach the current lobby map.
	/// </summary>
	[System.NonSerializedAttribute]
	public static LobbyMap self = null;
	
	/// <summary>
	/// Copy of the selected mission id, refreshed by SelectMap.
	/// </summary>
	public int tempSelectStage = 0;
	
	/// <summary>
	/// Must run before CheckIn, which reads the materials and texture/plist arrays created here.
	/// Slot 0 holds the role sheet and slot 1 the map icons.
	/// </summary>
	public override void Init(MyTouchRect[] touchRect, UnityScript.Lang.Array[] list_info_tex,UnityScript.Lang.Array[] list_info_plist){
		self = this;
		
		// Registers one touch area per EM_UITouch entry.
		Set_Touch((int)EM_UITouch.max,"role");
		mgrinfo_icon = new GUIMgrInfo[1];
		
		this.list_info_tex = new UnityScript.Lang.Array[2];
		this.list_info_plist = new UnityScript.Lang.Array[2];
		mat = new Material[2];
		for(int i = 0; i < 2; i++){
			this.list_info_tex[i] = new UnityScript.Lang.Array();
			this.list_info_plist[i] = new UnityScript.Lang.Array();
			mat[i] = ImageLoad.self.Create_Material();
		}
		ImageLoad.self.Read_tex("role",this.list_info_tex[0]);
		ImageLoad.self.Read_tex("iconmap00",this.list_info_tex[1]);
		ImageLoad.self.Read_plist("role00",this.list_info_plist[0]);
		ImageLoad.self.Read_plist("iconmap00",this.list_info_plist[1]);
		
		// Has to precede the text lookups below and in CheckIn, which feed dd_role.
		dd_role.Init();
		
		// The caption text needs a WrapFeedText component; an existing one is reused so repeated
		// Init calls do not stack components.
		GUITextObj textObj = ManagerText.self.GetTextObj((int)EM_TEXT.caption);
		text_wrap = (WrapFeedText)textObj.gameObject.GetComponent(typeof(WrapFeedText));
		if(text_wrap == null)
			text_wrap = (WrapFeedText)textObj.gameObject.AddComponent(typeof(WrapFeedText));
		keyState = (int)EM_LobbyState.map;
	}
	
	public override void CheckIn(){
		base.CheckIn();
		// Hands every text slot to dd_role before any text is set.
		for(int i = 0;i < (int)EM_TEXT.max;i++){
			GUITextObj textObj = ManagerText.self.GetTextObj(i);
			dd_role.Set_TextInfo(i,textObj);
		}
		ManagerText.self.SetText((int)EM_TEXT.kill,string.Empty + SAVEDATA.getKill());
		ManagerText.self.SetText((int)EM_TEXT.gold,string.Empty + SAVEDATA.data.AllGold());
		
		mat[0].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/","role00");
		mat[1].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/","iconmap00");
		
		// The first visit creates the sprite lists; later visits only show the lists kept from
		// before.
		if(mgrinfo_ui == null){
			mgrinfo_ui = ImageLoad.self.Create_SpriteList("ui_map",list_info_tex[0]
									,list_info_plist[0],GUIManager.Layers.TOUCH,mat[0]);
			
			list_sprite_ui = mgrinfo_ui.list_sprite;
			
			mgrinfo_icon[0] = ImageLoad.self.Create_SpriteList("icon01",list_info_tex[1]
									,list_info_plist[1],GUIManager.Layers.TOUCH_NEXT,mat[1]);
			
			// Enlarged to 1.6 so the frame surrounds the centred icon.
			sprite_select = mgrinfo_icon[0].list_sprite[0];
			sprite_select.SetSize(1.6f,1.6f);
			
			// pic + 1 skips sprite 0, which is the select frame.
			for(int i = 0;i < RANKINFO.list.Length;i++){
				RANKINFO data = RANKINFO.list[i];
				list_sprite_icon.Add(mgrinfo_icon[data.mat].list_sprite[data.pic + 1]);
			}
			
			// Starts the scroll group on icon 0's position. If a mission was chosen earlier, it
			// jumps to that mission's index, and a negative index from GetIdx is raised to 0.
			groupmove.Init(list_sprite_icon,5,GUIGroupMove.EM_FIRSTTYPE.mid,list_sprite_icon[0].GetPos(),210);
			if(MISSIONINFO.choose_mission != null){
				int id_mission = Mathf.Max(0,RANKINFO.GetIdx(MISSIONINFO.choose_mission.id_mission));
				groupmove.GoTo(id_mission);
			}
			ShowUI();
		}else{
			mgrinfo_ui.Show();
			for(int i = 0;i < mgrinfo_icon.Length;i++)
				mgrinfo_icon[i].Show();
		}
		
		// Refreshed on every visit because the selected role can change, and SelectMap below reads
		// both values.
		roleStarPlus = SAVEDATA.GetRoleStarPlus(SAVEDATA.data.select_role); 
		playerInfo = PLAYERROLEINFO.GetData (SAVEDATA.data.select_role);

		SelectMap(groupmove.now_idx);
		CheckIn_Button();
		CheckIn_Iap();
	}
	
	public override void CheckOut(){
		for(int i = 0;i < mgrinfo_icon.Length;i++)
			mgrinfo_icon[i].Hide();
		mgrinfo_ui.Hide();
		buttonTouch.SwitchAll(false);
		
		for(int i = 0;i < (int)EM_TEXT.max;i++)
			ManagerText.self.SetEnable(i,false);
		base.CheckOut();
	}
	
	public virtual void NoneDo(){
	  buttonTouch.touchState = TOUCHSTATE.none;		
	}
	
	
	/// <summary>
	/// Runs each frame and returns the lobby state to switch to, or the current keyState to stay. A
	/// press (down) enlarges the button to 1.2 and plays a click. A release on the same button
	/// (sameup) restores the size and acts. A release elsewhere (anotherup) only restores the size,
	/// and move drags the stage strip.
	/// </summary>
	public override int CheckButton(){
		EM_LobbyState next = (EM_LobbyState)keyState;
		
		buttonTouch.Check();
		if(buttonTouch.touchState == TOUCHSTATE.down){
			int index = buttonTouch.touchIndex;
			if(index == (int)EM_UITouch.back){
				list_sprite_ui[(int)EM_Sprite.back].SetSize(1.2f,1.2f); 
				SoundPlay.Self.PlaySound("button");
			}else if(index == (int)EM_UITouch.iap){
				list_sprite_ui[(int)EM_Sprite.iap].SetSize(1.2f,1.2f); 
				SoundPlay.Self.PlaySound("button");
			}else if(index == (int)EM_UITouch.unlock){
				list_sprite_ui[(int)EM_Sprite.unlock].SetSize(1.2f,1.2f); 
				SoundPlay.Self.PlaySound("button");
			}else if(index == (int)EM_UITouch.achievement){
				list_sprite_ui[(int)EM_Sprite.achievement].SetSize(1.2f,1.2f); 
				SoundPlay.Self.PlaySound("button");
			}else if(index == (int)EM_UITouch.leaderboard){
				list_sprite_ui[(int)EM_Sprite.leaderboard].SetSize(1.2f,1.2f); 
				SoundPlay.Self.PlaySound("button");
			}else if(index == (int)EM_UITouch.facebook){
				// The social button draws the weibo sprite for zh_CN/ and the facebook sprite
				// otherwise; the sameup and anotherup branches must use the same choice.
				if(Global.LocalPath == "zh_CN/")
					list_sprite_ui[(int)EM_Sprite.weibo].SetSize(1.2f,1.2f); 
				else
					list_sprite_ui[(int)EM_Sprite.facebook].SetSize(1.2f,1.2f); 
				SoundPlay.Self.PlaySound("button");
			}else if(index == (int)EM_UITouch.twitter){
				list_sprite_ui[(int)EM_Sprite.twitter].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
			}else if(index == (int)EM_UITouch.mail){
				list_sprite_ui[(int)EM_Sprite.mail].SetSize(1.2f,1.2f); 
				SoundPlay.Self.PlaySound("button");
			}else if(index == (int)EM_UITouch.select){
				// Pressing on the strip starts a drag and hides the frame, lock and stars until
				// the strip settles. Clearing the move-end callback keeps the frame hidden during
				// the drag.
				groupmove.DragDown();
				list_sprite_icon[0].Set_MoveEndCall(null);
				sprite_select.SetVisible(false);
				list_sprite_ui[(int)EM_Sprite.@lock].SetVisible(false);
				for(int i = 0;i < 3;i++){
					list_sprite_ui[(int)EM_Sprite.stageStarBase01 + i].SetVisible(false);
					list_sprite_ui[(int)EM_Sprite.stageStar01 + i].SetVisible(false);
				}
			}else if(index == (int)EM_UITouch.stage) {
				list_sprite_ui[(int)EM_Sprite.go].SetSize(1.2f,1.2f); 
				SoundPlay.Self.PlaySound("button");
			}
		}else if(buttonTouch.touchState == TOUCHSTATE.sameup){
			int index = buttonTouch.touchIndex;
			if(index == (int)EM_UITouch.back){
				list_sprite_ui[(int)EM_Sprite.back].SetSize(1,1); 
				next = EM_LobbyState.role;
			}else if(index == (int)EM_UITouch.iap){
				list_sprite_ui[(int)EM_Sprite.iap].SetSize(1,1); 
				next = EM_LobbyState.iap;
								
			}else if(index == (int)EM_UITouch.unlock){
				list_sprite_ui[(int)EM_Sprite.unlock].SetSize(1,1);
				// Lite builds show the Lite prompt instead of unlocking.
				if(Global.bLite)
					MyPopPanel.CreatePanel(string.Empty,MyTips.GetTip((int)TIPID.Tip_LITE),new string[]{MyTips.GetTip((int)TIPID.YES),MyTips.GetTip((int)TIPID.NO)},ManagerLobby.onLite);
				else
					UnLock ();

			}else if(index == (int)EM_UITouch.achievement){
				list_sprite_ui[(int)EM_Sprite.achievement].SetSize(1,1);
			}else if(index == (int)EM_UITouch.leaderboard){
				list_sprite_ui[(int)EM_Sprite.leaderboard].SetSize(1,1);
				next = EM_LobbyState.score;
			}else if(index == (int)EM_UITouch.facebook){
				// The link is picked by Global.LocalPath, and the Chinese and Traditional Chinese
				// locales get their own pages.
				string url = null;
				if(Global.LocalPath == "zh_CN/"){
					list_sprite_ui[(int)EM_Sprite.weibo].SetSize(1,1);
					url = "http://e.weibo.com/samplestudio";
				}else{
					list_sprite_ui[(int)EM_Sprite.facebook].SetSize(1,1); 
					if(Global.LocalPath == "zh_TW/"){//繁体
						url = "https://www.facebook.com/samplestudiotc?refsrc=http%3A%2F%2Fwww.facebook.com%2Fsamplestudiotc&_rdr";	
					}else if(Global.LocalPath == "En/"){
						url = "https://www.facebook.com/samplestudioen?refsrc=http%3A%2F%2Fwww.facebook.com%2Fsamplestudioen&_rdr";						
					}else if(Global.LocalPath == "Ja/"){
						url = "https://www.facebook.com/samplestudioen?refsrc=http%3A%2F%2Fwww.facebook.com%2Fsamplestudioen&_rdr";						
					}
				}
				Application.OpenURL(url);
			}else if(index == (int)EM_UITouch.twitter){
				list_sprite_ui[(int)EM_Sprite.twitter].SetSize(1,1); 
				string url;
				if(Global.LocalPath == "Ja/")//日文
					url = "https://twitter.com/SampleStudiojp";
				else
					url = "https://twitter.com/SampleStudio";
				Application.OpenURL(url);
			}else if(index == (int)EM_UITouch.mail){
				list_sprite_ui[(int)EM_Sprite.mail].SetSize(1,1);
				string url;
				url = "mailto:games@samplestudio.example";
				Application.OpenURL(url);
			}else if(index == (int)EM_UITouch.select){
				Debug.Log("Test");
				// Converts the screen drag to GUI space and lets groupmove settle on an index,
				// which SelectMap then loads.
				groupmove.DragUp(iPhoneConver.ScreenPosToGm2Pos(buttonTouch.GetMove()).x);
				SelectMap(groupmove.now_idx);
				// When the icons stop moving, onIconMoveEnd shows the select frame again.
				list_sprite_icon[0].Set_MoveEndCall(onIconMoveEnd);
				// When IsDifference reports false, the release counts as a tap on the current
				// stage and tries to unlock it, but only while the unlock button is enabled.
				if(groupmove.IsDifference() == false){
					if(buttonTouch.GetSwitch((int)EM_UITouch.unlock) == true){
						UnLock();
					}
				}
			}else if(index == (int)EM_UITouch.stage) {
				list_sprite_ui[(int)EM_Sprite.go].SetSize(1,1); 
				// In Lite builds only mission 101001 may start; any other mission shows the Lite
				// prompt.
				if(Global.bLite && select_info.id_mission != 101001)
					MyPopPanel.CreatePanel(string.Empty,MyTips.GetTip((int)TIPID.Tip_LITE),new string[]{MyTips.GetTip((int)TIPID.YES),MyTips.GetTip((int)TIPID.NO)},ManagerLobby.onLite);
				else
					Application.LoadLevel("Scene_Stage");
			}
		}else if(buttonTouch.touchState == TOUCHSTATE.anotherup)
		{
			// The finger lifted off the pressed button. Sizes are restored without acting, except
			// that the strip still settles on a stage.
			int index = buttonTouch.touchIndex;
			if(index == (int)EM_UITouch.back){
					list_sprite_ui[(int)EM_Sprite.back].SetSize(1,1); 
			}else if(index == (int)EM_UITouch.iap){
					list_sprite_ui[(int)EM_Sprite.iap].SetSize(1,1); 
			}else if(index == (int)EM_UITouch.unlock){
					list_sprite_ui[(int)EM_Sprite.unlock].SetSize(1,1);
			}else if(index == (int)EM_UITouch.achievement){
					list_sprite_ui[(int)EM_Sprite.achievement].SetSize(1,1);
			}else if(index == (int)EM_UITouch.leaderboard){
					list_sprite_ui[(int)EM_Sprite.leaderboard].SetSize(1,1);
			}else if(index == (int)EM_UITouch.facebook){
					if(Global.LocalPath == "zh_CN/")
						list_sprite_ui[(int)EM_Sprite.weibo].SetSize(1,1);
					else
						list_sprite_ui[(int)EM_Sprite.facebook].SetSize(1,1);
			}else if(index == (int)EM_UITouch.twitter){
					list_sprite_ui[(int)EM_Sprite.twitter].SetSize(1,1);
			}else if(index == (int)EM_UITouch.mail){
					list_sprite_ui[(int)EM_Sprite.mail].SetSize(1,1);
			}else if(index == (int)EM_UITouch.select){
					groupmove.DragUp(iPhoneConver.ScreenPosToGm2Pos(buttonTouch.GetMove()).x);
					SelectMap(groupmove.now_idx);
					list_sprite_icon[0].Set_MoveEndCall(onIconMoveEnd);
					Debug.Log("drag another up");
			}else if(index == (int)EM_UITouch.stage) {
					list_sprite_ui[(int)EM_Sprite.go].SetSize(1,1);
			}
		}else if(buttonTouch.touchState == TOUCHSTATE.move){
			int index = buttonTouch.touchIndex;
			if(index == (int)EM_UITouch.select){
				groupmove.DragMove(iPhoneConver.ScreenPosToGm2Pos(buttonTouch.GetMove()).x);
			}
		}
		
		// The device back button also returns to the role screen and overrides any state chosen
		// above.
		if(buttonTouch.Check_ButtonBack()== true){
			next = EM_LobbyState.role;
		}
		
		return (int)next;
	}
	/// <summary>
	/// Move-end callback set after a drag.
	/// </summary>
	public virtual void onIconMoveEnd(){
		sprite_select.SetVisible(true);
	}
	
	/// <summary>
	/// Enables only back, select and leaderboard here. Stage and unlock are switched by
	/// Check_UnLock, and iap by CheckIn_Iap.
	/// </summary>
	private void CheckIn_Button(){
		buttonTouch.Switch((int)EM_UITouch.back,true);
		buttonTouch.Switch((int)EM_UITouch.select,true);
		buttonTouch.Switch((int)EM_UITouch.leaderboard,true);
			
	}
	/// <summary>
	/// The iap button is shown and enabled only when MyGameSetting.bIap is set, and ShowUI skips it
	/// for the same reason.
	/// </summary>
	private void CheckIn_Iap(){
		if(MyGameSetting.bIap){
			list_sprite_ui[(int)EM_Sprite.iap].SetVisible(true);
			buttonTouch.Switch((int)EM_UITouch.iap,true);
		}
	}
	
	/// <summary>
	/// Makes sprites 0 through kill visible except iap, then hides the unused ones and shows the
	/// star bases, frame, map title, go button and leaderboard.
	/// </summary>
	private void ShowUI(){
		for(int i = 0;i <= (int)EM_Sprite.kill;i++){
			if(i  == (int)EM_Sprite.iap){
				continue ;
			}
			list_sprite_ui[i].SetVisible(true);
		}
		list_sprite_ui[(int)EM_Sprite.weapon].SetVisible(false);
		list_sprite_ui[(int)EM_Sprite.item].SetVisible(false);
		
		list_sprite_ui[(int)EM_Sprite.unlock].SetVisible(false);
		list_sprite_ui[(int)EM_Sprite.offerwall].SetVisible(false);
		list_sprite_ui[(int)EM_Sprite.stage].SetVisible(false);
		
		list_sprite_ui[(int)EM_Sprite.stageStarBase01].SetVisible(true);
		list_sprite_ui[(int)EM_Sprite.stageStarBase02].SetVisible(true);
		list_sprite_ui[(int)EM_Sprite.stageStarBase03].SetVisible(true);
		
		sprite_select.SetVisible(true);
		
		list_sprite_ui[(int)EM_Sprite.title_map].SetVisible(true);
		list_sprite_ui[(int)EM_Sprite.go].SetVisible(true);
		list_sprite_ui[(int)EM_Sprite.leaderboard].SetVisible(true);
		
	}
	/// <summary>
	/// Loads the mission for RANKINFO index idx into select_info, sets the unlock controls, and
	/// fills the name, requirement, price and caption texts and the three star sprites.
	/// </summary>
	private void SelectMap(int idx){
		select_info = MISSIONINFO.GetData(RANKINFO.list[idx].id);
		tempSelectStage = select_info.id_mission;
		Debug.Log("Now Select Satge Number : " + select_info.id_mission);
		if(select_info != null){
			int state = Check_UnLock(select_info);
			// Caption details come from ManagerLobby.list_mapcaption by mission id.
			CAPTIONDETAIL detail = CAPTIONDETAIL.GetData(select_info.id_mission,ManagerLobby.list_mapcaption);
			ManagerText.self.SetText((int)EM_TEXT.name,detail.name);
			// The star score lookup uses id / 1000; for example, mission 101001 gives 101.
			ManagerText.self.SetText((int)EM_TEXT.type,ColdText.Combine(detail.loadown,playerInfo.GetStarNeedScore(select_info.id_mission / 1000)));
			// Status 2 hides the price and makes this the chosen mission; any other status shows
			// the price built from term_count.
			if(state == 2){
				ManagerText.self.SetEnable((int)EM_TEXT.price,false);
				MISSIONINFO.choose_mission = select_info;
			}else
				ManagerText.self.SetText((int)EM_TEXT.price,ColdText.Combine(detail.price,select_info.term_count));
			
			// Wraps the caption to the box size from dd_role and shows only the first page.
			Vector2 wh = dd_role.Get_OtherPos((int)EM_OTHERPOS.caption_wh);
			text_wrap.SetWrap(wh.x,wh.y,detail.caption);
			ManagerText.self.SetText((int)EM_TEXT.caption,text_wrap.GetPageText(0));
			
			// Star i is lit when the role has star id_mission + i; for 101001 the checks are
			// 101001, 101002 and 101003. The bases are always shown.
			for(int i = 0; i < 3;i++){
				if(roleStarPlus != null && roleStarPlus.IsStarGet(select_info.id_mission + i)){
					list_sprite_ui[(int)EM_Sprite.stageStar01 + i].SetVisible(true);
				}else{
					list_sprite_ui[(int)EM_Sprite.stageStar01 + i].SetVisible(false);
				}
				list_sprite_ui[(int)EM_Sprite.stageStarBase01 + i].SetVisible(true);
			}
		}
	}
	
	/// <summary>
	/// Asks SAVEDATA for the stage status and sets the controls. Status 2 enables go, draws it
	/// white, and hides and disables unlock and the lock icon. Any other status greys out go,
	/// disables it, and shows the lock and unlock controls. Returns the status for SelectMap.
	/// </summary>
	private int Check_UnLock(MISSIONINFO check_info){
		for(int i = 0;i < check_info.term.Length;i++){
			Debug.Log("the ConsumeType = "+check_info.term[i] + " the consume = "+check_info.term_count[i] + " want to unlock stage id = " + check_info.id_mission);
		}
		int state = SAVEDATA.CheckStageStatus(check_info.term,check_info.term_count,check_info.id_mission);
		Debug.Log("in reFreesh UI now target stage = " + state);

		if(state == 2){
			
			buttonTouch.Switch((int)EM_UITouch.stage,true);
			list_sprite_ui[(int)EM_Sprite.go].SetColor(Color.white);
			
			buttonTouch.Switch((int)EM_UITouch.unlock,false);
			list_sprite_ui[(int)EM_Sprite.unlock].SetVisible(false);
			
			list_sprite_ui[(int)EM_Sprite.@lock].SetVisible(false);
		}else{
			list_sprite_ui[(int)EM_Sprite.unlock].SetVisible(true);
			list_sprite_ui[(int)EM_Sprite.unlock].SetColor(Color.white);

			buttonTouch.Switch((int)EM_UITouch.stage,false);
			list_sprite_ui[(int)EM_Sprite.go].SetColor(Color.gray);
			
			list_sprite_ui[(int)EM_Sprite.@lock].SetVisible(true);
			buttonTouch.Switch((int)EM_UITouch.unlock,true);
		}

		return state;
	}
	/// <summary>
	/// Rechecks the status for select_info. Status 0 and 1 have separate unlock paths, and any
	/// other value does nothing.
	/// </summary>
	public virtual void UnLock(){
		int state = SAVEDATA.CheckStageStatus(select_info.term,select_info.term_count,select_info.id_mission);
		switch(state){
			// Status 0 passes the unlock to the "UI Root" object and stores the id under
			// "UnStageID" for unLockMap to read later.
			case 0:
				if(Global.bLite)
					MyPopPanel.CreatePanel(string.Empty,MyTips.GetTip((int)TIPID.Tip_LITE),new string[]{MyTips.GetTip((int)TIPID.YES),MyTips.GetTip((int)TIPID.NO)},ManagerLobby.onLite);
				else{
					Debug.Log("Test1");
				GameObject root = GameObject.Find("UI Root");
				root.SendMessage("unlockMapToGo", select_info.id_mission);
				PlayerPrefs.SetInt("UnStageID",select_info.id_mission);
				}
				break;
			// Status 1 unlocks with the mission's own terms, saves gold, kill and (unless reply)
			// stage, refreshes the counters and controls, and plays the unlock sound.
			case 1:
				if(Global.bLite)
					MyPopPanel.CreatePanel(string.Empty,MyTips.GetTip((int)TIPID.Tip_LITE),new string[]{MyTips.GetTip((int)TIPID.YES),MyTips.GetTip((int)TIPID.NO)},ManagerLobby.onLite);
				else{
					Debug.Log("Test2");
					SAVEDATA.UnLockStage(select_info.term,select_info.term_count,select_info.id_mission);
					GameSaveLoad.SaveGold();
					GameSaveLoad.SaveKill();
					// Stage progress is saved only when the mission's reply flag is false; the
					// same rule appears in the other unlock callbacks.
					if(select_info.reply == false)
						GameSaveLoad.SaveStage();
					
					ManagerText.self.SetEnable((int)EM_TEXT.price,false);
					
					ManagerText.self.SetText((int)EM_TEXT.kill,string.Empty + SAVEDATA.getKill());
					ManagerText.self.SetText((int)EM_TEXT.gold,string.Empty + SAVEDATA.data.AllGold());
					MISSIONINFO.choose_mission = select_info;

					// Re-running the check flips the controls to their unlocked look.
					Check_UnLock(select_info);
				}
				
				SoundManager.CreateOnceAudio(SoundPlay.Self.Get_Sound("unlock"),SoundManager.vol_sound,"stageunlock#");
				break;
		}
	}
	
	/// <summary>
	/// Billing success callback; unlocks the selected mission with one-element zero arrays in place
	/// of its terms, then updates the controls the same way UnLock's status-1 path does.
	/// </summary>
	public virtual void OnCMBillingMap(string flag)
	{
		Debug.Log("OnCMBillingMap Success : " + flag);
		SAVEDATA.UnLockStage(new int[1],new int[1],select_info.id_mission);
		if(select_info.reply == false)
			GameSaveLoad.SaveStage();
		ManagerText.self.SetEnable((int)EM_TEXT.price,false);
		MISSIONINFO.choose_mission = select_info;
		Check_UnLock(select_info);
	}

	
	/// <summary>
	/// Unlocks the mission id stored in "UnStageID" by UnLock's status-0 path, tells "UI Root" to
	/// run SetFantastCoins, and resets "UnlockTargetPrice" to 0. Controls are set directly rather
	/// than through a fresh status check.
	/// </summary>
	public virtual void unLockMap()
	{
		SAVEDATA.UnLockStage(new int[1],new int[1],PlayerPrefs.GetInt("UnStageID"));
		Debug.Log("Successd Unlock Stage id = "+ PlayerPrefs.GetInt("UnStageID"));
		
		GameObject root = GameObject.Find("UI Root");
		root.SendMessage("SetFantastCoins");
		PlayerPrefs.SetInt("UnlockTargetPrice",0);
		
		if(select_info.reply == false)
			GameSaveLoad.SaveStage();
		
		MISSIONINFO.choose_mission = select_info;
		Check_UnLockIAP(select_info);
	}
	
	/// <summary>
	/// Puts the controls in the unlocked state without querying SAVEDATA; the parameter is not
	/// read.
	/// </summary>
	public virtual void Check_UnLockIAP(MISSIONINFO check_info)
	{
		buttonTouch.Switch((int)EM_UITouch.stage,true);
		list_sprite_ui[(int)EM_Sprite.go].SetColor(Color.white);
		
		buttonTouch.Switch((int)EM_UITouch.unlock,false);
		list_sprite_ui[(int)EM_Sprite.unlock].SetVisible(false);
		list_sprite_ui[(int)EM_Sprite.@lock].SetVisible(false);
	}
	
	
	
	
	
}
