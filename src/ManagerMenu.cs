/*
 * Runs the main menu scene. Awake seeds Random and caps the frame rate. Start loads the menu00
 * atlas data and fourteen touch rects, shares them with four screens stored in SelectUI by
 * EM_MenuState, and enters the begin screen. It then applies the music settings and may show a
 * gift panel. Update switches screens the same way ManagerLobby does, but without a
 * pending-request flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ManagerMenu : MonoBehaviour
{
    public List<GM2GUITouchAI>[] SpriteAI;
    private EM_MenuState State = EM_MenuState.begin;

    private BaseUIClass[] SelectUI = new BaseUIClass[4];
    private ManagerText mgr_text = new ManagerText();

    private bool isAndroidCheck = false;

    public UnityScript.Lang.Array[] info_tex;

    public UnityScript.Lang.Array[] info_plist;

    public string[] name_tex = new String[] { "menu00" };

    public string[] name_plist = new String[] { "menu00" };

    [NonSerialized]
    public static ManagerMenu self;

    public MyTouchRect[] myTouchRect;

    public virtual void Awake()
    {
        // The seed is the seconds since startup plus the wall-clock second, truncated; for
        // example, 0.7 s at second 42 gives 42.
        UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup + System.DateTime.Now.Second);

        // 设置帧率
        Application.targetFrameRate = 60;
        
        ManagerMenu.self = this;
        
    }
        
    public virtual void wll_xs()
    {
        
    }

    public virtual void Start()
    {

        Debug.Log("ManagerMenu Start");
        ManagerText.self.CreateTextObj(ImageLoad.self.GUIObj, (int)GUIManager.Layers.text, 0);

        // One slot each, matching the single atlas name menu00.
        info_tex = new UnityScript.Lang.Array[1];
        info_plist = new UnityScript.Lang.Array[1];

        int i;

        for (i = 0; i < 1; i++)
        {
            info_tex[i] = new UnityScript.Lang.Array();
            info_plist[i] = new UnityScript.Lang.Array();

        }

        ImageLoad.self.Read_tex("menu00", info_tex[0]);
        ImageLoad.self.Read_plist("menu00", info_plist[0]);
        // ReadTouchInfoFile fills these fourteen rects from a per-device file before they are
        // converted to screen space and to touch rects.
        Rect[] rects = new Rect[14];
        ReadFile.ReadTouchInfoFile(MyDevice.DevicePath+"TexFile/menu", rects);
        rects = iPhoneConver.CGM2RectArray(rects);
        MyTouchRect[] touchRect = MyTouchRect.ConverRect(rects);
        SelectUI[(int)EM_MenuState.begin] = new MenuBegin();
        SelectUI[(int)EM_MenuState.begin].Init(touchRect, info_tex, info_plist);
        // MenuBegin's CheckIn already calls ShowPanel on both gift panels here, before the
        // provider check further down.
        SelectUI[(int)EM_MenuState.begin].CheckIn();
        Debug.Log("MenuBegin Init");
        SelectUI[(int)EM_MenuState.credit] = new MenuCredit();
        SelectUI[(int)EM_MenuState.credit].Init(touchRect, info_tex, info_plist);
        Debug.Log("MenuCredit Init");
        SelectUI[(int)EM_MenuState.option] = new MenuOption();
        SelectUI[(int)EM_MenuState.option].Init(touchRect, info_tex, info_plist);
        Debug.Log("MenuOption Init");
        SelectUI[(int)EM_MenuState.help] = new MenuHelp();
        SelectUI[(int)EM_MenuState.help].Init(touchRect, info_tex, info_plist);

        SoundPlay.Self.Set_MusicVol(SoundManager.vol_music);
        SoundPlay.Self.PlayMusic();
        bool[] isMusicEnabled = MMEgamePlugin.GetisMusicEnabled();
        print("" + isMusicEnabled + "--" + isMusicEnabled[0] + "--" + isMusicEnabled[1]);
        // Mutes both sound and music when the plugin's first flag is set and its second is clear;
        // the returned array must hold at least two entries.
        if (isMusicEnabled[0] && !isMusicEnabled[1])//静音
        {
            print("Call_SetSDKSound");
            SoundPlay.Self.Set_SoundVol(0f);
            SoundPlay.Self.Set_MusicVol(0f);
        }
        // For any provider except 1, the gift pack is shown when it is enabled and buyable;
        // otherwise the beginner gift is shown until it has been taken.
        if (MMEgamePlugin.GetProvider() != 1)
        {
            if (Global.showGiftPack && Global.CanBuyPack())
                PanelGiftPack.ShowPanel();
            else if (!Global.isGetBeginnerGift) PanelGiftBeginner.ShowPanel();
        }
    }

    /// <summary>
    /// Polls the current screen and switches when it asks for another one, as the lobby does.
    /// </summary>
    public virtual void Update()
    {
        int index = this.SelectUI[(int)this.State].CheckButton();
        if (!SelectUI[(int)State].Check_State(index))
        {
            this.SelectUI[(int)this.State].CheckOut();
            this.State = (EM_MenuState)index;
            this.SelectUI[(int)this.State].CheckIn();
        }
    }

    public virtual void OnApplicationPause(bool pause)
    {
        if (!pause)
        {

            // On resume, only this device type reapplies its 800x480 full-screen mode; unlike in
            // the lobby, the current screen is not notified.
            if (MyDevice.Type == DEVICETYPE.Android480x800)
            {
                Screen.SetResolution(800, 480, true);
            }

        }
    }
}
