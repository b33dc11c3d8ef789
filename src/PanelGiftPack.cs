/*
 * Shows a purchase panel of five touch buttons: one closes it and four start paid purchases
 * through the billing tool. ShowPanel creates the single component on demand, Awake builds the
 * sprites and touch rectangles through Initial, and Update turns a press followed by a release on
 * the same button into a purchase request. While billing runs, every button is switched off. Each
 * success callback grants the goods, updates save data and PlayerPrefs, switches the buttons back
 * on and opens a pop-up leading to OnGoLobby; the failure callback only switches the buttons back
 * on.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PanelGiftPack : MonoBehaviour {
    
    /// <summary>
    /// Set only by ShowPanel; later ShowPanel calls reuse the existing component.
    /// </summary>
    [System.NonSerialized]
    public static PanelGiftPack self = null;
    
    /// <summary>
    /// Touch indices into buttonTouch, matching the five rectangles read in Initial.
    /// </summary>
    const int MENU_AD_FUNDS = 0;
    const int MENU_AD_SUMMON = 1;
    const int MENU_AD_KEVIN = 2;
    const int MENU_AD_MAX = 3;
    const int MENU_AD_EXIT = 4;
    
    public Material mat;
    public GM2GUITouchAI sprite;
    
    /// <summary>
    /// Filled by Read_tex and Read_plist in Initial, then handed to Create_SpriteList.
    /// </summary>
    UnityScript.Lang.Array spriteTex = new UnityScript.Lang.Array();
    UnityScript.Lang.Array spritePlist = new UnityScript.Lang.Array();
    
    List<GM2GUITouchAI> listSprite;
    
    /// <summary>
    /// Rectangles as read from the file; Initial converts only a clone, so these keep the file
    /// values.
    /// </summary>
    Rect[] before_rect;
    
    public ButtonTouch buttonTouch = new ButtonTouch();
    
    /// <summary>
    /// Set by a press and cleared by a release, so a release counts only after a press this panel
    /// has seen.
    /// </summary>
    bool isTouchDown = false;
    /// <summary>
    /// Show calls Initial again only while this is still false.
    /// </summary>
    bool initialComplete = false;
    
    int selectTouch = -1;
    
    /// <summary>
    /// AddComponent runs Awake, which calls Initial, before Show is reached.
    /// </summary>
    public static void ShowPanel() {
        if(self == null) {
            GameObject go = new GameObject("PanelGiftPack");
            self = (PanelGiftPack)go.AddComponent("PanelGiftPack");
        }
        self.Show();
    }
    
    /// <summary>
    /// Returns false without changing any state when no image loader exists yet, leaving
    /// initialComplete false so a later Show retries.
    /// </summary>
    public bool Initial () {
        if(ImageLoad.self == null)
            return false;
        mat = ImageLoad.self.Create_Material();
        string atlas_name_file = "giftpack";
        mat.mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath+"UITexture/"+Global.LocalPath,atlas_name_file);
        
        ImageLoad.self.Read_tex(atlas_name_file,spriteTex);
        ImageLoad.self.Read_plist(atlas_name_file,spritePlist);
        
        GUIMgrInfo ret = ImageLoad.self.Create_SpriteList("GiftPack", spriteTex, spritePlist, GUIManager.Layers.P3, mat);
        listSprite = ret.list_sprite;
        
        // Five rectangles, one per touch index from 0 to 4.
        before_rect = new Rect[5];
        ReadFile.ReadTouchInfoFile(MyDevice.DevicePath+"TexFile/giftpack",before_rect);
        
        // The clone is converted in place for touch testing, so before_rect stays unchanged.
        Rect[] touch_rect = (Rect[])before_rect.Clone();
        iPhoneConver.CGM2RectArray(touch_rect);
        
        buttonTouch.touchRect = MyTouchRect.ConverRect(touch_rect);
        buttonTouch.ignoreLock = true;
        
        initialComplete = true;
        
        return true;
    }
    
    public void Show() {
        if(!initialComplete)
            Initial();
        if(initialComplete) {
            for(int i=0; i<listSprite.Count; i++)
                listSprite[i].SetVisible(true);
            CheckButton();
            buttonTouch.SwitchAll(true);
            
            // Static flag shared by every ButtonTouch user; Close clears it again.
            ButtonTouch.lockTouch = true;
            
            enabled = true;
            Close();
        }
        else
            Debug.Log("* Can't show giftpack panel, because initial fail");
    }
    
    public void Close() {
        for(int i=0; i<listSprite.Count; i++)
            listSprite[i].SetVisible(false);
        buttonTouch.SwitchAll(false);
        
        ButtonTouch.lockTouch = false;
        
        enabled = false;
    }
    
    /// <summary>
    /// Only greys and disables; nothing here re-enables a button. Sprite indices run one above
    /// button indices: sprite 2 goes with button 1, sprite 3 with 2 and sprite 4 with 3. Weapon
    /// 3020004 appears in both role conditions, so owning it disables both role buttons.
    /// </summary>
    public void CheckButton()
    {
        if ((SAVEDATA.data.GetOwnItem(502) != null) || (SAVEDATA.data.GetOwnItem(510) != null))
        {
            listSprite[2].SetColor(Color.gray);
            buttonTouch.Switch(1, false);
        }
        if ((SAVEDATA.data.HasWeapon(3020004) == true) || (SAVEDATA.data.HasRole(6030003) != 0))
        {
            listSprite[3].SetColor(Color.gray);
            buttonTouch.Switch(2, false);
        }
        if ((SAVEDATA.data.HasWeapon(3020004) == true) || (SAVEDATA.data.HasRole(6030004) != 0))
        {
            listSprite[4].SetColor(Color.gray);
            buttonTouch.Switch(3, false);
        }
    }
    
    public void Awake() {
        // On failure the component is disabled, so Update never checks touches against an unbuilt
        // buttonTouch.
        if(!Initial()) {
            enabled = false;
        }
    }

    public void Update() {
        buttonTouch.Check();
        // A press only plays the click sound, the same for all five indices, and arms isTouchDown.
        if(buttonTouch.touchState == TOUCHSTATE.down) {
            int id = buttonTouch.touchIndex;
            if(id == MENU_AD_EXIT)
                SoundPlay.Self.PlaySound("button");
            else if(id == MENU_AD_FUNDS)
                SoundPlay.Self.PlaySound("button");
            else if( id == MENU_AD_SUMMON )
                SoundPlay.Self.PlaySound("button");
            else if(id == MENU_AD_KEVIN)
                SoundPlay.Self.PlaySound("button");
            else if(id == MENU_AD_MAX)
                SoundPlay.Self.PlaySound("button");
            isTouchDown = true;
        }
        else if(buttonTouch.touchState == TOUCHSTATE.sameup) {
            // A release with no earlier press is ignored.
            if(!isTouchDown)
                return;
            selectTouch = buttonTouch.touchIndex;
            int id = buttonTouch.touchIndex;
            if(id == MENU_AD_EXIT) {
                Close();
                if(Global.isGetBeginnerGift == false)
                    PanelGiftBeginner.ShowPanel();
            }
            else if(id == MENU_AD_FUNDS) {
                // Buttons go off before payment so no second request can start; OnBillingFail or
                // the success callback turns them back on.
                buttonTouch.SwitchAll(false);
                ChinaMobileTool.self.DirectPay((string)ChinaMobileTool.tableCommodity["gold5000"], "item",OnBillingItem,OnBillingFail);
            }
            else if(id == MENU_AD_SUMMON) {
                // Rechecks the condition CheckButton uses, so an owned pack starts no payment even
                // if its button reports a release.
                if ((SAVEDATA.data.GetOwnItem(502) == null) && (SAVEDATA.data.GetOwnItem(510) == null))
                {
                    buttonTouch.SwitchAll(false);
                    ChinaMobileTool.self.DirectPay((string)ChinaMobileTool.tableCommodity["gold5000"], "summon", OnBillingSummon, OnBillingFail);
                }
            }
            else if (id == MENU_AD_KEVIN)
            {
                bool isRoleExist = false;
                if ((SAVEDATA.data.HasWeapon(3020004) == true) || (SAVEDATA.data.HasRole(6030003) != 0))
                    isRoleExist = true;
                if (isRoleExist == false)
                {
                    buttonTouch.SwitchAll(false);
                    ChinaMobileTool.self.DirectPay((string)ChinaMobileTool.tableCommodity["hero02"], "xmasCliff", OnBillingXmasCliff, OnBillingFail);
                }
            }
            else if (id == MENU_AD_MAX)
            {
                bool isRoleExist = false;
                if ((SAVEDATA.data.HasWeapon(3020004) == true) || (SAVEDATA.data.HasRole(6030004) != 0))
                    isRoleExist = true;
                if (isRoleExist == false)
                {
                    buttonTouch.SwitchAll(false);
                    ChinaMobileTool.self.DirectPay((string)ChinaMobileTool.tableCommodity["hero02"], "3_metalMax", OnBillingMetalMax, OnBillingFail);
                }
            }
            isTouchDown = false;
        }
    }
    
    /// <summary>
    /// Maps a pack name to the same payment calls the buttons make, but without ownership checks or
    /// switching buttons off; any other name does nothing.
    /// </summary>
    public void OnGiftPackToGo(string name)
    {
        
        switch (name)
        { 
            case "Item":
                ChinaMobileTool.self.DirectPay((string)ChinaMobileTool.tableCommodity["gold5000"], "item", OnBillingItem, OnBillingFail);
                Debug.Log("Buy " + name + " Pack successed !");
                break;
            case "Summon":
                ChinaMobileTool.self.DirectPay((string)ChinaMobileTool.tableCommodity["gold5000"], "summon", OnBillingSummon, OnBillingFail);
                Debug.Log("Buy " + name + " Pack successed !");
                break;
            case "Kevin":
                ChinaMobileTool.self.DirectPay((string)ChinaMobileTool.tableCommodity["hero02"], "xmasCliff", OnBillingXmasCliff, OnBillingFail);
                Debug.Log("Buy " + name + " Pack successed !");
                break;
            case "Bob":
                ChinaMobileTool.self.DirectPay((string)ChinaMobileTool.tableCommodity["hero02"], "3_metalMax", OnBillingMetalMax, OnBillingFail);
                Debug.Log("Buy " + name + " Pack successed !");
                break;
        }
    }
    
    public void OnBillingItem(string commodity)
    {
        // Grants one of each id from 1000 to 1015 inclusive except 1003, which is 15 items.
        const int MIN_ARENIUM_ID = 1000;
        const int MAX_ARENIUM_ID = 1015;
        
        for (int i = MIN_ARENIUM_ID; i <= MAX_ARENIUM_ID; i++)
        {
            if (i == 1003)
            {
                continue;
            }
            SAVEDATA.data.BuyItem(i, 1, 0);
        }
        // Running total kept in PlayerPrefs: this pack and the summon pack add 29 each, and the
        // two role packs add 20 each.
        PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 29);
        GameSaveLoad.SaveOwnItem();
        buttonTouch.SwitchAll(true);
        // The pop-up's only button calls OnGoLobby, which closes this panel.
        MyPopPanel.CreatePanel(string.Empty, MyTips.GetTip(45), new string[] { MyTips.GetTip(42) }, OnGoLobby);
        // GameObject.Find needs an active object named UI Root in the scene to deliver this
        // message.
        GameObject.Find("UI Root").SendMessage("UnLockMainLobbyTouch");
        // Each pack records its own flag key; the other callbacks set theirs.
        PlayerPrefs.SetInt("isBuyItemPack", 1);
    }
    
    public void OnBillingSummon(string commodity)
    {
        PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 29);
        SAVEDATA.data.BuyItem(502, -1, 0);
        SAVEDATA.data.BuyItem(510, -1, 0);
        GameSaveLoad.SaveOwnItem();
        buttonTouch.SwitchAll(true);
        // Reruns the greying against the updated save data.
        CheckButton();
        MyPopPanel.CreatePanel(string.Empty, MyTips.GetTip(46), new string[] { MyTips.GetTip(42) }, OnGoLobby);
        GameObject.Find("UI Root").SendMessage("UnLockMainLobbyTouch");
        PlayerPrefs.SetInt("isBuySummonPack", 1);
    }
    
    public void OnBillingXmasCliff(string commodity)
    {
        PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 20);
        // Both role packs grant the same weapon, which CheckButton tests for both role buttons.
        SAVEDATA.data.UnLockRole(6030003, -1);
        SAVEDATA.data.BuyWeapon(3020004, 0);
        GameSaveLoad.SaveOwnRole();
        GameSaveLoad.SaveOwnWeapon();
        buttonTouch.SwitchAll(true);
        CheckButton();
        MyPopPanel.CreatePanel(string.Empty, MyTips.GetTip(47), new string[] { MyTips.GetTip(42) }, OnGoLobby);
        GameObject.Find("UI Root").SendMessage("UnLockMainLobbyTouch");
        PlayerPrefs.SetInt("isBuyKevinPack", 1);
    }
    
    public void OnBillingMetalMax(string commodity)
    {
        PlayerPrefs.SetInt("SpentRMB", PlayerPrefs.GetInt("SpentRMB") + 20);
        SAVEDATA.data.UnLockRole(6030004, -1);
        SAVEDATA.data.BuyWeapon(3020004, 0);
        GameSaveLoad.SaveOwnRole();
        GameSaveLoad.SaveOwnWeapon();
        buttonTouch.SwitchAll(true);
        CheckButton();
        MyPopPanel.CreatePanel(string.Empty, MyTips.GetTip(48), new string[] { MyTips.GetTip(42) }, OnGoLobby);
        GameObject.Find("UI Root").SendMessage("UnLockMainLobbyTouch");
        PlayerPrefs.SetInt("isBuyBobPack", 1);
    }
    
    /// <summary>
    /// The pop-up's button index is not used.
    /// </summary>
    public void OnGoLobby(int index) {
        Close();
        if(Global.isGetBeginnerGift == false)
            PanelGiftBeginner.ShowPanel();
    }
    
    /// <summary>
    /// Nothing is saved on failure; only the buttons come back.
    /// </summary>
    public void OnBillingFail() {
        buttonTouch.SwitchAll(true);
    }
}
