/*
 * Provides a pop-up panel for entering an activation code, created on demand as a single component
 * on its own GameObject. Initial loads the "gift00" image and two touch rects from the gift touch
 * file. Show sets the global touch lock so other button handlers pause, while this panel's own
 * ButtonTouch ignores the lock. Update handles the two buttons: button 0 closes the panel, and
 * button 1 closes it and opens a text-entry alert whose answer goes to MenuBegin.GetActiveReward.
 */
using UnityEngine;

[System.Serializable]
public class PanelActiveCode : MonoBehaviour
{
	public Material mat;
	
	public GM2GUITouchAI sprite;
	
	public ButtonTouch buttonTouch=new ButtonTouch();
	private Rect[] before_rect;
	/// <summary>
	/// Set on a press inside this panel, so a release counts only if the press happened while the
	/// panel was active.
	/// </summary>
	private bool isTouchDown;
	
	private bool initialComplete;	
	[System.NonSerialized]
	public static PanelActiveCode self;
	
	public virtual bool Initial ()
	{
		if (ImageLoad.self == null) return false;

		mat = ImageLoad.self.Create_Material();
		mat.mainTexture=ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/"+Global.LocalPath,"gift00");
		Rect rect = new Rect(Screen.width/2,Screen.height/2,mat.mainTexture.width,mat.mainTexture.height);
		
		GUIMgrInfo info=ImageLoad.self.Create_SpriteList("ActiveCode",GUIManager.Layers.panel,rect,true,mat);
		sprite=info.list_sprite[info.list_sprite.Count-1];
		
		before_rect=new Rect[2];
		// The rects are read in their original form and a copy is converted for touch use, which
		// keeps before_rect unchanged.
		ReadFile.ReadTouchInfoFile(MyDevice.DevicePath+"TexFile/gift",before_rect);
		Rect[] use_rect = (Rect[])before_rect.Clone();
		iPhoneConver.CGM2RectArray(use_rect);	
		buttonTouch.touchRect=MyTouchRect.ConverRect(use_rect);
		buttonTouch.ignoreLock = true;
		
		initialComplete=true;
		return true;
	}

	
	public virtual void Show(){
		
		// If Awake's setup failed because ImageLoad was not ready, setup is tried again here
		// before showing.
		if (!initialComplete) this.Initial();
		if (!initialComplete) 
		{
			Debug.Log ("* Can't show activecode panel, because initial fail");
			return ;
		}
		sprite.SetVisible(true);
		buttonTouch.SwitchAll(true);
		ButtonTouch.lockTouch=true;
		this.enabled = true;
	}
	
	public virtual void Close(){
		sprite.SetVisible(false);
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
			if (!isTouchDown) return;
			int button_id;
			button_id=buttonTouch.touchIndex;
			if (button_id == 0)
				Close();
			else if (button_id == 1)
			{
				Close();
				// The alert uses tip 40 as its message and tips 42 and 43 as its two buttons. The
				// entered text is passed to MenuBegin.GetActiveReward.
				AlertViewPlugin.showEditView(string.Empty, MyTips.GetTip(40), string.Empty
					, new string[]{MyTips.GetTip(42), MyTips.GetTip(43)}
					, new AlertViewPlugin.EventType_IntString(MenuBegin.GetActiveReward));
			}
				isTouchDown=false;
		}
		else if (buttonTouch.touchState==TOUCHSTATE.anotherup)
		{
			
		}
		
	}    
	
	public static void ShowPanel(){
		// Unity runs Awake during AddComponent, so Initial has already been tried by the time Show
		// is called.
		if (self==null){
			GameObject tempObj=new GameObject("PanelActiveCode");
			self=tempObj.AddComponent(typeof(PanelActiveCode)) as PanelActiveCode;
		}
		self.Show();
	}
}
