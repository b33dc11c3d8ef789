/*
 * Ties a name to one GUIQuadMgr and the sprites drawn by it; ImageLoad creates these and finds
 * them by name. Init must run after guimgr is assigned, and a null list keeps the existing one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GUIMgrInfo
{
  public string name;
  public List<GM2GUITouchAI> list_sprite;
  public GUIQuadMgr guimgr;
  
  public GUIMgrInfo()
  {
    list_sprite = new List<GM2GUITouchAI>();
  }
  public virtual void Init(List<GM2GUITouchAI> list)
  {
    if (list != null)
      this.list_sprite = list;
    guimgr.InitQuadMgr();
  }
  public virtual void AddPic(GM2GUITouchAI sprite)
  {
    list_sprite.Add(sprite);
  }
  public virtual void ReleaseTexture()
  {
    guimgr.material.mainTexture = null;
  }
  public virtual void SetTexture(Texture2D texture)
  {
    guimgr.material.mainTexture = texture;
  }
  public virtual void Hide()
  {
    guimgr.gameObject.SetActiveRecursively(false);
  }
  
  public virtual void Show()
  {
    guimgr.gameObject.SetActiveRecursively(true);
  }
}
