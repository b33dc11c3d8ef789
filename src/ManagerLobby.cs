/*
 * Runs the lobby scene. Awake fills five static caption lists from localized text files. Start
 * builds the background, fifty text objects and seven screens, stores the screens in SelectUI by
 * EM_LobbyState value, and enters firstState. While isCanDo is true, each Update asks the current
 * screen for a target state and, when Check_State returns false, checks the old screen out and the
 * new one in. Static firstState and bIap let other code choose the opening screen or request the
 * store; OnDestroy resets firstState to role.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ManagerLobby : MonoBehaviour
{
    private EM_LobbyState State = EM_LobbyState.role;

    /// <summary>
    /// There are seven slots, one per screen, so every EM_LobbyState value cast to an index must
    /// stay below 7.
    /// </summary>
    private BaseUIClass[] SelectUI = new BaseUIClass[7];

    private GM2GUITouchAI bg_sprite;

    [NonSerialized]
    public static ManagerLobby self;

    public bool isCanDo = true;

    [NonSerialized]
    public static List<CAPTIONDETAIL> list_rolecaption = new List<CAPTIONDETAIL>();

    [NonSerialized]
    public static List<CAPTIONDETAIL> list_storecaption = new List<CAPTIONDETAIL>();

    [NonSerialized]
    public static List<CAPTIONDETAIL> list_weaponcaption = new List<CAPTIONDETAIL>();

    [NonSerialized]
    public static List<CAPTIONDETAIL> list_mapcaption = new List<CAPTIONDETAIL>();

    [NonSerialized]
    public static List<CAPTIONDETAIL> list_upgradecaption = new List<CAPTIONDETAIL>();

    /// <summary>
    /// This is the screen Start enters. It is set before this scene loads (MenuBegin.IapToGO sets
    /// iap) and is reset to role in OnDestroy.
    /// </summary>
    [NonSerialized]
    public static EM_LobbyState firstState = EM_LobbyState.role;

    /// <summary>
    /// Set by onGoToIap and consumed by the next Update that runs with isCanDo true.
    /// </summary>
    [NonSerialized]
    public static bool bIap;

    public virtual void ReadCaption(string file_path, List<CAPTIONDETAIL> list_caption)
    {
        // Static lists survive scene reloads, so each file is read only the first time; later
        // calls with a filled list do nothing.
        if (list_caption.Count == 0)
        {
            List<CAPTIONINFO> list = new List<CAPTIONINFO>();
            CAPTIONINFO.Read(file_path, list);
            int i = 0;
            while (i < list.Count)
            {
                CAPTIONDETAIL detail = new CAPTIONDETAIL();
                detail.Init(list[i].id, list[i].text);
                list_caption.Add(detail);
                i++;
            }
        }
    }

    public virtual void Awake()
    {
        ReadCaption(string.Concat("GameText/", Global.LocalPath, "RoleCaption"), list_rolecaption);
        ReadCaption(string.Concat("GameText/", Global.LocalPath, "StoreCaption"), list_storecaption);
        ReadCaption(string.Concat("GameText/", Global.LocalPath, "WeaponCaption"), list_weaponcaption);
        ReadCaption(string.Concat("GameText/", Global.LocalPath, "MapCaption"), list_mapcaption);
        ReadCaption(string.Concat("GameText/", Global.LocalPath, "RoleUpCaption"), list_upgradecaption);
        ManagerLobby.self = this;
    }

    public virtual void Start()
    {
        Material material = ImageLoad.self.Create_Material();
        material.mainTexture = ImageLoad.self.Get_Texture(string.Concat(MyDevice.DevicePath, "UITexture/common/"), "bg01");
        // The rect is centred on half the texture size; for example, a 1024x768 texture gives
        // (512, 384, 1024, 768).
        Rect rect = new Rect(material.mainTexture.width / 2, material.mainTexture.height / 2, material.mainTexture.width, material.mainTexture.height);
        List<GM2GUITouchAI> list = ImageLoad.self.Create_SpriteList("bg", GUIManager.Layers.UI_Center1, rect, true, material).list_sprite;
        // The background sprite just created is taken as the last entry of the returned list.
        this.bg_sprite = list[list.Count - 1];
        // Creates text objects with ids 0 through 49 on the text layer.
        for (int i = 0; i < 50; i++)
            ManagerText.self.CreateTextObj(ImageLoad.self.GUIObj, (int)GUIManager.Layers.text, i);
        this.SelectUI[(int)EM_LobbyState.role] = new LobbyRole();
        // Unlike the menu screens, the lobby screens receive no touch rects or atlas info.
        this.SelectUI[(int)EM_LobbyState.role].Init(null, null, null);
        this.SelectUI[(int)EM_LobbyState.item] = new LobbyItem();
        this.SelectUI[(int)EM_LobbyState.item].Init(null, null, null);
        this.SelectUI[(int)EM_LobbyState.weapon] = new LobbyWeapon();
        this.SelectUI[(int)EM_LobbyState.weapon].Init(null, null, null);
        this.SelectUI[(int)EM_LobbyState.map] = new LobbyMap();
        this.SelectUI[(int)EM_LobbyState.map].Init(null, null, null);
        this.SelectUI[(int)EM_LobbyState.iap] = new LobbyIap();
        this.SelectUI[(int)EM_LobbyState.iap].Init(null, null, null);
        this.SelectUI[(int)EM_LobbyState.score] = new LobbyScore();
        this.SelectUI[(int)EM_LobbyState.score].Init(null, null, null);
        this.SelectUI[(int)EM_LobbyState.upgrade] = new LobbyUp();
        this.SelectUI[(int)EM_LobbyState.upgrade].Init(null, null, null);
        // The first screen is checked in before State is set, so Update starts polling that
        // screen.
        this.SelectUI[(int)ManagerLobby.firstState].CheckIn();
        this.State = ManagerLobby.firstState;
        SoundPlay.Self.PlayMusic();
    }

    /// <summary>
    /// A pending store request from onGoToIap overrides the touch check for one frame and asks for
    /// the store screen.
    /// </summary>
    public virtual void Update()
    {
        if (isCanDo)
        {
            int index;

            if (ManagerLobby.bIap == true)
            {
                ManagerLobby.bIap = false;
                index = (int)EM_LobbyState.iap;
            }
            else
                index = this.SelectUI[(int)this.State].CheckButton();

            // A false result means the screen must change. CheckOut runs on the old screen before
            // State moves to the new index.
            if (!SelectUI[(int)State].Check_State(index))
            {
                this.SelectUI[(int)this.State].CheckOut();
                this.State = (EM_LobbyState)index;
                this.SelectUI[(int)this.State].CheckIn();
            }
        }
    }
    


    public virtual void OnDestroy()
    {
        ManagerLobby.firstState = EM_LobbyState.role;
    }

    public virtual void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            DEVICETYPE devicetype = MyDevice.Type;
            if (devicetype == DEVICETYPE.Android480x800)
            {
                Screen.SetResolution(800, 480, true);
            }
            // The current screen is only told about a resume, so the pause argument it receives
            // here is always false.
            this.SelectUI[(int)this.State].OnApplicationPause(pause);
        }
    }

    public static void onLite(int index)
    {
        // Only button 0 acts. iPhone types and iPad each get their own store link; any other
        // device leaves text null, so nothing opens.
        if (index == 0)
        {
            string text = null;
            DEVICETYPE devicetype = MyDevice.Type;
            if ((devicetype != DEVICETYPE.iPhone) && (devicetype != DEVICETYPE.iPhone4) && (devicetype != DEVICETYPE.iPhone5))
            {
                if (devicetype == DEVICETYPE.iPad)
                {
                    text = "https://itunes.apple.com/app/idIPAD_APP_ID?mt=8";
                }
            }
            else
            {
                text = "https://itunes.apple.com/app/idIPHONE_APP_ID?mt=8";
            }
            if (text != null && text.Length > 1)
            {
                Application.OpenURL(text);
            }
        }
    }

    public static void onGoToIap(int index)
    {
        // Button 0 requests the store screen for the next Update; button 1 and any other value
        // leave the flag unchanged.
        switch (index)
        {
            case 0:
                ManagerLobby.bIap = true;
                break;
            case 1:
                break;
        }
       
    }
}
