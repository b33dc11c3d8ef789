/*
 * Drives the menu's start screen. Init keeps the shared touch rects and atlas data and registers
 * the instance in static self. CheckIn reuses the bg and menu00 sprite lists if ImageLoad already
 * holds them, or creates them. CheckOut hides everything and releases the textures. CheckButton is
 * polled each frame: a press enlarges a button sprite to 1.2 and plays a click, a release on the
 * same button restores the size and may act, and a release elsewhere only restores the size. The
 * static GetActiveReward callback redeems activation codes through ConfigActiveCode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MenuBegin : BaseUIClass
{
    public List<GM2GUITouchAI> list_sprite;

    public GM2GUITouchAI bg_sprite;

    [NonSerialized]
    public static MenuBegin self;

    /// <summary>
    /// CheckButton resets this to keyState on each call, so only a handled button can change it for
    /// that frame.
    /// </summary>
    public EM_MenuState tmpState;

    /// <summary>
    /// keyState (begin) is the value CheckButton reports when nothing changes, keeping the menu on
    /// this screen.
    /// </summary>
    public override void Init(MyTouchRect[] touchRect, UnityScript.Lang.Array[] list_info_tex, UnityScript.Lang.Array[] list_info_plist)
    {
        this.buttonTouch.touchRect = touchRect;
        this.list_info_plist = list_info_plist;
        this.list_info_tex = list_info_tex;
        this.keyState = (int)EM_MenuState.begin;
        this.mat = new Material[2];
        MenuBegin.self = this;
    }

    public override void CheckIn()
    {
        // When bg already exists, the else branch reuses bg_sprite from an earlier CheckIn on this
        // instance, so it assumes that call created the sprite.
        GUIMgrInfo mgrinfo = ImageLoad.self.Get_Mgrinfo("bg");
        if (mgrinfo == null)
        {
            this.mat[0] = ImageLoad.self.Create_Material();
            this.mat[0].mainTexture = ImageLoad.self.Get_Texture(string.Concat(MyDevice.DevicePath, "UITexture/common/"), "bg00");
            // Uses the same centred full-texture rect as the lobby background.
            Rect rect = new Rect(this.mat[0].mainTexture.width / 2, this.mat[0].mainTexture.height / 2, this.mat[0].mainTexture.width, this.mat[0].mainTexture.height);
            mgrinfo = ImageLoad.self.Create_SpriteList("bg", GUIManager.Layers.UI_Center1, rect, false, this.mat[0]);
            this.bg_sprite = mgrinfo.list_sprite[mgrinfo.list_sprite.Count - 1];
        }
        else
        {
            this.mat[0] = mgrinfo.guimgr.material;
            this.mat[0].mainTexture = ImageLoad.self.Get_Texture(string.Concat(MyDevice.DevicePath, "UITexture/common/"), "bg00");
            this.bg_sprite.SetColor(Color.white);
        }
        mgrinfo = ImageLoad.self.Get_Mgrinfo("menu00");
        if (mgrinfo == null)
        {
            this.mat[1] = ImageLoad.self.Create_Material();
            this.mat[1].mainTexture = ImageLoad.self.Get_Texture(string.Concat(MyDevice.DevicePath, "UITexture/", Global.LocalPath), "menu00");
            // Sprites are cut from the first atlas entries, the only ones ManagerMenu loads.
            mgrinfo = ImageLoad.self.Create_SpriteList("menu00", this.list_info_tex[0], this.list_info_plist[0], GUIManager.Layers.UI_Down_Left, this.mat[1]);
            this.list_sprite = mgrinfo.list_sprite;
            // Sprites 0 and 35 get the pulse animation only when first created, so re-entering the
            // screen does not add it again.
            this.Set_SpriteScaleAnimation(this.list_sprite[0]);
            this.Set_SpriteScaleAnimation(this.list_sprite[35]);
        }
        else
        {
            this.list_sprite = mgrinfo.list_sprite;
            this.mat[1] = mgrinfo.guimgr.material;
            this.mat[1].mainTexture = ImageLoad.self.Get_Texture(string.Concat(MyDevice.DevicePath, "UITexture/", Global.LocalPath), "menu00");
        }
        // Show covers only sprites 1, 2 and 13 and the background; the other sprites keep their
        // own visibility.
        this.Show(true);
        PanelGiftPack.ShowPanel();
        PanelGiftBeginner.ShowPanel();

    }

    public override void CheckOut()
    {
        this.Show(false);
        this.bg_sprite.SetVisible(false);
        // Turns off touch buttons 0, 1, 2 and 7, and hides the sprites that Show does not cover.
        this.buttonTouch.Switch(0, false);
        this.buttonTouch.Switch(1, false);
        this.buttonTouch.Switch(2, false);
        this.buttonTouch.Switch(7, false);
        this.list_sprite[33].SetVisible(false);
        this.list_sprite[34].SetVisible(false);
        this.list_sprite[0].SetVisible(false);
        this.list_sprite[4].SetVisible(false);
		this.list_sprite[35].SetVisible(false);
        // Textures are detached from both materials before ImageLoad.UnLoadRes runs.
        this.mat[0].mainTexture = null;
        this.mat[1].mainTexture = null;
        ImageLoad.self.UnLoadRes();
    }

    /// <summary>
    /// Makes the lobby open on its store screen; the lobby resets firstState to role when it is
    /// destroyed.
    /// </summary>
    public virtual void IapToGO()
    {
        ManagerLobby.firstState = EM_LobbyState.iap;
        Application.LoadLevel("Scene_Lobby");
    }

    public virtual void StartToGo()
    {
        Application.LoadLevel("Scene_Lobby");
    }

    public virtual void giftPackToGO()
    {
        // Needs an active object named UI Root in the scene, because GameObject.Find returns null
        // otherwise.
        GameObject.Find("UI Root").SendMessage("OpenPackWindows");
        // Then shows the gift pack if it can be bought, or otherwise the beginner gift until it
        // has been taken.
        if (Global.CanBuyPack())
            PanelGiftPack.ShowPanel();
        else if(!Global.isGetBeginnerGift) PanelGiftBeginner.ShowPanel();
    }

    public virtual void ExitToGo()
    {
        Debug.Log("Exit Game");
        this.onQuitGame(0);
    }

    public override int CheckButton()
    {
        this.tmpState = (EM_MenuState)this.keyState;
        this.buttonTouch.Check();
        // On a press, button 0 maps to sprite 1, 1 to 2, 2 to 3, 7 to 12, 9 to 33, 10 to 34, 12 to
        // 4 and 13 to 35. Button 7 plays no click, and button 11 only plays one.
        if (this.buttonTouch.touchState == TOUCHSTATE.down)
        {
            int touchIndex = this.buttonTouch.touchIndex;
            if (touchIndex == 0)
            {
                this.list_sprite[1].SetSize(1.2f, 1.2f);
                SoundPlay.Self.PlaySound("button");
            }
            else if (touchIndex == 1)
            {
                this.list_sprite[2].SetSize(1.2f, 1.2f);
                SoundPlay.Self.PlaySound("button");
            }
            else if (touchIndex == 2)
            {
                this.list_sprite[3].SetSize(1.2f, 1.2f);
                SoundPlay.Self.PlaySound("button");
            }
            else if (touchIndex == 7)
            {
                this.list_sprite[12].SetSize(1.2f, 1.2f);
            }
            else if (touchIndex == 9)
            {
                this.list_sprite[33].SetSize(1.2f, 1.2f);
                SoundPlay.Self.PlaySound("button");
            }
            else if (touchIndex == 10)
            {
                this.list_sprite[34].SetSize(1.2f, 1.2f);
                SoundPlay.Self.PlaySound("button");
            }
            else if (touchIndex == 11)
            {
                SoundPlay.Self.PlaySound("button");
            }
            else if (touchIndex == 12)
            {
                this.list_sprite[4].SetSize(1.2f, 1.2f);
                SoundPlay.Self.PlaySound("button");
            }
			else if (touchIndex == 13)
			{
				this.list_sprite[35].SetSize(1.2f, 1.2f);
				// While button 13 is held its sprite is disabled, and a release elsewhere enables
				// it again.
				this.list_sprite[35].enabled = false;
                SoundPlay.Self.PlaySound("button");
            }
        }
        else if (this.buttonTouch.touchState == TOUCHSTATE.sameup)
        {
            // A release on the same button triggers its action: 9 quits, 10 moves to help and 12
            // opens the activation code panel. Buttons 0, 1, 2, 7 and 13 only shrink back here.
            int touchIndex = this.buttonTouch.touchIndex;
            if (touchIndex == 0)
            {
                this.list_sprite[1].SetSize(1f, 1f);
            }
            else if (touchIndex == 1)
            {
                this.list_sprite[2].SetSize(1f, 1f);
            }
            else if (touchIndex == 2)
            {
                this.list_sprite[3].SetSize(1f, 1f);
            }
            else if (touchIndex == 7)
            {
                this.list_sprite[12].SetSize(1f, 1f);
            }
            else if (touchIndex == 9)
            {
                this.list_sprite[33].SetSize(1f, 1f);
                this.onQuitGame(0);
            }
            else if (touchIndex == 10)
            {
                this.list_sprite[34].SetSize(1f, 1f);
                this.tmpState = EM_MenuState.help;
            }
			else if (touchIndex != 11)
			{
				if (touchIndex == 12)
				{
					PanelActiveCode.ShowPanel();
					this.list_sprite[4].SetSize(1f, 1f);
				}
				else if (touchIndex == 13)
				{
					this.list_sprite[35].SetSize(1f, 1f);
				}
			}
        }
        else if (this.buttonTouch.touchState == TOUCHSTATE.anotherup)
        {
            // A release elsewhere cancels the press, so sizes are restored without any action.
            int touchIndex = this.buttonTouch.touchIndex;
            if (touchIndex == 0)
            {
                this.list_sprite[1].SetSize(1f, 1f);
            }
            else if (touchIndex == 1)
            {
                this.list_sprite[2].SetSize(1f, 1f);
            }
            else if (touchIndex == 2)
            {
                this.list_sprite[3].SetSize(1f, 1f);
            }
            else if (touchIndex == 7)
            {
                this.list_sprite[12].SetSize(1f, 1f);
            }
            else if (touchIndex == 9)
            {
                this.list_sprite[33].SetSize(1f, 1f);
            }
            else if (touchIndex == 10)
            {
                this.list_sprite[34].SetSize(1f, 1f);
            }
            else if (touchIndex == 12)
            {
                this.list_sprite[4].SetSize(1f, 1f);
            }
            else if (touchIndex == 13)
            {
                this.list_sprite[35].SetSize(1f, 1f);
				this.list_sprite[35].enabled = true;
            }
        }
        // Only the help button's release changes this result, which makes ManagerMenu switch
        // screens.
        return (int)this.tmpState;
    }

    public virtual void Show(bool visible)
    {
        this.list_sprite[1].SetVisible(visible);
        this.list_sprite[2].SetVisible(visible);
        this.list_sprite[13].SetVisible(visible);
        this.bg_sprite.SetVisible(visible);
    }

    public virtual void onQuitGame(int button)
    {
        // Only button 0 exits; the quit button and ExitToGo both pass 0.
        if (button == 0)
        {
            MMEgamePlugin.callExit();
        }
    }

    private void Set_SpriteScaleAnimation(GM2GUITouchAI sprite)
    {
        // Builds eleven steps: a 2 s hold at normal size (key 0, enabled), then five pairs of a
        // 0.1 s grow to 1.2 (key 0) and a 0.2 s shrink back (key 1), with both steps of each pair
        // added disabled.
        sprite.Reset_ScaleAnimation(true);
        GUIScaleSimple t = new GUIScaleSimple();
        t.Init(2f, new Vector2(1f, 1f), new Vector2(1f, 1f));
        t.Set_Key(0);
        t.Set_Enabled(true);
        sprite.Add_ScaleAnimation(t);
        for (int i = 0; i < 5; i++)
        {
            t = new GUIScaleSimple();
            t.Init(0.1f, new Vector2(1f, 1f), new Vector2(1.2f, 1.2f));
            t.Set_Key(0);
            t.Set_Enabled(false);
            sprite.Add_ScaleAnimation(t);
            t = new GUIScaleSimple();
            t.Init(0.2f, new Vector2(1.2f, 1.2f), new Vector2(1f, 1f));
            t.Set_Key(1);
            t.Set_Enabled(false);
            sprite.Add_ScaleAnimation(t);
        }
    }

    public virtual void CloseActiveCodeButton()
    {
        // Removes the activation code button, meaning sprite 4 and touch 12, after a successful
        // redemption.
        this.list_sprite[4].SetVisible(false);
        this.buttonTouch.Switch(12, false);
    }

    public static void GetActiveReward(int index, string code)
    {
        // Only button 0 submits the entered code.
        if (index == 0)
        {
            // Fails on a bad checksum and also once a code is already stored, so a second
            // redemption gets tip 41. On success the code is stored before any rewards are
            // granted.
            if (ConfigActiveCode.CheckCode(code))
            {
                ActiveRewardInfo[] rewardInfo = ConfigActiveCode.GetRewardInfo();
                for (int i = 0; i < rewardInfo.Length; i++)
                {
                    // Type 0 adds count as gold; any other type is bought as that item with count
                    // and a last argument of 0.
                    if (rewardInfo[i].type == 0)
                    {
                        SAVEDATA.data.Show_me_gold(rewardInfo[i].count);
                    }
                    else
                    {
                        SAVEDATA.data.BuyItem(rewardInfo[i].type, rewardInfo[i].count, 0);
                    }
                }
                // Items, gold and the active code are each saved after all rewards have been
                // applied.
                GameSaveLoad.SaveOwnItem();
                GameSaveLoad.SaveGold();
                GameSaveLoad.SaveActiveCode();
                // Relies on MenuBegin.self having been set by Init.
                MenuBegin.self.CloseActiveCodeButton();
                AlertViewPlugin.showAlertView(string.Empty, MyTips.GetTip(44), new string[]
                {
                    MyTips.GetTip(42)
                }, null);
            }
            else
            {
                AlertViewPlugin.showAlertView(string.Empty, MyTips.GetTip(41), new string[]
                {
                    MyTips.GetTip(42)
                }, null);
            }
        }
    }
}
