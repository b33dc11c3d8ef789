/*
 * Drives the lobby screen for buying gold and coins, built on BaseUIClass, with its state number
 * kept in keyState. Init loads two texture/plist sets and two materials and binds a wrapping
 * component to the caption text. CheckIn builds or reshows the sprite lists and icon grid and
 * fills the kill and gold texts, and CheckOut hides them again. CheckButton reads touches and
 * returns the next lobby state. Purchases go out through Buy, and results come back through
 * OnCMBillingGold or Buy_Success, Buy_Cancel and Buy_Fail, which update saved currency, the gold
 * text and input.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class LobbyIap : BaseUIClass
{
	// 來標記所有使用到產生的sprite的index的代號.
	[System.Serializable]
	public enum EM_Sprite
	{
		/// <summary>
		/// These values index list_sprite_ui directly, so their order has to line up with the
		/// sprite list built from the item sheet in CheckIn.
		/// </summary>
		title					= 0,
		back ,
		seed ,
		item ,
		summon ,
		iap ,
		buy ,
		equip ,
		unload ,
		gold ,
		kill ,
		mark_equip ,
		select ,
		next ,
		previous,
		title_iap,
		select_smn,
		nouse,
		waitBase,
		wait,
		max
	}
	
	[System.Serializable]
	public enum EM_TEXT
	{
		/// <summary>
		/// These values index both the ManagerText text objects and dd_iap's text slots. CheckIn
		/// and CheckOut loop from kill to own, so the max slot is left alone by them.
		/// </summary>
		kill					= 0,
		gold ,
		name ,
		price ,
		caption ,
		own ,
		max
	}
	
	[System.Serializable]
	public enum EM_OTHERPOS
	{
		/// <summary>
		/// Starts at 2, so caption_wh reads slot 2 of dd_iap's other positions.
		/// </summary>
		caption_wh				= 2 ,
		max
	}
	
	[System.Serializable]
	public enum EM_UITouch
	{
		/// <summary>
		/// Passed to Set_Touch as a count through max and compared with buttonTouch.touchIndex.
		/// first_item also indexes before_rect to place the grid.
		/// </summary>
		back					= 0 ,
		seed ,
		item ,
		summon ,
		iap ,
		buy ,
		equip ,
		unload ,
		next ,
		previous ,
		first_item ,
		first_summon ,
		max 
	}
	
	/// <summary>
	/// Taken from mgrinfo_ui on the first CheckIn and null before that, so CheckButton, Show_UI and
	/// the wait helpers need CheckIn to have run.
	/// </summary>
	private List<GM2GUITouchAI> list_sprite_ui;
	/// <summary>
	/// Handed to guiGrid as its item list; OpenPageButton compares page capacity against its Count.
	/// </summary>
	private List<GM2GUITouchAI> list_sprite_icon = new List<GM2GUITouchAI>();
	private GUIMgrInfo mgrinfo_ui , mgrinfo_icon;
	private GM2GUIGridAI guiGrid;
	
	/// <summary>
	/// -1 means nothing is selected yet. Select_Item compares this value with the tapped index to
	/// detect a second tap.
	/// </summary>
	private int select_index = -1;
	
	private int now_page ;
	private SHOPITEMINFO select_info;
	private CAPTIONDETAIL select_detail;
	/// <summary>
	/// Layout table for this screen. Init calls its Init, CheckIn binds its text slots, and
	/// Select_Item reads its other positions.
	/// </summary>
	private DDLobbyItem dd_iap = new DDLobbyItem();
	private WrapFeedText text_wrap;
	
	/// <summary>
	/// Set to the newest instance each time Init runs.
	/// </summary>
	[System.NonSerialized]
	public static LobbyIap self;
	
	/// <summary>
	/// Buy looks these values up by index, so valid indices are 0 to 4. Buy(int) passes the number
	/// and Buy(string) passes its text form to ChinaMobileTool.BuyGold.
	/// </summary>
	private int[] mmIaps = new int[]{ 1000 , 2000 , 5000 , 60 , 120 } ;
	
	// 物件
	private GameObject UIRoot;
	private GameObject SelectedItem;
	
	// 初始化
	public override void Init( MyTouchRect[] touchRect , Array[] list_info_tex , Array[] list_info_plist )
	{
		self = this;
		
		// 初始化 TouchRect
		this.Set_Touch( (int)LobbyIap.EM_UITouch.max , "item" );
		
		// 創造資料用
		this.list_info_tex = new Array[ 2 ];
		this.list_info_plist = new Array[ 2 ];
		
		this.list_info_tex[ 0 ] = new Array();
		this.list_info_plist[ 0 ] = new Array();
		
		this.list_info_tex[ 1 ] = new Array();
		this.list_info_plist[ 1 ] = new Array();
		
		// 讀取UI資訊
		ImageLoad.self.Read_tex( "item" , this.list_info_tex[ 0 ] );
		ImageLoad.self.Read_plist( "item" , this.list_info_plist[ 0 ] );
		
		ImageLoad.self.Read_tex( "iconiap00" , this.list_info_tex[ 1 ] );
		ImageLoad.self.Read_plist( "iconiap00" , this.list_info_plist[ 1 ] );
		
		
		// 狀態
		keyState = (int)EM_LobbyState.iap;
		
		// 材質
		mat = new Material[ 2 ];
		
		// The materials are only created here; CheckIn assigns their textures on every entry.
		mat[ 0 ] = ImageLoad.self.Create_Material();
		mat[ 1 ] = ImageLoad.self.Create_Material();
		
		// 說明初始化
		dd_iap.Init();
		
		GUITextObj obj = ManagerText.self.GetTextObj( (int)LobbyIap.EM_TEXT.caption );
		// Reuses a WrapFeedText already on the caption object or adds one, so repeated Init calls
		// do not stack components.
		text_wrap = (WrapFeedText)obj.gameObject.GetComponent( typeof( WrapFeedText ) );
		if( text_wrap == null )
			text_wrap = (WrapFeedText)obj.gameObject.AddComponent( typeof( WrapFeedText ) );
		
	}
	
	// 加入
	public override void CheckIn()
	{
		base.CheckIn();
		
		// 物件UIRoot
		UIRoot = GameObject.Find("UI Root");
		// UI Root is looked up on every CheckIn and kept in a field, because CheckOut sends
		// WindowCtr to the same object.
		UIRoot.SendMessage("WindowCtr");
		UIRoot.SendMessage ("Init");

		// 文字
		for( int i = (int)LobbyIap.EM_TEXT.kill ; i < (int)LobbyIap.EM_TEXT.max ; ++i )
		{
			GUITextObj t_obj = ManagerText.self.GetTextObj( i );
			dd_iap.Set_TextInfo( i , t_obj );
		}
		
		ManagerText.self.SetText( (int)LobbyIap.EM_TEXT.kill , string.Empty + SAVEDATA.getKill() );
		ManagerText.self.SetText( (int)LobbyIap.EM_TEXT.gold , string.Empty + SAVEDATA.data.AllGold() );
		
		// 材質
		mat[ 0 ].mainTexture = ImageLoad.self.Get_Texture( MyDevice.DevicePath + "UITexture/common/" , "item" );
		mat[ 1 ].mainTexture = ImageLoad.self.Get_Texture( MyDevice.DevicePath + "UITexture/common/" , "iconiap00" );
		
		// 畫面精靈
		if( mgrinfo_ui == null )
		{
			//------裝備選項
			mgrinfo_ui = ImageLoad.self.Create_SpriteList( "ui_iap" , list_info_tex[ 0 ] , list_info_plist[ 0 ] , GUIManager.Layers.LAYER10 , mat[ 0 ] );
			list_sprite_ui = mgrinfo_ui.list_sprite;
			
			//------paging
			mgrinfo_icon = ImageLoad.self.Create_SpriteList( "icon_iap" , list_info_tex[ 1 ] , list_info_plist[ 1 ] , GUIManager.Layers.LAYER11 , mat[ 1 ] );
			
			// The grid is created only on the first pass and placed from before_rect[first_item].
			guiGrid = new GM2GUIGridAI();
			guiGrid.Init( list_sprite_icon , before_rect[ (int)LobbyIap.EM_UITouch.first_item ] , 2 , 5 );
			guiGrid.Show();
		}
		else
		{
			// Later entries reuse the existing sprite lists and grid and only show them again.
			mgrinfo_ui.Show();
			mgrinfo_icon.Show();
			
			guiGrid.Show();
		}
		
		// 按鈕資訊
		this.Show_UI();
		
		// 開啟 page button
		this.OpenPageButton( now_page );
		
		// Only back is switched on here; next and previous are handled by OpenPageButton.
		buttonTouch.Switch( (int)LobbyIap.EM_UITouch.back , true );

	}
	
	// 退出
	public override void CheckOut()
	{
		// 物件UIRoot;
		UIRoot.SendMessage("WindowCtr");

		// 精靈退出
		mgrinfo_ui.Hide();
		mgrinfo_icon.Hide();
		
		guiGrid.Hide();
		
		// 關閉
		buttonTouch.SwitchAll( false );
		
		// ui 本文
		for( int i = (int)LobbyIap.EM_TEXT.kill ; i < (int)LobbyIap.EM_TEXT.max ; ++i )
			ManagerText.self.SetEnable( i , false );
		
		// The base CheckOut runs last, after this screen's sprites, buttons and texts are turned
		// off.
		base.CheckOut();
		
	}
	
	// 按下按鈕確認
	public override int CheckButton()
	{
		// Starts as the current state, so any path that does not change it keeps this screen
		// active.
		EM_LobbyState state = (EM_LobbyState)keyState;
		
		// When enabled is false, touches are not read and the current state is returned.
		// Buy_Success, Buy_Cancel and Buy_Fail set enabled back to true.
		if( !enabled )
			return (int)state;
		
		buttonTouch.Check();
		
		// 開始觸控
		if( buttonTouch.touchState == TOUCHSTATE.down )
		{
			switch( buttonTouch.touchIndex )
			{
			case (int)LobbyIap.EM_UITouch.back :
				// A press scales the button to 1.2, and both release branches below reset it to 1.
				list_sprite_ui[ (int)LobbyIap.EM_Sprite.back ].SetSize( 1.2f , 1.2f );
				
                SoundPlay.Self.PlaySound("button");
				break;
				//-----------
			case (int)LobbyIap.EM_UITouch.buy :
				list_sprite_ui[ (int)LobbyIap.EM_Sprite.buy ].SetSize( 1.2f , 1.2f );
				
                SoundPlay.Self.PlaySound("button");
				break;
				//-----------
			default :
				// Other touches are converted to screen space and tested against the grid. A hit
				// on an item only plays the sound here.
				Vector2 touchPos = iPhoneConver.ConverScreenPos(  buttonTouch.touchPos );
				
				if( guiGrid.IsTouchInside( touchPos ) == true )
				{
					int idx = guiGrid.GetTouchedItemIndex( touchPos );
					
					if( idx >= 0 )
					{
						// 播放按鈕音效
                  		SoundPlay.Self.PlaySound("button");
					}
				}
				break;
			}
		}
		// 相同點放開
		else if( buttonTouch.touchState == TOUCHSTATE.sameup )
		{
			switch( buttonTouch.touchIndex )
			{
			case (int)LobbyIap.EM_UITouch.back :
				list_sprite_ui[ (int)LobbyIap.EM_Sprite.back ].SetSize( 1f , 1f );

				// Releasing on back returns role instead of iap, which moves the lobby away from
				// this screen.
				state = EM_LobbyState.role;
				break;
			case (int)LobbyIap.EM_UITouch.buy :
				list_sprite_ui[ (int)LobbyIap.EM_Sprite.buy ].SetSize( 1f , 1f );
				// Releasing on buy only restores its size.
				break;
			}
			//------------
		}
		// 相異點放開
		else if( buttonTouch.touchState == TOUCHSTATE.anotherup )
		{
			// A release away from the press point only restores sizes, so no action fires.
			switch( buttonTouch.touchIndex )
			{
			case (int)LobbyIap.EM_UITouch.back :
				list_sprite_ui[ (int)LobbyIap.EM_Sprite.back ].SetSize( 1f , 1f );
				break;
			case (int)LobbyIap.EM_UITouch.buy :
				list_sprite_ui[ (int)LobbyIap.EM_Sprite.buy ].SetSize( 1f , 1f );
				break;
			}
			//------------
		}
		
		return (int)state;
	}
	
	
	//------購買商城
	
	// Buy with 商店ID
	public virtual void Buy( int index )
	{
		Debug.Log( "In Buy gold Java" );
		// An index outside 0 to 4 throws from the array lookup.
		ChinaMobileTool.BuyGold( mmIaps[index] , OnCMBillingGold );
	}
	
	// Buy with 付費點
	public virtual void Buy( string index )
	{
		Debug.Log( "In Buy gold Java" );
		// int.Parse throws on text that is not a number. A parsed 1 picks the 2000 entry and sends
		// "2000".
		int idx = int.Parse( index );
		ChinaMobileTool.BuyGold( mmIaps[idx].ToString() , OnCMBillingGold );
	}

	// 紀錄選中的物件跟購買點
	public virtual void nowSelectItem(GameObject Item)
	{
		Debug.Log (Item);
		SelectedItem = Item;
	}

	// 購買成功callback
	public virtual void OnCMBillingGold( string flag )
	{
		Debug.Log( "*LobbyIap OnCMBillingGold Success : " + flag );
		// Starts at 0, so the coin-only flags and any unrecognized flag still pass 0 to
		// Show_me_Iapgold below.
		int chargeFC = 0;
		switch(flag)
		{
		case "gold1000" :
			// Each gold flag adds a fixed amount to both SpentRMB and FantasyCoins in PlayerPrefs
			// and also sets the gold grant.
			PlayerPrefs.SetInt( "SpentRMB" , PlayerPrefs.GetInt( "SpentRMB" ) + 8 );
			chargeFC = 1000;
			PlayerPrefs.SetInt( "FantasyCoins" , PlayerPrefs.GetInt( "FantasyCoins" ) + 20 );
			break;
		case "gold2000" :
			PlayerPrefs.SetInt( "SpentRMB" , PlayerPrefs.GetInt( "SpentRMB" ) + 16 );
			int simType = MMEgamePlugin.getSIMType();
			// The gold grant depends on getSIMType: 0 gives 2500, and every other value gives
			// 2000.
			if( simType == 0 )
				chargeFC = 2500;
			else if (simType == 1)
				chargeFC = 2000;
			else if (simType == 2)
				chargeFC = 2000;
			else
				chargeFC = 2000;
			
			
			PlayerPrefs.SetInt( "FantasyCoins" , PlayerPrefs.GetInt( "FantasyCoins" ) + 40 );
			break;
		case "gold5000" :
			PlayerPrefs.SetInt( "SpentRMB" , PlayerPrefs.GetInt( "SpentRMB" ) + 29 );
			chargeFC = 5000;
			PlayerPrefs.SetInt( "FantasyCoins" , PlayerPrefs.GetInt( "FantasyCoins" ) + 118 );
			GameObject.Find( "LuckySpin" ).SendMessage("OpFreeGoPopUp");
			break;
		case "FantasyCoins60" :
			// The chip bonus is granted once: the FirstFantasyCoins60 key is written alongside it,
			// so later purchases skip the bonus.
			if(!PlayerPrefs.HasKey("FirstFantasyCoins60"))
			{
				PlayerPrefs.SetInt("HeroChip", PlayerPrefs.GetInt("HeroChip") + 10);
				PlayerPrefs.SetInt("FirstFantasyCoins60", 1);
			}
			PlayerPrefs.SetInt( "SpentRMB" , PlayerPrefs.GetInt( "SpentRMB" ) + 15 );
			PlayerPrefs.SetInt( "FantasyCoins" , PlayerPrefs.GetInt( "FantasyCoins" ) + 60 );
			
			// Stage關閉提示買寶石視窗
			if( GameObject.Find("StagePanel") != null && GameObject.Find("StagePanel").activeInHierarchy )
				GameObject.Find( "StagePanel" ).SendMessage( "closeBuyFantastCoinWindow" );
			
			
			break;
		case "FantasyCoins120" :
			if(!PlayerPrefs.HasKey("FirstFantasyCoins120"))
			{
				PlayerPrefs.SetInt("SuperHeroChip", PlayerPrefs.GetInt("SuperHeroChip") + 10);
				PlayerPrefs.SetInt("FirstFantasyCoins120", 1);
			}
			PlayerPrefs.SetInt( "SpentRMB" , PlayerPrefs.GetInt( "SpentRMB" ) + 29 );
			PlayerPrefs.SetInt( "FantasyCoins" , PlayerPrefs.GetInt( "FantasyCoins" ) + 120 );
			GameObject.Find( "LuckySpin" ).SendMessage("OpFreeGoPopUp");
			break;
		}
		// Runs for every flag after the switch, then saves gold.
		SAVEDATA.data.Show_me_Iapgold( chargeFC );
		GameSaveLoad.SaveGold();
		
		GameObject Root = GameObject.Find("UI Root");

		// Outside Scene_Stage, UI Root refreshes its coin display and the gold text is updated. In
		// Scene_Stage, the UIManager component handles the refresh instead.
		if(Application.loadedLevelName != "Scene_Stage")
		{
			Root.SendMessage("SetFantastCoins");
			ManagerText.self.SetText( (int)LobbyIap.EM_TEXT.gold , string.Empty + SAVEDATA.data.AllGold() );
		}
		else 
			GameObject.Find("UI Root").GetComponent("UIManager").SendMessage("SetStageFantastCoins");
	}

	
	//------UI相關
	private void Select_Item( int idx )
	{
		// 第二次點
		if( idx != -1 && select_index == idx )
		{
			// A repeat tap on the selected index buys that item and returns without refreshing. An
			// idx of -1 instead falls back to select_index, or to 0 while that is still -1, since
			// Max(-1, 0) is 0.
			this.Buy( idx );
			return;
		}
		// 沒有啊
		if( idx == -1 )
			idx = Mathf.Max( select_index , 0 );
		
		// 找到資訊
		select_info = SHOPITEMINFO.GetIapData_index( idx );
		// 沒有資料-.-
		if( select_info == null )
			return;
		
		//-----有的話顯示資料
		select_detail = CAPTIONDETAIL.GetData( select_info.id , ManagerLobby.list_storecaption );
		// If no data exists for the index, the method has already returned and select_index is
		// unchanged. Otherwise name and caption come from the caption data keyed by the item's id,
		// combined with one_buy.
		ManagerText.self.SetText( (int)LobbyIap.EM_TEXT.name , ColdText.Combine( select_detail.name , select_info.one_buy ) );
		
		// 重要的事還是價錢.
		ManagerText.self.SetText( (int)LobbyIap.EM_TEXT.price , string.Empty );
		
		// 設定說明
		Vector2 other_pos = dd_iap.Get_OtherPos( (int)LobbyIap.EM_OTHERPOS.caption_wh );
		// The wrap box size comes from dd_iap's other slot 2, and only the first page of wrapped
		// text is shown.
		text_wrap.SetWrap( other_pos.x , other_pos.y , ColdText.Combine( select_detail.caption , select_info.one_buy ) );
		ManagerText.self.SetText( (int)LobbyIap.EM_TEXT.caption , text_wrap.GetPageText( 0 ) );
		
		// 改變選項跟畫面
		select_index = idx;
		// select_index is updated here, so the next tap on the same item triggers the purchase
		// branch above.
		guiGrid.FocusToItem( idx , list_sprite_ui[ (int)LobbyIap.EM_Sprite.select ] , 0.1f , false );
	}
	
	public virtual void OpenPageButton( int page )
	{
		// Next appears only when a later page has items. With 10 per page and 15 icons, page 0
		// passes (10 < 15) but page 1 fails (20 < 15). The method only switches buttons on and
		// never off.
		if( page < guiGrid.MaxPage() && ( page + 1 ) * guiGrid.GetItemCountsPerPage() < list_sprite_icon.Count )
		{
			list_sprite_ui[ (int)LobbyIap.EM_Sprite.next ].SetVisible( true );
			buttonTouch.Switch( (int)LobbyIap.EM_UITouch.next , true );
		}
		if( page > 0 )
		{
			list_sprite_ui[ (int)LobbyIap.EM_Sprite.previous ].SetVisible( true );
			buttonTouch.Switch( (int)LobbyIap.EM_UITouch.previous , true );
		}
	}
	
	private void Show_UI()
	{
		// Shows the four fixed sprites; buttons are switched on separately.
		list_sprite_ui[ (int)LobbyIap.EM_Sprite.title_iap ].SetVisible( true );
		list_sprite_ui[ (int)LobbyIap.EM_Sprite.back ].SetVisible( true );
		list_sprite_ui[ (int)LobbyIap.EM_Sprite.gold ].SetVisible( true );
		list_sprite_ui[ (int)LobbyIap.EM_Sprite.kill ].SetVisible( true );
	}

	//loading效果
	private void ShowWait()
	{
		// The wait icon spins at -5 while visible. HideWait undoes both calls and also hides the
		// base.
		list_sprite_ui[ (int)LobbyIap.EM_Sprite.wait ].RotationEnabled( true , -5 );
		list_sprite_ui[ (int)LobbyIap.EM_Sprite.wait ].SetVisible( true );
				
		list_sprite_ui[ (int)LobbyIap.EM_Sprite.waitBase ].SetVisible( true );
	}
	
	private void HideWait()
	{
		list_sprite_ui[ (int)LobbyIap.EM_Sprite.wait ].RotationEnabled( false );
		list_sprite_ui[ (int)LobbyIap.EM_Sprite.wait ].SetVisible( false );
				
		list_sprite_ui[ (int)LobbyIap.EM_Sprite.waitBase ].SetVisible( false );
	}
	
	
	//-------Ios
	// 購買成功
	public virtual void Buy_Success( string product )
	{
		Debug.Log( product );
		
		// 購買貨幣
		if( product.ToLower().Contains( "coin" ) )
		{
			// Coin products grant select_info.one_buy, so select_info must already be set by
			// Select_Item. The test is case-insensitive and checks coin before kill.
			SAVEDATA.data.Show_me_Iapgold( select_info.one_buy );
			GameSaveLoad.SaveGold();
			
			ManagerText.self.SetText( (int)LobbyIap.EM_TEXT.gold , string.Empty + SAVEDATA.data.AllGold() );
		}
		// 購買技能點數
		else if( product.ToLower().Contains( "kill" ) )
		{
			// Kill products grant the same one_buy amount as kill points and save them.
			SAVEDATA.showMeIapKill( select_info.one_buy );
			GameSaveLoad.SaveKill();
			
			ManagerText.self.SetText( (int)LobbyIap.EM_TEXT.kill , string.Empty + SAVEDATA.getKill() );
		}

		
		// Runs after any product, matched or not. The first time it flips firstbuy to 1, sends the
		// analytics event and saves, and later calls skip the block.
		if(SAVEDATA.data.firstbuy == 0)
		{
			//邏輯 有計算. 付費判斷
			SAVEDATA.data.firstbuy = 1;
			//googleAnatylitc
			ManagerGoogleAnalytics.Send_Analytics_FirstBuy();
			//SAVE
			GameSaveLoad.SaveFirstBuy();
			
		}
		
		
		// Re-enables CheckButton and removes the wait spinner; Buy_Cancel and Buy_Fail do only
		// this.
		enabled = true;
		this.HideWait();
	}
	
	// 購買取消
	public virtual void Buy_Cancel()
	{
		enabled = true;
		this.HideWait();
	}
	
	// 購買失敗
	public virtual void Buy_Fail()
	{
		enabled = true;
		this.HideWait();
	}
}
