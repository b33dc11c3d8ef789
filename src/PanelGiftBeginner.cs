/*
 * Provides the beginner gift pack panel, a lazily created single component sharing the gift touch
 * layout with the activation-code panel. Its two touch buttons close the panel or start a direct
 * payment for the "GiftBeginner" commodity. A successful payment grants gold and items, saves
 * them, marks the gift as taken both globally and in player prefs, and shows a pop-up whose button
 * loads the lobby scene. A failed payment tells the "UI Root" object to unlock lobby touch and
 * close its window.
 */
using UnityEngine;

[System.Serializable]
public class PanelGiftBeginner : MonoBehaviour
{
	public Material mat;
	
	public GM2GUITouchAI sprite;
	
	public ButtonTouch buttonTouch=new ButtonTouch();
	private Rect[] before_rect;
	private bool isTouchDown;
	
	private bool initialComplete;	
	[System.NonSerialized]
	public static PanelGiftBeginner self;
	
	public virtual bool Initial ()
	{
		if (ImageLoad.self == null) return false;
		
		mat = ImageLoad.self.Create_Material();
		Debug.Log("init the Beginner");
		
		before_rect=new Rect[2];
		ReadFile.ReadTouchInfoFile(MyDevice.DevicePath+"TexFile/gift",before_rect);
		Rect[] use_rect = (Rect[])before_rect.Clone();
		iPhoneConver.CGM2RectArray(use_rect);	
		buttonTouch.touchRect=MyTouchRect.ConverRect(use_rect);
		// This panel's buttons keep working while Show holds the global touch lock.
		buttonTouch.ignoreLock = true;
		
		initialComplete=true;
		return true;
	}
	
	
	public virtual void Show(){
		
		if (!initialComplete) this.Initial();
		if (!initialComplete) 
		{
			Debug.Log ("* Can't show gift beginner panel, because initial fail");
			return ;
		}
		
		buttonTouch.SwitchAll(true);
		ButtonTouch.lockTouch=true;
		this.enabled = true;
		Close();
	}
	
	public virtual void Close(){
		buttonTouch.SwitchAll(false);
		ButtonTouch.lockTouch=false;
		this.enabled = false;
	}
	
	
	public virtual void Awake ()
	{
		if (!Initial()) 
		{
			this.enabled = false;
			return;
		}
	}
	
	public virtual void Update ()
	{
		buttonTouch.Check();
		if(buttonTouch.touchState==TOUCHSTATE.down)
		{
			int button_id;
			button_id=buttonTouch.touchIndex;
			if (button_id == 0)
			{
				SoundPlay.Self.PlaySound("button");
			}
			else if (button_id == 1)
			{
				SoundPlay.Self.PlaySound("button");
			}
			isTouchDown=true;
		}
		else if (buttonTouch.touchState==TOUCHSTATE.sameup)
		{
			// Ignores a release unless the press began in this panel, then clears the flag
			// afterwards.
			if (!isTouchDown) return;
			int button_id;
			button_id=buttonTouch.touchIndex;
			if (button_id == 0)
			{
				Close();
			}
			else if (button_id == 1)
			{
				// Buttons are switched off before the payment call, so the panel takes no further
				// taps while the purchase is pending.
				buttonTouch.SwitchAll(false);
	
				ChinaMobileTool.self.DirectPay((string)ChinaMobileTool.tableCommodity["GiftBeginner"], "pack"
					, OnBillingSuccess, OnBillingFail);
			}
				isTouchDown=false;
		}
		else if (buttonTouch.touchState==TOUCHSTATE.anotherup)
		{
			
		}
		
	}  
	
	/// <summary>
	/// Starts the same purchase as button 1, but without switching the buttons off first.
	/// </summary>
	public virtual void OnBuyBeginnerToGo()
	{
		ChinaMobileTool.self.DirectPay((string)ChinaMobileTool.tableCommodity["GiftBeginner"], "pack"
			, OnBillingSuccess, OnBillingFail);
	}

	public virtual void OnBillingSuccess(string flag)
	{
		Debug.Log ("BBBBBBBBBBBBBBB");
		// The grant is Show_me_gold(500) plus three BuyItem calls on ids 1000, 1005 and 1001.
		// Items, gold and the gift flag are then each written through GameSaveLoad.
		SAVEDATA.data.Show_me_gold(500);
		
		SAVEDATA.data.BuyItem(1000,1,0);
		SAVEDATA.data.BuyItem(1005,2,0);
		SAVEDATA.data.BuyItem(1001,1,0);

		GameSaveLoad.SaveOwnItem();
		GameSaveLoad.SaveGold();
		GameSaveLoad.SaveGetBeginnerGift();
		
		
		Global.isGetBeginnerGift=true;
		
		// The player prefs key "isBuyBeginnerPack" is set to 1 alongside the global flag.
		PlayerPrefs.SetInt("isBuyBeginnerPack",1);
		MyPopPanel.CreatePanel("",MyTips.GetTip(44),new string[]{MyTips.GetTip(42)}
		,OnGoLobby);
		
		GameObject.Find ("UI Root").SendMessage("UnLockMainLobbyTouch");
	}
	public virtual void OnBillingFail()
	{
		GameObject tempObj = GameObject.Find("UI Root");
		tempObj.SendMessage("UnLockMainLobbyTouch");
		tempObj.SendMessage("closeBinngerWindow");
	}
	
	public virtual void OnGoLobby (int index)
	{
		// Close releases the global touch lock before the lobby scene loads.
		Close();
		Application.LoadLevel("Scene_Lobby");
	} 
	
	public static void ShowPanel(){
		if (self==null){
			GameObject tempObj=new GameObject("PanelGiftBeginner");
			self=tempObj.AddComponent(typeof(PanelGiftBeginner)) as PanelGiftBeginner;
		}
		self.Show();
	}
}
