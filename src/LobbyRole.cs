/*
 * Runs the lobby screen where the player scrolls through playable roles, sees each role's text and
 * upgrade points, and unlocks roles. Init prepares three texture and plist holders and three
 * materials. CheckIn binds textures to those materials, builds the sprite lists on the first entry
 * only, moves the carousel to the saved role and enables buttons. CheckButton is polled with the
 * current touch state and returns the next lobby state. SelectRole refreshes texts and buttons
 * through Check_UnLock, and UnLock spends kills, gold or chips or hands off to MMBillingHero,
 * whose callback ends in UnLockSuccess. select_info and groupmove.now_idx link these steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
[System.Serializable]
public class LobbyRole : BaseUIClass {

	
	
	
	
	/// <summary>
	/// Each value is an index into buttonTouch's touch areas, and max is the count handed to
	/// Set_Touch in Init.
	/// </summary>
	public enum EM_UITouch{
		back,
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
		upgrade,
		max
	}
	
	/// <summary>
	/// Each value is an index into list_sprite_ui, built from the "ui_role" sheet. ShowUI loops
	/// over the range from title to kill, so moving members within that range changes which sprites
	/// it shows.
	/// </summary>
	public enum EM_Sprite{
		title,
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
		nouse1,
		nouse2,
		nouse3,
		upgrade,
		star,
		roleHelp,
		stageStarBase01,
		stageStarBase02,
		stageStarBase03,
		stageStar01,
		stageStar02,
		stageStar03,
		nopoint,
		max
	}
	
	/// <summary>
	/// Each value is an index into ManagerText's text objects. CheckIn binds slots 0 to max-1 to
	/// dd_role, and CheckOut disables the same range.
	/// </summary>
	public enum EM_TEXT{
		kill,
		gold,
		name,
		type,
		price,
		caption,
		point,
		FantasyCoin,
		max
	}
	
	/// <summary>
	/// Index for dd_role.Get_OtherPos; caption_wh gives the width and height that SelectRole uses
	/// to wrap the caption.
	/// </summary>
	public enum EM_OTHERPOS{
		caption_wh,
		max
	}
	
	/// <summary>
	/// Starts as an empty GUIMgrInfo and is replaced with the real sprite list on the first
	/// CheckIn.
	/// </summary>
	private GUIMgrInfo mgrinfo_ui = new GUIMgrInfo();
	
	
	private List<GM2GUITouchAI> list_sprite_ui;
	
	
	/// <summary>
	/// First sprite of the first icon sheet, drawn at 1.2 scale. It is hidden while the carousel is
	/// dragged and shown again by onIconMoveEnd.
	/// </summary>
	private GM2GUITouchAI sprite_select;
	/// <summary>
	/// Points at the nopoint sprite, which stands in for the offerwall button in CheckButton.
	/// </summary>
	private GM2GUITouchAI spriteOfferWall;

	
	/// <summary>
	/// Two sprite lists, one per icon sheet; each role's mat value picks which list its icon comes
	/// from.
	/// </summary>
	private GUIMgrInfo[] mgrinfo_role;
	
	/// <summary>
	/// One icon per entry of PLAYERROLEINFO.list, in the same order, so a carousel index is also
	/// the index passed to PLAYERROLEINFO.GetData_index.
	/// </summary>
	private List<GM2GUITouchAI> list_sprite_role= new List<GM2GUITouchAI>();
	
	
	private int select_index;
	
	
	
	/// <summary>
	/// Role currently shown. SelectRole sets it, and UnLock, UnLockSuccess and the billing
	/// callbacks read it.
	/// </summary>
	private PLAYERROLEINFO select_info;

	
	
	
	
	
	
	
	/// <summary>
	/// Carousel of role icons; now_idx is the index it has settled on.
	/// </summary>
	private GUIGroupMove groupmove = new GUIGroupMove();

	
	private DDLobbyRole dd_role = new DDLobbyRole();

	
	/// <summary>
	/// Splits the caption into pages; only page 0 is shown.
	/// </summary>
	private WrapFeedText text_wrap;
	
	
	
	
	
	/// <summary>
	/// Reset to -1 by SelectRole and MMBillingHero and passed to UnLockRole in UnLockSuccess.
	/// </summary>
	int realUnLockCount = -1;
	
	
	
	
	
	/// <summary>
	/// Role id picked at random in OnBuyHero2 and unlocked in OnCMBillingHero.
	/// </summary>
	int idForPurchaseHero;
	
	
	
	
	
	
	/// <summary>
	/// Filled in PurchaseHero3 from GetRemainHero(2). OnBuyHero2 indexes it, so the billing call is
	/// only made when the list has at least one entry.
	/// </summary>
	List<int> heroList;
	

	
	/// <summary>
	/// Set in Init to the instance that last ran Init.
	/// </summary>
	[System.NonSerialized]
	static public LobbyRole self;

	public float clicktime=0;

	
	
	
	
	
	
	
	/// <summary>
	/// Rebuilds list_info_tex and list_info_plist as three fresh arrays, so the arrays passed in
	/// are not used. Slot 0 describes the UI sheet and slots 1 and 2 the two icon sheets; the
	/// materials created here get textures only in CheckIn.
	/// </summary>
	public override void Init (MyTouchRect[] touchRect, UnityScript.Lang.Array[] list_info_tex, UnityScript.Lang.Array[] list_info_plist){

		self = this;
		
		
		// Registers EM_UITouch.max touch areas under the "role" key.
		Set_Touch((int)LobbyRole.EM_UITouch.max, "role");
		
		this.list_info_tex = new UnityScript.Lang.Array[3];
		this.list_info_plist = new UnityScript.Lang.Array[3];
		
		// The same three slots are used for mat and for the sheets behind mgrinfo_ui and
		// mgrinfo_role.
		for(int i=0;i<3;i++){
			this.list_info_tex[i] = new UnityScript.Lang.Array();
			this.list_info_plist[i] = new UnityScript.Lang.Array();
		}
		
		ImageLoad.self.Read_tex("role", this.list_info_tex[0]);
		ImageLoad.self.Read_tex("iconrole00", this.list_info_tex[1]);
		ImageLoad.self.Read_tex("iconrole01", this.list_info_tex[2]);
		
		
		
		ImageLoad.self.Read_plist("role00", this.list_info_plist[0]);
		ImageLoad.self.Read_plist("iconrole00", this.list_info_plist[1]);
		ImageLoad.self.Read_plist("iconrole01", this.list_info_plist[2]);
		
		// keyState is the state CheckButton returns when no button changes it.
		keyState = (int)EM_LobbyState.role;
		
		
		mat = new Material[3];
		mat[0] = ImageLoad.self.Create_Material();
		mat[1] = ImageLoad.self.Create_Material();
		mat[2] = ImageLoad.self.Create_Material();
		
		
		// Both slots stay null until the first CheckIn fills them.
		mgrinfo_role = new GUIMgrInfo[2];
		
		dd_role.Init();
		
		// SelectRole calls SetWrap on this component, so it is added to the caption text object if
		// none is attached.
		GUITextObj textObj = ManagerText.self.GetTextObj((int)EM_TEXT.caption);
		text_wrap = (WrapFeedText)textObj.gameObject.GetComponent(typeof(WrapFeedText));
		if(text_wrap == null){
			text_wrap = (WrapFeedText)textObj.gameObject.AddComponent(typeof(WrapFeedText));
		}
	}

	public virtual void SetFantasyCoins ()
	{
		GameObject.Find("UI Root").GetComponent("UIManager").SendMessage("SetFantastCoins");
	}
	
	public override void CheckIn ()
	{
		base.CheckIn ();
		
		
		// Every text slot is bound to dd_role before any text is set below.
		for(int i=0;i< (int)EM_TEXT.max;i++){
			GUITextObj textObj = ManagerText.self.GetTextObj(i);
			dd_role.Set_TextInfo(i, textObj);
		}
		
		
		
		ManagerText.self.SetText((int)LobbyRole.EM_TEXT.kill, ""+SAVEDATA.getKill());
		ManagerText.self.SetText((int)LobbyRole.EM_TEXT.gold, ""+SAVEDATA.data.AllGold());
		SetFantasyCoins();
		
		// Textures are reassigned on every entry, not only the first.
		mat[0].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "role00");
		mat[1].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "iconrole00");
		mat[2].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "iconrole01");
		
		// Sprite lists are built once. Later entries only show the lists that CheckOut hid.
		if(!bFirst_CheckIn){
			
			bFirst_CheckIn = true;
			
			
			mgrinfo_ui = ImageLoad.self.Create_SpriteList("ui_role", list_info_tex[0], list_info_plist[0], GUIManager.Layers.touch_backghost, mat[0]);
			
			list_sprite_ui = mgrinfo_ui.list_sprite;
			
			// Item and weapon start at normal scale; a press enlarges them to 1.2.
			list_sprite_ui[(int)LobbyRole.EM_Sprite.item].SetSize(1f, 1f);
			
			list_sprite_ui[(int)LobbyRole.EM_Sprite.weapon].SetSize(1f, 1f);
			
			spriteOfferWall = list_sprite_ui[(int)LobbyRole.EM_Sprite.nopoint];

			mgrinfo_role[0] = ImageLoad.self.Create_SpriteList("icon_role00", list_info_tex[1], list_info_plist[1],GUIManager.Layers.touch,mat[1]);
			mgrinfo_role[1] = ImageLoad.self.Create_SpriteList("icon_role01", list_info_tex[2], list_info_plist[2],GUIManager.Layers.touch,mat[2]);
			
			
			
			
			
			
			
			sprite_select = mgrinfo_role[0].list_sprite[0];
			sprite_select.SetSize(1.2f,1.2f);
			
			
			// For each role, the sprite at data.pic in sheet data.mat becomes its carousel icon,
			// keeping the order of PLAYERROLEINFO.list.
			foreach(PLAYERROLEINFO data in PLAYERROLEINFO.list){
				list_sprite_role.Add(mgrinfo_role[data.mat].list_sprite[data.pic]);
			}
			
			// The carousel is anchored at the first icon's current position, so this runs before
			// any GoTo moves the icons.
			groupmove.Init(list_sprite_role, 5,GUIGroupMove.EM_FIRSTTYPE.mid, list_sprite_role[0].GetPos(), 210);
			
			// ShowUI and the iap scale animation are also set up only on this first entry.
			ShowUI();
			
			this.Set_IapSpriteScale();
		}else{
			mgrinfo_role[0].Show();
			mgrinfo_role[1].Show();
			mgrinfo_ui.Show();
		}
		
		// A negative index from GetIdx, such as -1 for a saved role not in the list, is clamped to
		// 0, so the carousel opens on the first role.
		int index = Mathf.Max(0, PLAYERROLEINFO.GetIdx(SAVEDATA.data.select_role));
		groupmove.GoTo(index);
		// Uses now_idx after GoTo, so the role shown matches the carousel position.
		SelectRole(groupmove.now_idx);
		// SelectRole has already set the unlock, roleHelp and stage buttons; these calls enable
		// the buttons that are always on.
		CheckIn_Button();
		CheckIn_Iap();
	}
	
	
	
	
	/// <summary>
	/// Hides all three sprite lists, turns off every touch area and every text slot, then hands off
	/// to the base class.
	/// </summary>
	public override void CheckOut ()
	{
		mgrinfo_role[0].Hide();
		mgrinfo_role[1].Hide();
		mgrinfo_ui.Hide();
		
		buttonTouch.SwitchAll(false);
		for(int i=0;i< (int)EM_TEXT.max;i++)
			ManagerText.self.SetEnable(i, false);
		
		base.CheckOut ();
	}
	
	

	/// <summary>
	/// Polled with buttonTouch's latest state. down enlarges the pressed sprite to 1.2 and plays a
	/// click; sameup, a release on the same button, restores scale 1 and acts; anotherup, a release
	/// elsewhere, only restores scale; move drags the carousel. Only sameup on item, weapon,
	/// upgrade, iap or stage changes the returned state; every other case returns keyState.
	/// </summary>
	public override int CheckButton ()
	{
		EM_LobbyState result = (EM_LobbyState)keyState;
		
        buttonTouch.Check();
		
        
        if(buttonTouch.touchState == TOUCHSTATE.down){
			int index = buttonTouch.touchIndex;
			if (index  == (int)LobbyRole.EM_UITouch.back){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.back].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
			}else if (index == (int)LobbyRole.EM_UITouch.item){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.item].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
        	}else if (index == (int)LobbyRole.EM_UITouch.weapon){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.weapon].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }else if (index == (int)LobbyRole.EM_UITouch.upgrade){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.upgrade].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	
			}else if (index == (int)LobbyRole.EM_UITouch.iap){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.iap].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }else if (index == (int)LobbyRole.EM_UITouch.unlock){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.unlock].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }else if (index == (int)LobbyRole.EM_UITouch.achievement){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.achievement].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }else if (index == (int)LobbyRole.EM_UITouch.leaderboard){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.gift].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }else if (index == (int)LobbyRole.EM_UITouch.facebook){
				if(Global.LocalPath=="zh_CN/")
					list_sprite_ui[(int)LobbyRole.EM_Sprite.weibo].SetSize(1.2f,1.2f);
				else
					list_sprite_ui[(int)LobbyRole.EM_Sprite.facebook].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }else if (index == (int)LobbyRole.EM_UITouch.twitter){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.twitter].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }else if (index == (int)LobbyRole.EM_UITouch.mail){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.mail].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }else if (index == (int)LobbyRole.EM_UITouch.select){
				// Pressing the carousel starts a drag and clears the move-end callback, so the
				// selection frame stays hidden. The lock, star and point text are also cleared
				// until release.
				groupmove.DragDown();
				list_sprite_role[0].Set_MoveEndCall(null);
				sprite_select.SetVisible(false);
				list_sprite_ui[(int)LobbyRole.EM_Sprite.@lock].SetVisible(false);
				list_sprite_ui[(int)LobbyRole.EM_Sprite.star].SetVisible(false);
				ManagerText.self.SetText((int)LobbyRole.EM_TEXT.point, string.Empty);
	        }else if (index == (int)LobbyRole.EM_UITouch.stage){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.stage].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }else if (index == (int)LobbyRole.EM_UITouch.story){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.story].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }else if (index == (int)LobbyRole.EM_UITouch.story2){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.story2].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }else if (index == (int)LobbyRole.EM_UITouch.offerwall){
				spriteOfferWall.SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }else if (index == (int)LobbyRole.EM_UITouch.roleHelp){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.roleHelp].SetSize(1.2f,1.2f);
				SoundPlay.Self.PlaySound("button");
	        }
		}else if(buttonTouch.touchState == TOUCHSTATE.sameup){
			// Any release on a touch area hides the awaken button; SelectRole can show it again.
			if(buttonTouch.touchIndex != -1)
				GameObject.Find("UI Root").GetComponent("UIManager").SendMessage("ShowAwakenButton", false);//awaken
			int index = buttonTouch.touchIndex;
			if (index == (int)LobbyRole.EM_UITouch.back){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.back].SetSize(1f,1f);
				// Back loads the main menu scene directly, while the returned state stays
				// keyState.
				Application.LoadLevel("Scene_MainMenu");
				
			}else if (index == (int)LobbyRole.EM_UITouch.item){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.item].SetSize(1f,1f);
				result = EM_LobbyState.item;
				
			}else if (index == (int)LobbyRole.EM_UITouch.weapon){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.weapon].SetSize(1f,1f);
				result = EM_LobbyState.weapon;
				
			} else if (index == (int)LobbyRole.EM_UITouch.upgrade) {
				list_sprite_ui[(int)LobbyRole.EM_Sprite.upgrade].SetSize(1f, 1f);
				result = EM_LobbyState.upgrade;
				
			}else if (index == (int)LobbyRole.EM_UITouch.iap){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.iap].SetSize(1f,1f);
				result = EM_LobbyState.iap;
				
			}else if (index == (int)LobbyRole.EM_UITouch.unlock){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.unlock].SetSize(1f,1f);
				// Lite builds show a popup handled by ManagerLobby.onLite instead of unlocking.
				// Otherwise UnLock(true) may spend currency.
				if(Global.bLite)
					MyPopPanel.CreatePanel("", MyTips.GetTip((int)TIPID.Tip_LITE), new string[]{MyTips.GetTip((int)TIPID.YES),MyTips.GetTip((int)TIPID.NO)},ManagerLobby.onLite);
				else{
					UnityEngine.Debug.Log("ZAKK");
					UnLock(true);
				}
				
				
			}else if (index == (int)LobbyRole.EM_UITouch.achievement){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.achievement].SetSize(1f,1f);
				
				
			}else if (index == (int)LobbyRole.EM_UITouch.leaderboard){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.gift].SetSize(1f,1f);
				// The answer index from the popup goes to onGift.
				MyPopPanel.CreatePanel("", MyTips.GetTip(37), new string[]{MyTips.GetTip(33),MyTips.GetTip(19)},this.onGift);
				
			}else if (index == (int)LobbyRole.EM_UITouch.facebook){
				string url = null;
				// The link depends on Global.LocalPath, and only the listed locale paths set one.
				if(Global.LocalPath=="zh_CN/"){
					list_sprite_ui[(int)LobbyRole.EM_Sprite.weibo].SetSize(1f,1f);
					url="http://e.weibo.com/examplestudio";
				}else{
					list_sprite_ui[(int)LobbyRole.EM_Sprite.facebook].SetSize(1f,1f);
					if(Global.LocalPath=="zh_TW/")
						url="https://www.facebook.com/examplestudiotc";
					else if(Global.LocalPath=="En/")
						url="https://www.facebook.com/examplestudioen";
					else if(Global.LocalPath=="Ja/")
						url="https://www.facebook.com/examplestudioen";
				}
				Application.OpenURL(url);
				
			}else if (index == (int)LobbyRole.EM_UITouch.twitter){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.twitter].SetSize(1f,1f);
				string url = null;
				if(Global.LocalPath=="Ja/")
					url="https://twitter.com/ExampleStudiojp";
				else
					url="https://twitter.com/ExampleStudio";
				Application.OpenURL(url);
				
			}else if (index == (int)LobbyRole.EM_UITouch.mail){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.mail].SetSize(1f,1f);
				string url="mailto:games@studio.example";
				Application.OpenURL(url);
				
			}else if (index == (int)LobbyRole.EM_UITouch.select){
				// The drag's horizontal move, converted to game coordinates, lets the carousel
				// settle on now_idx. SelectRole then refreshes, and the callback shows the
				// selection frame again when the icons stop.
				groupmove.DragUp(iPhoneConver.ScreenPosToGm2Pos(buttonTouch.GetMove()).x);
				
				
				SelectRole(groupmove.now_idx);
				list_sprite_role[0].Set_MoveEndCall(this.onIconMoveEnd);
				// No change of role means the release was a tap on the current role. UnLock(false)
				// then returns early for an affordable kill, gold or chip unlock. For example,
				// with too few kills on an unlock_term 0 role, it opens billing through
				// MMBillingHero.
				if(!groupmove.IsDifference()){
					
					if(	buttonTouch.GetSwitch((int)LobbyRole.EM_UITouch.unlock))
						UnLock(false);
					else if(	buttonTouch.GetSwitch((int)LobbyRole.EM_UITouch.roleHelp))
						UnLock(false);
					
				}
				
			}else if (index == (int)LobbyRole.EM_UITouch.stage){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.stage].SetSize(1f,1f);
				result = EM_LobbyState.map;
				
			}else if (index == (int)LobbyRole.EM_UITouch.story){
				UnityEngine.Debug.Log(buttonTouch.touchIndex);
				// Both story buttons open the same localized page.
				GoStory();
				list_sprite_ui[(int)LobbyRole.EM_Sprite.story].SetSize(1f,1f);
				
			}else if (index == (int)LobbyRole.EM_UITouch.story2){
				UnityEngine.Debug.Log(buttonTouch.touchIndex+"ddd");
				GoStory();
				list_sprite_ui[(int)LobbyRole.EM_Sprite.story2].SetSize(1f,1f);
				
			}else if (index == (int)LobbyRole.EM_UITouch.offerwall){
				spriteOfferWall.SetSize(1f,1f);
				
			}else if (index == (int)LobbyRole.EM_UITouch.roleHelp){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.roleHelp].SetSize(1f,1f);
				
				// UnLock(false) does not spend; it only opens a purchase path when the role can't
				// be afforded.
				UnLock(false);
			}
		}else if(buttonTouch.touchState == TOUCHSTATE.anotherup){
			int index = buttonTouch.touchIndex;
			if(index == (int)LobbyRole.EM_UITouch.back)
				list_sprite_ui[(int)LobbyRole.EM_Sprite.back].SetSize(1f,1f);
			else if(index == (int)LobbyRole.EM_UITouch.iap){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.iap].SetSize(1f,1f);
			}else if(index == (int)LobbyRole.EM_UITouch.item)
				list_sprite_ui[(int)LobbyRole.EM_Sprite.item].SetSize(1f,1f);
			else if(index == (int)LobbyRole.EM_UITouch.weapon)
				list_sprite_ui[(int)LobbyRole.EM_Sprite.weapon].SetSize(1f,1f);
			else if(index == (int)LobbyRole.EM_UITouch.upgrade)
				list_sprite_ui[(int)LobbyRole.EM_Sprite.upgrade].SetSize(1f, 1f);
			else if(index == (int)LobbyRole.EM_UITouch.unlock){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.unlock].SetSize(1f,1f);
			}else if(index == (int)LobbyRole.EM_UITouch.achievement){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.achievement].SetSize(1f,1f);
			}else if(index == (int)LobbyRole.EM_UITouch.leaderboard){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.gift].SetSize(1f,1f);
			}else if(index == (int)LobbyRole.EM_UITouch.facebook){
				if(Global.LocalPath=="zh_CN/")
					list_sprite_ui[(int)LobbyRole.EM_Sprite.weibo].SetSize(1f,1f);
				else
					list_sprite_ui[(int)LobbyRole.EM_Sprite.facebook].SetSize(1f,1f);
			}else if(index == (int)LobbyRole.EM_UITouch.twitter){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.twitter].SetSize(1f,1f);
			}else if(index == (int)LobbyRole.EM_UITouch.mail){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.mail].SetSize(1f,1f);
			}else if(index == (int)LobbyRole.EM_UITouch.select){
				// Releasing a drag outside the carousel still settles it and refreshes the role,
				// but skips the tap-to-unlock check.
				groupmove.DragUp(iPhoneConver.ScreenPosToGm2Pos(buttonTouch.GetMove()).x);
				SelectRole(groupmove.now_idx);
				
				list_sprite_role[0].Set_MoveEndCall(this.onIconMoveEnd);
			}else if(index == (int)LobbyRole.EM_UITouch.stage)
				list_sprite_ui[(int)LobbyRole.EM_Sprite.stage].SetSize(1f,1f);
			else if(index == (int)LobbyRole.EM_UITouch.story){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.story].SetSize(1f,1f);
			}else if(index == (int)LobbyRole.EM_UITouch.story2){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.story2].SetSize(1f,1f);
			}else if(index == (int)LobbyRole.EM_UITouch.offerwall)
				spriteOfferWall.SetSize(1f,1f);
			else if(index == (int)LobbyRole.EM_UITouch.roleHelp){
				list_sprite_ui[(int)LobbyRole.EM_Sprite.roleHelp].SetSize(1f,1f);
			}
		}else if(buttonTouch.touchState == TOUCHSTATE.move){
			int index = buttonTouch.touchIndex;
			// Only the carousel reacts to movement; the icons follow the horizontal move while the
			// finger is down.
			if(index == (int)LobbyRole.EM_UITouch.select)
				groupmove.DragMove(iPhoneConver.ScreenPosToGm2Pos(buttonTouch.GetMove()).x);
		}
		
		// A back input overrides any state chosen above in the same call and loads the main menu.
		if(buttonTouch.Check_ButtonBack()){
			result = (EM_LobbyState)keyState;
			Application.LoadLevel("Scene_MainMenu");
		}
		
		return (int)result;
	}
	
	
	
	/// <summary>
	/// Registered on the first role icon after a drag ends, so the selection frame reappears only
	/// once movement stops.
	/// </summary>
	public virtual void onIconMoveEnd ()
	{
		sprite_select.SetVisible(true);
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// The iap button is shown and enabled on every entry.
	/// </summary>
	private void CheckIn_Iap(){
		list_sprite_ui[(int)LobbyRole.EM_Sprite.iap].SetVisible(true);
		buttonTouch.Switch((int)LobbyRole.EM_UITouch.iap, true);
		
	}

	
	/// <summary>
	/// Enabled on every entry; unlock, roleHelp and stage are switched per role by Check_UnLock.
	/// </summary>
	private void CheckIn_Button (){
		
		buttonTouch.Switch((int)LobbyRole.EM_UITouch.back, true);
		
		buttonTouch.Switch((int)LobbyRole.EM_UITouch.item, true);
		buttonTouch.Switch((int)LobbyRole.EM_UITouch.weapon, true);
		buttonTouch.Switch((int)LobbyRole.EM_UITouch.upgrade, true);
		buttonTouch.Switch((int)LobbyRole.EM_UITouch.select, true);
		
		
		
	}
	
	/// <summary>
	/// With the enum order, the loop shows title, back, item, weapon, stage, gold and kill,
	/// skipping offerwall, iap and unlock. iap is shown by CheckIn_Iap, and unlock by Check_UnLock.
	/// </summary>
	private void ShowUI(){
		
		for(int i=(int)LobbyRole.EM_Sprite.title;i<=(int)LobbyRole.EM_Sprite.kill;i++){
			if(i == (int)LobbyRole.EM_Sprite.unlock)
				continue;
			else if(i == (int)LobbyRole.EM_Sprite.offerwall)
				continue;
			else if(i == (int)LobbyRole.EM_Sprite.iap)
				continue;
			
			list_sprite_ui[i].SetVisible(true);
		}
		
		sprite_select.SetVisible(true);
		

		
		list_sprite_ui[(int)LobbyRole.EM_Sprite.upgrade].SetVisible(true);
	}
	
	
	/// <summary>
	/// An idx of -100 keeps the current select_info and only refreshes it; any other idx loads the
	/// role at that carousel index. The Check_UnLock result chooses between the owned layout and
	/// the requirement layout.
	/// </summary>
	public virtual void SelectRole (int idx){

		if (idx != -100)
			select_info = PLAYERROLEINFO.GetData_index(idx);
		realUnLockCount = -1;
		if (select_info != null){
			
			int result = Check_UnLock(select_info);
			
			CAPTIONDETAIL captionDetailInfo = CAPTIONDETAIL.GetData(select_info.id,ManagerLobby.list_rolecaption);
			ManagerText.self.SetText((int)LobbyRole.EM_TEXT.name,captionDetailInfo.name);
			Debug.Log("select idx : "+idx+", count : "+result);
			
			// A negative result gives the owned layout: the type text shows the loadout with the
			// HeroChip count, and the price text is turned off.
			if (result < 0){
				int count = PlayerPrefs.GetInt("HeroChip");
				ManagerText.self.SetText((int)LobbyRole.EM_TEXT.type,ColdText.Combine(captionDetailInfo.loadown, new[]{"英雄碎片拥有数:"+count}));
				ManagerText.self.SetEnable((int)LobbyRole.EM_TEXT.price, false);
			}else{
				int count = PlayerPrefs.GetInt("HeroChip");
				string typeText = string.Empty;
				string priceText = string.Empty;
			
				
				// Requirement text is keyed by carousel index, not role id, so reordering
				// PLAYERROLEINFO.list changes which text a role gets. Indexes 13 to 16 read the
				// SuperHeroChip count instead, and 15 and 16 also hide the unlock sprite.
				switch (idx){
					
					case 0:
						
				 		break;
					case 1:
						
				 		typeText += "[开启需要3000杀敌数]";
				 		break;
					case 2:
						
				 		typeText += "[开启需要15000杀敌数]";
				 		break;
					case 3:
						
				 		typeText += "[开启需要15000杀敌数]";
				 		break;
					case 4:
						
				 		typeText += "[开启需要15000杀敌数]";
				 		break;
					case 5:
						
				 		typeText += "[开启需要17000杀敌数]";
				 		break;
					case 6:
						
				 		typeText += "[开启需要25000杀敌数]";
				 		break;
					case 7:
						
				 		typeText += "[开启需要35000杀敌数]";
				 		break;
					case 8:
						
						typeText += "[开启需要50000杀敌数]";
						break;
					case 9:
						
						typeText += "[开启需要英雄碎片x25]";
						break;
					case 10:
						
						typeText += "[开启需要英雄碎片x30]";
						break;
					case 11:
						
						typeText += "[开启需要英雄碎片x40]";
						break;
					case 12:
						
						typeText += "[英雄碎片x50]";
						break;
					case 13:
						
						typeText += "[开启需要新★英雄碎片x50]";
						count = PlayerPrefs.GetInt("SuperHeroChip");
						break;
					
					case 14:

						typeText += "[开启需要新★英雄碎片x50]";
						count = PlayerPrefs.GetInt("SuperHeroChip");
						break;
					case 15:
						
						list_sprite_ui[(int)LobbyRole.EM_Sprite.unlock].SetVisible(false);
						typeText += "[敬请期待]";
						count = PlayerPrefs.GetInt("SuperHeroChip");
						break;
					case 16:
						
						list_sprite_ui[(int)LobbyRole.EM_Sprite.unlock].SetVisible(false);
						typeText += "[敬请期待]";
						count = PlayerPrefs.GetInt("SuperHeroChip");
						break;
					
						
					default:
						break;
				}
			
				// Indexes below 13 pair the loadout with the HeroChip label; 13 and up use the
				// SuperHeroChip label.
				if(idx<13)
					ManagerText.self.SetText((int)LobbyRole.EM_TEXT.type,ColdText.Combine( captionDetailInfo.loadown, new string[]{ "英雄碎片拥有数:"+count}));
				else
					ManagerText.self.SetText((int)LobbyRole.EM_TEXT.type,ColdText.Combine( captionDetailInfo.loadown, new string[]{ "新★英雄碎片拥有数:"+count}));
				
				ManagerText.self.SetText((int)LobbyRole.EM_TEXT.price, typeText);
			}
			
			// The caption is wrapped to the caption_wh box, and only its first page is shown.
			Vector2 pos = dd_role.Get_OtherPos((int)LobbyRole.EM_OTHERPOS.caption_wh);
			
			text_wrap.SetWrap(pos.x,pos.y,captionDetailInfo.caption);
			ManagerText.self.SetText((int)LobbyRole.EM_TEXT.caption,text_wrap.GetPageText(0));
			
			
			
			
			
			// Points come from PLAYERUP for this role id and default to 0 without a record. For
			// example, point 3, max_point 5 and awaken 1 display as "3 / 6".
			PLAYERUP data = PLAYERUP.GetData(select_info.id);
			int point = 0;
			if(data!=null){
				point = data.point;
			}
			list_sprite_ui[(int)LobbyRole.EM_Sprite.star].SetVisible(true);
			int awaken = PlayerPrefs.GetInt("awaken"+select_info.id);
			// The selected role id is written to PlayerPrefs on every selection.
			PlayerPrefs.SetInt("SelectHeroID",select_info.id);
			Debug.Log(select_info.id);
			ManagerText.self.SetText((int)LobbyRole.EM_TEXT.point,""+point+" / "+(select_info.max_point+awaken));
			// The awaken button is hidden first and shown only when points exactly reach max_point
			// plus awaken, and never for carousel indexes 0 and 1. For example, max_point 5,
			// awaken 1 and point 6 show it.
			GameObject.Find("UI Root").GetComponent("UIManager").SendMessage("ShowAwakenButton", false);//awaken
			if(data != null && select_info.max_point+awaken==data.point && idx != 0 && idx != 1){
				GameObject.Find("UI Root").GetComponent("UIManager").SendMessage("ShowAwakenButton", true);//awaken
			}
		}
	}

	
	/// <summary>
	/// Sets buttons from HasRole's result and returns it. A negative result saves the role as
	/// selected, enables stage and hides lock, unlock and roleHelp. For other results, unlock_term
	/// 3 shows roleHelp instead of unlock. Zero then disables and grays stage and shows the lock,
	/// while a positive result enables stage and saves the role as selected.
	/// </summary>
	public virtual int Check_UnLock (PLAYERROLEINFO check_info){
		
		int has = SAVEDATA.data.HasRole(check_info.id);

		if (has < 0){

			SAVEDATA.data.select_role = check_info.id;

			buttonTouch.Switch((int)LobbyRole.EM_UITouch.unlock, false);
			buttonTouch.Switch((int)LobbyRole.EM_UITouch.roleHelp, false);
			buttonTouch.Switch((int)LobbyRole.EM_UITouch.stage, true);
			list_sprite_ui[(int)LobbyRole.EM_Sprite.stage].SetColor(Color.white);
			
			list_sprite_ui[(int)LobbyRole.EM_Sprite.@lock].SetVisible(false);
			list_sprite_ui[(int)LobbyRole.EM_Sprite.unlock].SetVisible(false);
			list_sprite_ui[(int)LobbyRole.EM_Sprite.roleHelp].SetVisible(false);
		}else{
			
			if(check_info.unlock_term == 3){
				buttonTouch.Switch((int)LobbyRole.EM_UITouch.unlock, false);
				buttonTouch.Switch((int)LobbyRole.EM_UITouch.roleHelp, true);
				list_sprite_ui[(int)LobbyRole.EM_Sprite.unlock].SetVisible(false);
				list_sprite_ui[(int)LobbyRole.EM_Sprite.roleHelp].SetVisible(true);
				
			}else{
				buttonTouch.Switch((int)LobbyRole.EM_UITouch.roleHelp, false);
				list_sprite_ui[(int)LobbyRole.EM_Sprite.roleHelp].SetVisible(false);
				list_sprite_ui[(int)LobbyRole.EM_Sprite.unlock].SetVisible(true);
				
				 buttonTouch.Switch((int)LobbyRole.EM_UITouch.unlock, true);
				list_sprite_ui[(int)LobbyRole.EM_Sprite.unlock].SetColor(Color.white);
			}
			
			if (has == 0){
				
				buttonTouch.Switch((int)LobbyRole.EM_UITouch.stage, false);
				list_sprite_ui[(int)LobbyRole.EM_Sprite.stage].SetColor(Color.gray);
				list_sprite_ui[(int)LobbyRole.EM_Sprite.@lock].SetVisible(true);
			}else{
				
				buttonTouch.Switch((int)LobbyRole.EM_UITouch.stage, true);
				list_sprite_ui[(int)LobbyRole.EM_Sprite.stage].SetColor(Color.white);
				
				list_sprite_ui[(int)LobbyRole.EM_Sprite.@lock].SetVisible(false);
				
				
				SAVEDATA.data.select_role = check_info.id;
			}
		}
		return has;
	}

	
	
	/// <summary>
	/// Term 0 compares kills, term 1 compares gold and term 2 always passes; any other term returns
	/// false.
	/// </summary>
	public virtual bool Check_UnLockButton (PLAYERROLEINFO check_info){
		bool result = false;
		
		switch (check_info.unlock_term){ 
	
			case 0:
				
				if (SAVEDATA.getKill() >= check_info.unlock_value)
					result = true;
				break;
			case 1:
				
				if (SAVEDATA.data.AllGold() >= check_info.unlock_value)
					result = true;
				break;
			case 2:
				
				result = true;
				break;
		}
		return result;
	}

	
	/// <summary>
	/// The two listed ids skip the whole method. With canUseVM false, an affordable unlock returns
	/// before spending, so only UnLock(true) spends. If result stays false, because kills or gold
	/// fall short or the term is not handled, MMBillingHero opens billing. Too few chips open a
	/// purchase window instead and mark isLock so that UnLockSuccess is skipped.
	/// </summary>
	public virtual void UnLock (bool canUseVM){
		if(select_info.id != 6030008 && select_info.id != 6040009){
		bool result = false;
		bool isLock = false;
		
		UnityEngine.Debug.Log(select_info.unlock_term);
		switch (select_info.unlock_term){
			
			case 0:
				
				if (SAVEDATA.getKill() >= select_info.unlock_value){
					
					if(!canUseVM)
						return;
					
					// A negative amount lowers the kill total, which is saved and redisplayed at
					// once.
					SAVEDATA.showMeIapKill(-select_info.unlock_value);
					GameSaveLoad.SaveKill();
					ManagerText.self.SetText((int)LobbyRole.EM_TEXT.kill, ""+SAVEDATA.getKill());
					result = true;
					isLock = false;
				}
				break;
			case 1:
				
				if (SAVEDATA.data.AllGold() >= select_info.unlock_value){
					
					if(!canUseVM)
						return;
					
					SAVEDATA.data.Show_me_gold(-select_info.unlock_value);
					GameSaveLoad.SaveGold();
					ManagerText.self.SetText((int)LobbyRole.EM_TEXT.gold, ""+SAVEDATA.data.AllGold());
					result = true;
					isLock = false;
				}
				break;
			case 99:
				
				// For example, unlock_value 25 with 30 HeroChip leaves 5 saved and unlocks the
				// role.
				int HC = PlayerPrefs.GetInt("HeroChip");
				if(HC >= select_info.unlock_value){
					
					if(!canUseVM)
						return;
					
					HC -= select_info.unlock_value;
					PlayerPrefs.SetInt("HeroChip", HC);
					ManagerText.self.SetText((int)LobbyRole.EM_TEXT.gold, ""+SAVEDATA.data.AllGold());
					result = true;
					isLock = false;
				}else{
					// isCanDo is cleared before the UIManager opens the chip purchase window.
					ManagerLobby.self.isCanDo = false;
					GameObject.Find("UI Root").GetComponent("UIManager").SendMessage("OpenHeroChipPurchaseWindow");
					result = true;
					isLock = true;
				}
				break;
			case 100:
				
				int superHC = PlayerPrefs.GetInt("SuperHeroChip");
				if(superHC >= select_info.unlock_value){
					
					if(!canUseVM)
						return;
					
					superHC -= select_info.unlock_value;
					PlayerPrefs.SetInt("SuperHeroChip", superHC);
					ManagerText.self.SetText((int)LobbyRole.EM_TEXT.gold, ""+SAVEDATA.data.AllGold());
					isLock = false;
					result = true;
				}else{
					ManagerLobby.self.isCanDo = false;
					GameObject.Find("UI Root").GetComponent("UIManager").SendMessage("OpenSuperHeroChipPurchaseWindow");
					result = true;
					isLock = true;
				}
				break;
		}
		
		if(!result){
			MMBillingHero();

		}else if (!isLock){
			
			UnLockSuccess();
		}
		}
	}
	
	
	
	/// <summary>
	/// UnLockRole runs before SelectRole so that Check_UnLock already sees the role as owned and
	/// switches its buttons. Ownership and upgrades are then saved, the unlock is reported to
	/// analytics and a sound is played.
	/// </summary>
	public virtual void UnLockSuccess (){
		UnityEngine.Debug.Log("unlock Hero = "+select_info.id);
		ManagerText.self.SetEnable((int)LobbyRole.EM_TEXT.price, false);
		SAVEDATA.data.UnLockRole(select_info.id,realUnLockCount);
		
		SelectRole(groupmove.now_idx);
		GameSaveLoad.SaveOwnRole();
		GameSaveLoad.SaveUp();
		ManagerGoogleAnalytics.Send_Analytics_Unlock(EM_ANALYTICSACTION.character, select_info.id);
		SoundManager.CreateOnceAudio(SoundPlay.Self.Get_Sound("unlock"), SoundManager.vol_sound, "roleunlock#"+select_info.id);
	}

	/// <summary>
	/// Billing callback from MMBillingHero. The listed role ids each add a fixed amount to the
	/// SpentRMB count in PlayerPrefs, then every id unlocks through UnLockSuccess; flag is not
	/// read.
	/// </summary>
	public virtual void OnCMBillingCharacter (string flag)
	{
		int value = select_info.id;
		switch(value) {
		case 6030001:
			PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 12);
			break;
		case 6040002:
			PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 12);
			break;
		case 6030002:
			PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 12);
			break;
		case 6040003:
			PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 12);
			break;
		case 6040004:
			PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 20);
			break;
		case 6030003:
			PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 20);
			break;
		case 6040005:
			PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 20);
			break;
		case 6030004:
			PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 20);
			break;
		}
		UnLockSuccess();
	}
	
	/// <summary>
	/// Always goes to billing, whatever index the caller passes.
	/// </summary>
	public virtual void OnRoleHelpFinish (int index)
	{
		MMBillingHero();
	}
	
	/// <summary>
	/// The case labels fall through in groups: the first four ids map to "hero01", the next four to
	/// "hero02" and any other id to "hero03". The key is looked up in tableCommodity, and
	/// OnCMBillingCharacter handles the result.
	/// </summary>
	public virtual void MMBillingHero ()
	{
		string itemName = "hero01";
		switch (select_info.id){
			case 6030001:
				
			case 6040002:
				
			case 6030002:
				
			case 6040003:
				
				itemName = "hero01";
				break;
			case 6040004:
				
			case 6030003:
				
			case 6040005:
				
			case 6030004:
				
				itemName = "hero02";
				break;
			default:
				itemName = "hero03";
				break;
		}
		
		realUnLockCount = -1;
		ChinaMobileTool.self.Show((string)ChinaMobileTool.tableCommodity[itemName],""+select_info.id, this.OnCMBillingCharacter);
	}

	
	
	/// <summary>
	/// Opens a blog page chosen by Global.LocalPath.
	/// </summary>
	public virtual void GoStory (){
		
		string url = null;
		if(Global.LocalPath=="zh_TW/")
			url="http://tw.blog.example/";
		else if(Global.LocalPath=="En/")
			url="http://en.blog.example/";
		else if(Global.LocalPath=="zh_CN/")
			url="http://cn.blog.example/";
		else if(Global.LocalPath=="Ja/")
			url="http://en.blog.example/";
		Application.OpenURL(url);
	}
	
	
	
	/// <summary>
	/// Answer 0 opens a store gift page chosen by device type; answer 1 does nothing.
	/// </summary>
	public virtual void onGift (int index)
	{
		
		string url = null;
		switch (index){
			case 0:
				
				
				if(MyDevice.Type==DEVICETYPE.iPad)
					url="https://buy.itunes.apple.com/WebObjects/MZFinance.woa/wa/giftSongsWizard?gift=1&salableAdamId=YOUR_IPAD_APP_ID&productType=C&pricingParameter=STDQ";
				else
					url="https://buy.itunes.apple.com/WebObjects/MZFinance.woa/wa/giftSongsWizard?gift=1&salableAdamId=YOUR_IPHONE_APP_ID&productType=C&pricingParameter=STDQ";
				
				
				Application.OpenURL(url);
				break;
			case 1:
				break;
	
		}
	}
	
	/// <summary>
	/// Built once on the first CheckIn. The iap sprite gets a 2-second, enabled key-0 step at scale
	/// 1. Five pulse pairs follow, each growing from 1 to 1.2 in 0.1 seconds (key 0) and shrinking
	/// back in 0.2 seconds (key 1), all added disabled.
	/// </summary>
	private void Set_IapSpriteScale ()
	{
		GM2GUITouchAI sprite_main = list_sprite_ui[(int)LobbyRole.EM_Sprite.iap];
		sprite_main.Reset_ScaleAnimation(true);
		
		GUIScaleSimple scale = new GUIScaleSimple();
		scale.Init(2f, new Vector2(1f,1f), new Vector2(1f,1f));
		scale.Set_Key(0);
		scale.Set_Enabled(true);
		
		sprite_main.Add_ScaleAnimation(scale);
		
		
		for(int i=0;i<5;i++){
			scale = new GUIScaleSimple();
			scale.Init(0.1f, new Vector2(1f,1f), new Vector2(1.2f,1.2f));
			scale.Set_Key(0);
			scale.Set_Enabled(false);
			
			sprite_main.Add_ScaleAnimation(scale);
			
			scale = new GUIScaleSimple();
			scale.Init(0.2f, new Vector2(1.2f,1.2f), new Vector2(1f,1f));
			scale.Set_Key(1);
			scale.Set_Enabled(false);
			
			sprite_main.Add_ScaleAnimation(scale);
		}
	}
	
	/// <summary>
	/// At 10000 kills or more this goes straight to UnLock. Otherwise, if a pack can be bought and
	/// roles remain, it offers BuyHero2; if not, it offers the gold2000 pack.
	/// </summary>
	public virtual void PurchaseHero3 (bool canUseVM)
	{
		if (SAVEDATA.getKill() >= 10000) {
			UnLock(canUseVM);
		}
		else {
			if (Global.CanBuyPack()) {
				heroList = SAVEDATA.data.GetRemainHero(2);
				if (heroList.Count > 0) {
					ChinaMobileTool.self.Show("BuyHero2", null, "BuyHero2", this.OnBuyHero2,null);
				}
			}
			else {
				ChinaMobileTool.self.Show("BuyGold2000", (string)ChinaMobileTool.tableCommodity["gold2000"], "gold2000", this.OnCMBillingGold,null);
			}
		}
	}
	
	public virtual void OnBuyHero2 (string flag)
	{
		// Random.Range with int bounds excludes the upper bound, so for 3 remaining heroes the
		// index is 0, 1 or 2.
		idForPurchaseHero = heroList[UnityEngine.Random.Range(0, heroList.Count)];
		ChinaMobileTool.self.Show("hero"+idForPurchaseHero, (string)ChinaMobileTool.tableCommodity["hero02"], ""+idForPurchaseHero, this.OnCMBillingHero,null);
	}

	/// <summary>
	/// Adds 2000 gold, 40 FantasyCoins and 16 to SpentRMB, saves gold, then refreshes the coin and
	/// gold displays.
	/// </summary>
	public virtual void OnCMBillingGold (string flag)
	{
		SAVEDATA.data.Show_me_Iapgold(2000);
		PlayerPrefs.SetInt("FantasyCoins", PlayerPrefs.GetInt("FantasyCoins") + 40);
		PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 16);
		GameSaveLoad.SaveGold();
		GameObject.Find("UI Root").SendMessage("SetFantastCoins");
		ManagerText.self.SetText((int)LobbyRole.EM_TEXT.gold, ""+SAVEDATA.data.AllGold());
	}
	
	/// <summary>
	/// Unlocks the randomly picked role, saves it, then moves the carousel to that role and
	/// refreshes. GetIdx is clamped at 0, as in CheckIn.
	/// </summary>
	public virtual void OnCMBillingHero (string flag)
	{
		UnityEngine.Debug.Log("unlock Hero = "+flag);
		SAVEDATA.data.UnLockRole(idForPurchaseHero, -1);
		GameSaveLoad.SaveOwnRole();
		GameSaveLoad.SaveUp();
		int index = Mathf.Max(0, PLAYERROLEINFO.GetIdx(idForPurchaseHero));
		groupmove.GoTo(index);
		SelectRole(groupmove.now_idx);
		ManagerGoogleAnalytics.Send_Analytics_Unlock(EM_ANALYTICSACTION.character, idForPurchaseHero);
		SoundManager.CreateOnceAudio(SoundPlay.Self.Get_Sound("unlock"), SoundManager.vol_sound, "roleunlock#"+select_info.id);
	}
}
