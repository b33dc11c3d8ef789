/*
 * Plays the startup logo sequence and then picks the first real scene. Start builds every frame as
 * a sprite, and Update runs a five-state machine. It steps through the first frame list every 0.1
 * seconds with ShowLogo, holds for 2 seconds, starts music, then does the same with the second
 * list. It then shows the final logo for 3.5 seconds. The single timer mytimeDelay and the index
 * field are shared by every state, so each state change restarts the timer and resets index before
 * ShowLogo reads them again.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEnum;

[System.Serializable]
public class ManagerLogo : MonoBehaviour {
    /// <summary>
    /// Animation frames, shown one at a time in list order; both lists are filled in Start before
    /// Update reads them.
    /// </summary>
    List<GM2GUITouchAI> listCorn = new List<GM2GUITouchAI>();
    List<GM2GUITouchAI> listBB = new List<GM2GUITouchAI>();
    GM2GUITouchAI logoSky;
    MYTIME mytimeDelay = new MYTIME();

    int index = 0;

    /// <summary>
    /// States 0 and 2 animate a list, 1 and 3 hold its last frame, and 4 waits on the final logo
    /// before loading a scene.
    /// </summary>
    int state = 0;

    public void Start () {
        // The billing tool lives for the whole run: its start is the program's start.
        ChinaMobileTool.Init();
        
        Screen.SetResolution(800, 480, true);
        //loading corn
        for(int i=0; i<10; i++) {
            Material mat = ImageLoad.self.Create_Material();
            mat.mainTexture = ImageLoad.self.Get_Texture("Logo/","logo_"+(i+1));
            // Each frame sits at the screen centre scaled by Gui_Rate, sized to its own texture.
            Rect rect = new Rect(Screen.width*MyDevice.Gui_Rate/2,Screen.height*MyDevice.Gui_Rate/2,mat.mainTexture.width,mat.mainTexture.height);
            GUIMgrInfo ret_main = ImageLoad.self.Create_SpriteList("corn_"+i.ToString("00"),GUIManager.Layers.P5,rect,false,mat);
            listCorn.Add(ret_main.list_sprite[0]);
        }
        
        //loading bb
        for(int i=0; i<12; i++) {
            Material mat = ImageLoad.self.Create_Material();
            mat.mainTexture = ImageLoad.self.Get_Texture("Logo/",i.ToString("00"));
            Rect rect = new Rect(Screen.width*MyDevice.Gui_Rate/2,Screen.height*MyDevice.Gui_Rate/2,mat.mainTexture.width,mat.mainTexture.height);
            GUIMgrInfo ret_main = ImageLoad.self.Create_SpriteList("bb_"+i.ToString("00"),GUIManager.Layers.P5,rect,false,mat);
            listBB.Add(ret_main.list_sprite[0]);
        }
        
        Material matsky = ImageLoad.self.Create_Material();
        matsky.mainTexture = ImageLoad.self.Get_Texture("Logo/","BelvoTroLogo");
        Rect rectsky = new Rect(Screen.width*MyDevice.Gui_Rate/2,Screen.height*MyDevice.Gui_Rate/2,matsky.mainTexture.width,matsky.mainTexture.height);
        GUIMgrInfo ret = ImageLoad.self.Create_SpriteList("BelvoTroLogo",GUIManager.Layers.P5,rectsky,false,matsky);
        logoSky = ret.list_sprite[0];
        // Starts invisible at alpha 0; state 3 makes it visible and calls SetAlphaOffset on it.
        logoSky.SetAlpha(0);
        logoSky.SetSize(0.8f, 0.8f);
        
        // The first frame change comes 0.1 seconds after Start; every later state reuses this same
        // timer.
        mytimeDelay.Set_Block(0.1f);
        mytimeDelay.Start();
    }

    public void Update () {
        switch(state) {
            case 0:
                if(!ShowLogo(listCorn)) {
                    state = 1;
                    // Two-second hold on the last frame before state 1 moves on to the second
                    // list.
                    mytimeDelay.Set_Block(2);
                    mytimeDelay.Start();
                }
                break;
            case 1:
                if(mytimeDelay.CheckEnd(false) == MyTimeState.End) {
                    listCorn[listCorn.Count-1].SetVisible(false);
                    mytimeDelay.Set_Block(0.1f);
                    mytimeDelay.Start();
                    state = 2;
                    // Reset because ShowLogo reads index as the frame to show in the next list.
                    index = 0;
                    SoundPlay.Self.PlayMusic();
                }
                break;
            case 2:
                if(!ShowLogo(listBB)) {
                    state = 3;
                    mytimeDelay.Set_Block(2);
                    mytimeDelay.Start();
                }
                break;
            case 3:
                if(mytimeDelay.CheckEnd(false) == MyTimeState.End) {
                    listBB[listBB.Count-1].SetVisible(false);
                    logoSky.SetVisible(true);
                    logoSky.SetAlphaOffset(1,1);
                    mytimeDelay.Set_Block(3.5f);
                    mytimeDelay.Start();
                    state = 4;
                    index = 0;
                }
                break;
            case 4:
                #region
                // Reached only after the 3.5-second hold; a version mismatch routes through the
                // update scene instead of the main menu.
                if (mytimeDelay.CheckEnd(false) == MyTimeState.End)
                {
                    if (SAVEDATA.data.version != MyGameSetting.ver)
                    {
                        GameSaveLoad.SaveVersion();
                        Application.LoadLevel("Scene_Update");   //检测到版本号变了后，先进update场景。
                    }
                    else
                        Application.LoadLevel("Scene_MainMenu");
                }
                break;
                #endregion
        }
    }

    /// <summary>
    /// Returns false only when the timer expires while the last frame is showing; each expiry
    /// restarts the timer. With 10 frames, index goes from 0 to 9 over nine expiries and the tenth
    /// returns false, leaving frame 9 visible for the hold state that hides it.
    /// </summary>
    bool ShowLogo(List<GM2GUITouchAI> list) {
        if(mytimeDelay.CheckEnd(false) == MyTimeState.End) {
            mytimeDelay.Start();
            if(index < list.Count-1) {
                list[index].SetVisible(false);
                index++;
                list[index].SetVisible(true);
                return true;
            }
            else
                return false;
        }
        else {
            // The current frame shows while the timer runs, so the first one fills the start delay.
            list[index].SetVisible(true);
            return true;
        }
    }
}
