/*
 * Sells in-game items through MMEgamePlugin payments, either behind a confirmation panel or
 * directly. Init creates one persistent component, fills tableCommodity with purchase keys mapped
 * to billing names, and starts the plugin. Show draws a panel sprite with two touch buttons and
 * enables Update: button 1 starts MMEgamePlugin.Pay and button 0 closes the panel. DirectPay calls
 * Pay at once with isDirect set. Both paths store payName, commodity and the callbacks in instance
 * fields, which OnPayFinish reads when the plugin reports back, so each new request overwrites the
 * one before it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ChinaMobileTool : MonoBehaviour
{

	public Material mat;
	/// <summary>
	/// Panel sprite built by the first Show that finds no "ChinaMobile" entry, and reused after
	/// that; Close expects it to be set.
	/// </summary>
	public GM2GUITouchAI sprite;
	/// <summary>
	/// Touch index 0 is the close button and index 1 is the pay button.
	/// </summary>
	public ButtonTouch buttonTouch = new ButtonTouch();

	/// <summary>
	/// Three touch areas read from the billing file in their raw coordinates; only a converted copy
	/// goes to buttonTouch.
	/// </summary>
	private Rect[] before_rect;

	/// <summary>
	/// Billing name given to MMEgamePlugin.Pay; commodity is the value later passed to
	/// successEvent.
	/// </summary>
	private string payName;
	private string commodity;
	private Action<string> successEvent;
	private Action failEvent;

	/// <summary>
	/// Set on a press, so a release only acts if a press was seen first.
	/// </summary>
	private bool isTouchDown = false;
	/// <summary>
	/// True while a DirectPay result is pending, which tells OnPayFinish there is no panel to
	/// close.
	/// </summary>
	private bool isDirect = false;

	[NonSerialized]
	public static ChinaMobileTool self;
	[NonSerialized]
	public static bool isGiftPack = false;
	[NonSerialized]
	public static Hashtable tableCommodity = new Hashtable();

	public static void Init()
	{
		// Without this guard a second Init would call Hashtable.Add on existing keys, which
		// throws, and would create a second object.
		if(self == null)
		{
			GameObject go = new GameObject("ChinaMobileTool");
			self = (ChinaMobileTool)go.AddComponent(typeof(ChinaMobileTool));

			//tableCommodity:計費點商品名稱 和 顯示在訂單上的商品名稱 的對應，確保最外層不管哪種計費驗證，還能正確傳送出商品名稱 to Analytics
			tableCommodity.Add("hp", "HeroFuHuo");			//Hero復活
			tableCommodity.Add("doubleGold", "CoinDouble");  //2倍獎勵
			tableCommodity.Add("skillUp", "Skill");  		 //技能升級
			tableCommodity.Add("gold1000", "1000Coin");      //1000金幣
			tableCommodity.Add("gold2000", "2000Coin");      //2000金幣
			tableCommodity.Add("gold5000", "5000Coin");      //5000金幣
			tableCommodity.Add("map", "MapOpen");            //新地圖
			tableCommodity.Add("hero01", "QiangliHero");     //Camilo
			tableCommodity.Add("hero02", "WudiHero");        //Alice
			tableCommodity.Add("hero03", "ZhongZhuangHero"); //Marko
			tableCommodity.Add("GiftBeginner", "NewUserPackage");
			tableCommodity.Add("FantasyCoin60", "FantasyCoin60");
			tableCommodity.Add("FantasyCoin120", "FantasyCoin120");
			tableCommodity.Add("RareBox", "RareBox");
			tableCommodity.Add("GoldenBox", "GoldenBox");
			tableCommodity.Add("HeroChip25", "HeroChip25");
			tableCommodity.Add("SuperHeroChip25", "SuperHeroChip25");

			MMEgamePlugin.init();
		}
	}

	/// <summary>
	/// Picks a gold pack from the shortfall and shows it on the panel: 1500 is over 1000 and gets
	/// gold2000, 2500 gets gold5000, and 1000 or less gets gold1000. Needs Init to have set self.
	/// </summary>
	public static void BuyGold(int goldShort, Action<string> successEvent)
	{
		Debug.Log("Gold short type is = " + goldShort.GetType() + ", value is = " + goldShort);
		if(goldShort > 2000)
		{
			//Use "gold5000"
			self.Show((string)tableCommodity["gold5000"], "gold5000", successEvent);
		}
		else if(goldShort > 1000)
		{
			//Use "gold2000"
			self.Show((string)tableCommodity["gold2000"], "gold2000", successEvent);
		}
		else
		{
			//Use "gold1000"
			self.Show((string)tableCommodity["gold1000"], "gold1000", successEvent);
		}
	}

	/// <summary>
	/// Takes exact amount strings and pays directly, with no fail callback. Any other string is
	/// only logged, and no callback runs.
	/// </summary>
	public static void BuyGold(string goldShort, Action<string> successEvent)
	{
		Debug.Log("Gold short type is = " + goldShort.GetType() + ", value is = " + goldShort);
		switch(goldShort)
		{
			case "5000":
				  //Use "gold5000"
				  self.DirectPay((string)tableCommodity["gold5000"], "gold5000", successEvent, null);
			  break;

			case "2000":
				  //Use "gold2000"
				  self.DirectPay((string)tableCommodity["gold2000"], "gold2000", successEvent, null);
			  break;

			case "1000":
				  //Use "gold1000"
				  self.DirectPay((string)tableCommodity["gold1000"], "gold1000", successEvent, null);
			  break;

			case "60":
				  self.DirectPay((string)tableCommodity["FantasyCoin60"], "FantasyCoins60", successEvent, null);
			  break;

			case "120":
				  self.DirectPay((string)tableCommodity["FantasyCoin120"], "FantasyCoins120", successEvent, null);
			  break;

			default:
				Debug.Log("error in BuyGold / forget to add new case?");
			  break;
		}
	}

	public virtual void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
		// Kept disabled so that Update only polls touches while the panel is shown.
		enabled = false;
	}

	public virtual void Update()
	{
		// Check refreshes touchState and touchIndex for this frame.
		buttonTouch.Check();
		if (buttonTouch.touchState == TOUCHSTATE.down)
		{
			switch(buttonTouch.touchIndex)
			{
				case 0:
					SoundPlay.Self.PlaySound("button");
					break;

				case 1:
					SoundPlay.Self.PlaySound("button");
					break;
			}
			isTouchDown = true;
		}
		else if(buttonTouch.touchState == TOUCHSTATE.sameup)
		{
			if(isTouchDown == false) return;
			switch(buttonTouch.touchIndex)
			{
				case 0:
					Debug.Log("Manual close pay");
					// A manual close counts as RESULT.NONE, so the panel closes and failEvent
					// runs.
					OnPayFinish((int)MMEgamePlugin.RESULT.NONE,"manual close");
					break;

				case 1:
				    // With no billing name the purchase is reported as a success without calling
				    // the plugin.
				    if(payName == null) OnPayFinish((int)MMEgamePlugin.RESULT.SUCCESS,"no payname");
				    else if(MMEgamePlugin.Pay(payName, true, true, OnPayFinish))
				    {
					// The pay button is switched off once Pay accepts, so further taps cannot
					// start a second payment. If Pay returns false, nothing changes.
					buttonTouch.Switch(1,false);

					GoogleAnalytics.TrackEvent("ChinaFantashooting", "purchase point", payName, 1);

					if(payName.Equals("CoinDouble"))
					    ManagerStage.self.OnCMBillingDoubleGoldFail();
				    }
					break;
			}
			isTouchDown = false;
		}
	}

	public virtual void doubleCoinOpenBug()
	{

	}

	/// <summary>
	/// Always true here. Subclasses can override it to block both Show and DirectPay.
	/// </summary>
	public virtual bool CanPurchase()
	{
		return true;
	}

	/// <summary>
	/// Returns false when CanPurchase refuses or ImageLoad.self is missing. The panel texture is
	/// reloaded on every call, but the sprite and touch areas are built only on the first call.
	/// </summary>
	public virtual bool Show(string spriteName, string payName, string commodity, Action<string> successEvent, Action failEvent)
	{
		if (!CanPurchase()) return false;
		if(mat == null)
		{
			if(ImageLoad.self == null)
			{
				return false;
			}
			mat = ImageLoad.self.Create_Material();
		}

		mat.mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, spriteName);
		GUIMgrInfo info_tex = ImageLoad.self.Get_Mgrinfo("ChinaMobile");

		if(info_tex == null)
		{
			// Places the sprite rectangle at the screen centre, sized to the loaded texture.
			Rect tex_rect = new Rect((Screen.width/2), (Screen.height/2), mat.mainTexture.width, mat.mainTexture.height);
			info_tex = ImageLoad.self.Create_SpriteList("ChinaMobile", GUIManager.Layers.BLACKEST, tex_rect, true, mat);
			sprite = info_tex.list_sprite[info_tex.list_sprite.Count - 1];
			before_rect = new Rect[3];
			//載入觸碰區
			ReadFile.ReadTouchInfoFile(MyDevice.DevicePath + "TexFile/billing", before_rect);
			// Converts a copy so that before_rect keeps the coordinates read from the file.
			Rect[] CGM2Rect = (Rect[])before_rect.Clone();
			iPhoneConver.CGM2RectArray(CGM2Rect);
			buttonTouch.touchRect = MyTouchRect.ConverRect(CGM2Rect);

			buttonTouch.ignoreLock = true;
		}
		sprite.SetVisible(true);
		buttonTouch.SwitchAll(true);
		// The global lock stays on until Close clears it.
		ButtonTouch.lockTouch = true;
		enabled = true;

		// These fields are set last. The pay button in Update and OnPayFinish both read them.
		this.payName = payName;
		this.commodity = commodity;
		this.successEvent = successEvent;
		this.failEvent = failEvent;
		return true;
	}

	public virtual bool Show(string payName, string commodity, Action<string> successEvent, Action failEvent)
	{
		// The sprite name comes from the billing name: "1000Coin" gives "panel1000Coin".
		return Show("panel" + payName ,payName, commodity, successEvent, failEvent);
	}

	public virtual bool Show(string payName, string commodity, Action<string> successEvent)
	{
		return Show(payName,commodity, successEvent,null);
	}

	public virtual bool DirectPay(string payName, string commodity, Action<string> successEvent, Action failEvent)
	{
		if (!CanPurchase()) return false;
		this.payName = payName;
		this.commodity = commodity;
		this.successEvent = successEvent;
		this.failEvent = failEvent;
		isDirect = true;

		GoogleAnalytics.TrackEvent("ChinaFantashooting", "purchase point", commodity, 1);

		if (MMEgamePlugin.Pay(payName, true, true, OnPayFinish)) return true;
		// A refused payment sends no callback, so isDirect is cleared here.
		isDirect = false;
		return false;
	}

	/// <summary>
	/// Closes the panel first, unless the payment was direct, so a callback can open a new one. A
	/// state other than NONE, FAIL or SUCCESS runs no callback. The payName parameter shadows the
	/// field, and successEvent gets the stored commodity.
	/// </summary>
	public virtual void OnPayFinish(int state, string payName)
	{
		Debug.Log("*ChinaMobile OnPayFinish - state : " + state + ", pay name : " + payName);
		if(isDirect == false) Close();
		else isDirect = false;

		switch(state)
		{
			case (int)MMEgamePlugin.RESULT.NONE:
				if(failEvent != null)
				{
					failEvent();
				}
				break;

			case (int)MMEgamePlugin.RESULT.FAIL:
				if(failEvent != null)
				{
					failEvent();
				}
				break;

			case (int)MMEgamePlugin.RESULT.SUCCESS:
				if(successEvent != null)
				{
					successEvent(commodity);
				}
				break;
		}
	}

	[Boo.Lang.DuckTyped]
	public virtual object reSendtableCommodity(string Name)
	{
		// The Hashtable indexer returns null for a key that is not in the table.
		return tableCommodity[Name];
	}

	/// <summary>
	/// Reverses what Show did: hides the sprite, disables the buttons, releases the global lock and
	/// stops Update.
	/// </summary>
	public virtual void Close()
	{
		sprite.SetVisible(false);

		buttonTouch.SwitchAll(false);
		ButtonTouch.lockTouch = false;
		enabled = false;
	}

	public virtual void Main()
	{
	}
}
