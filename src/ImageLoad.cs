/*
 * Scene-wide helper reached through self. It makes materials from a template in Resources, loads
 * textures, and instantiates GUIQuadMgr objects under GUIObj. Each manager is wrapped in a
 * GUIMgrInfo that is registered by name, so later callers such as Close_Mgrinfo and Show_Mgrinfo
 * can find it. Create_SpriteList fills a new manager either from texture and plist data or with
 * one rectangle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ImageLoad : MonoBehaviour
{
  //===[public unity script]
  public GameObject GUIObj;
  public GameObject GUIMgrObj;
  public GameObject SpriteObj;
  public Material GUIMaterial;
  public string path_mat = "UIMaterial/GUIMat";
  
  //=== [function]
  [NonSerialized]
  public static ImageLoad self;
  
  private List<Material> list_mat = new List<Material>();
  private List<Texture2D> list_texture = new List<Texture2D>();
  private List<GUIQuadMgr> list_guimgr = new List<GUIQuadMgr>();
  public List<GUIMgrInfo> list_guimgrinfo = new List<GUIMgrInfo>();
  //========[function]
  //========++[unity_script]
  public virtual void Awake()
  {
    // The most recent Awake sets self; other components call through it.
    self = this;  
  }
  //=========++[my_script]
  public virtual Material Get_EmptyMat()
  {
    // Reuses a listed material that has no texture, otherwise makes a new one.
    for ( var i = 0; i < list_mat.Count; i++)
    {
      if ( list_mat[i].mainTexture == null)
      {
        return list_mat[i];
      }
    }
    return Create_Material();
  }
  //------GUI
  //--[建立一個material給atlas光印貼圖]
  public virtual Material Create_Material()
  {
    // The template is loaded once, and each call returns a separate instance so textures do not
    // leak between managers.
    if ( GUIMaterial == null )
      GUIMaterial = Resources.Load(path_mat, typeof(Material)) as Material;
    
    return UnityEngine.Object.Instantiate(GUIMaterial) as Material; 
  }
  public virtual Texture2D Get_Texture(string name)
  {
    for (var i = 0; i < list_texture.Count; i++)
    {
      // Drops destroyed entries while searching by name.
      if ( list_texture[i] == null) list_texture.RemoveAt(i);
      else 
      if ( list_texture[i].name == name) return list_texture[i];
    }
    return null;
  }
  //-- [讀取貼圖或atlas貼圖]
  public virtual Texture2D Get_Texture(string path, string name)
  {
    // Path and name are joined directly, so path must end with its separator. A missing asset is
    // logged and returned as null.
    Texture2D tex = Resources.Load(path + name , typeof(Texture2D)) as Texture2D;
    
    if ( tex == null) Debug.Log("*Warning : texture is null - " + path + name);
    return tex;
  }
  //-- [取得atlas貼圖檔切割座標]
  public virtual void Read_tex(string name, UnityScript.Lang.Array info_tex)
  {
    ReadFile.ReadTexFile(MyDevice.DevicePath + "TexFile/" + name, info_tex);
    
  }
  public virtual void Read_plist(string name, UnityScript.Lang.Array info_plist)
  {
    // Looks in the Common folder first and falls back to the localized folder when that lookup
    // returns -1.
    if (PlistReader.GetTextureCoordinatesGM2(info_plist, MyDevice.DevicePath + "UIPList/Common/", name) == -1)
      PlistReader.GetTextureCoordinatesGM2(info_plist, MyDevice.DevicePath + "UIPList/" + Global.LocalPath, name);
  }
  //------GUIMgr
  //-- [取得一個GUIMgr]
  public virtual GUIQuadMgr Get_GUIMgr(GUIManager.Layers layer)
  { 
    for (int i = 0; i < list_guimgr.Count; i++)
    {
      if ( list_guimgr[i].LayerNumber == layer )
      { 
        return list_guimgr[i];
      }
    }
    return null;
  }
  
  //-- [建立一個GUIMgr, 將光印貼圖貼上]
  //-- [並且可以開始用這個物件貼atlas貼圖]
  public virtual GUIQuadMgr Add_GUIMgr(GUIManager.Layers layer, Material mat)
  {
    // mat must already have a mainTexture, because its name is used for the object name.
    GameObject obj = UnityEngine.Object.Instantiate(GUIMgrObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
    obj.transform.parent = GUIObj.transform;
    
    GUIQuadMgr guimgr = obj.GetComponent(typeof(GUIQuadMgr)) as GUIQuadMgr;
    guimgr.material = mat;
    guimgr.LayerNumber = layer;
    list_guimgr.Add(guimgr);
    
    obj.name = "GUIMgr#" + mat.mainTexture.name;
    return guimgr;
  }
  public virtual void UnLoadRes()
  {
    Resources.UnloadUnusedAssets();
  }
  //-- [讀取一群atlas貼圖，並同時產生GUIMgr物件貼圖]
  public virtual GUIMgrInfo Create_SpriteList(string name, UnityScript.Lang.Array list_info_tex, UnityScript.Lang.Array list_info_plist, GUIManager.Layers layer, Material mat)
  { 
    GUIMgrInfo guimgrinfo = Create_Mgrinfo(name, layer, mat);

    List<GM2GUITouchAI> list = new List<GM2GUITouchAI>();
    int parentIdx = 0;
    for (int i = 0; i < list_info_tex.length ; i++)
    { 
      // A parentIndex of -1 marks a root sprite. Any other value attaches the sprite to an earlier
      // entry, so a parent must come before its children.
      list.Add(Utility.CreateSprite(guimgrinfo.guimgr.gameObject, SpriteObj, list_info_plist, list_info_tex, i, (list_info_tex[i] as TEXFILESTRUCT).bShowBegin, 2)
             .AddComponent(typeof(GM2GUITouchAI)) as GM2GUITouchAI);
      list[i].Init();
      
      parentIdx = (list_info_tex[i] as TEXFILESTRUCT).parentIndex;
      if(parentIdx != -1) list[parentIdx].AddChild(list[i].gameObject);
    }
    //put into class info
    guimgrinfo.Init(list);
    return guimgrinfo;
  }
  
  public virtual GUIMgrInfo Create_SpriteList(string name, GUIManager.Layers layer, Rect rect, bool visible, Material mat)
  { 
    GUIMgrInfo guimgrinfo = Create_Mgrinfo(name, layer, mat);
    
    List<GM2GUITouchAI> list = new List<GM2GUITouchAI>();

     list.Add(Utility.CreateSprite(guimgrinfo.guimgr.gameObject, SpriteObj, rect, visible, 2)
             .AddComponent(typeof(GM2GUITouchAI)) as GM2GUITouchAI);
      list[list.Count-1].Init();
    
    guimgrinfo.Init(list);
    
    return guimgrinfo;
  }
    
  public virtual GM2GUITouchAI Create_SpriteDyn(GUIQuadMgr guimgr, TEXFILESTRUCT info_tex, UnityScript.Lang.Array list_info_plist)
  { 
    GM2GUITouchAI sprite = Utility.CreateSpriteDynamic(guimgr.gameObject, SpriteObj, list_info_plist, info_tex, 2)
             .AddComponent(typeof(GM2GUITouchAI)) as GM2GUITouchAI;
	sprite.Init();

    return sprite;
  }

  //------info
  public virtual GUIMgrInfo Create_Mgrinfo(string name, GUIManager.Layers layer, Material mat)
  {
    GUIMgrInfo guimgrinfo = new GUIMgrInfo();
    guimgrinfo.name = name;
    guimgrinfo.guimgr = Add_GUIMgr(layer, mat);
    
    // Names are not checked for duplicates, and Get_Mgrinfo returns the first match.
    list_guimgrinfo.Add(guimgrinfo);
    return guimgrinfo;
  } 
  public virtual GUIMgrInfo Get_Mgrinfo(string name)
  {
    for (var i=0; i < list_guimgrinfo.Count; i++)
    {
      if( list_guimgrinfo[i].name == name)
      {
        return list_guimgrinfo[i];
      }
    }
    return null;
  }
  
  /// <summary>
  /// An unknown name does nothing.
  /// </summary>
  public virtual void Close_Mgrinfo(string name)
  {
    GUIMgrInfo info = Get_Mgrinfo(name);
    if(info != null)
      info.Hide();
  }
  public virtual void Show_Mgrinfo(string name)
  {
    GUIMgrInfo info = Get_Mgrinfo(name);
    if(info != null)
      info.Show();
  }
}
