/*
 * Runs a horizontal carousel of sprites spaced blank apart. The sprite at now_idx is white at
 * scale 1.2 and the rest are gray at scale 1. Init lays them out and sets pic_check_pos as the
 * anchor for the selected item. DragDown records base positions, DragMove shifts them by the drag
 * distance, clamped at both ends, and DragUp snaps to a new index. GoTo reuses DragUp, and
 * IsDifference reports whether the index changed since the last DragDown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


[Serializable]
public class GUIGroupMove
{
  //======[public]
  public List<GM2GUITouchAI> list_sprite;
  
  [Serializable]
  public enum EM_FIRSTTYPE
  {
    left,
    mid,
    right
  }
  public EM_FIRSTTYPE show_type = EM_FIRSTTYPE.mid;
  public int First_idx;
  public int now_idx;
  public int blank;
  
  public Vector2[] pic_org_pos;
  public Vector2 pic_check_pos;
  
    
  /// <summary>
  /// Half the first sprite's width. A drag shorter than this does not change the selection.
  /// </summary>
  public float dis_move_check;
  //======[private]
  private int left_show;
  private int right_show;
  private int lastIdx;
  //======[function]
  public virtual void Init(List<GM2GUITouchAI> list_sprite, int show_count, GUIGroupMove.EM_FIRSTTYPE show_type, Vector2 left_pos, int blank)
  {
    this.list_sprite = list_sprite;
    this.blank = blank;
    pic_org_pos = new Vector2[list_sprite.Count];
    // Reads element 0, so the list must not be empty.
    dis_move_check = list_sprite[0].GetWidth()/2;
    switch(show_type)
    {
      case EM_FIRSTTYPE.left:
        First_idx = 0;
        left_show = 0;
        right_show = show_count - 1;
      break;
      case EM_FIRSTTYPE.mid:
        // With show_count 5, First_idx is 2 and both sides are 3. With 4, First_idx is 2,
        // left_show is 2 and right_show is 3.
        First_idx = show_count / 2;
        if ( show_count % 2 > 0 )
        {
          left_show = First_idx + 1;
          right_show = First_idx + 1;
        }
        else 
        {
          left_show = First_idx;
          right_show = First_idx + 1;
        }
      break;
      case EM_FIRSTTYPE.right:
        First_idx = show_count - 1;
        left_show = show_count - 1;
        right_show = 0;
      break;
    }
    
    for ( int i = 0; i < list_sprite.Count; i++)
    {
      list_sprite[i].SetVisible(true);
      // With First_idx 2, blank 100 and left_pos.x 0, item 0 goes to 200 and item 1 goes to 300.
      list_sprite[i].SetPos(left_pos.x + (i+First_idx) * blank, left_pos.y);
      if ( i == now_idx) 
      {
        list_sprite[i].SetColor(Color.white);
        list_sprite[i].SetSize(1.2f,1.2f);
      }
      else 
      {
        list_sprite[i].SetColor(Color.gray);
        list_sprite[i].SetSize(1,1);
      }

    }
    // Anchor x, taken from item 0 after layout; DragUp puts the item at now_idx here.
    pic_check_pos = list_sprite[0].GetPos();
  }
  public virtual void DragDown()
  {
    lastIdx = now_idx;  
    for ( int i = 0; i < list_sprite.Count; i++)
    {
      // Base positions place the current item on the anchor, with the others offset by whole
      // spacings.
      pic_org_pos[i].x = pic_check_pos.x - (now_idx - i) * blank;
    }
  }
  public virtual void DragMove(float dis_x)
  {
    // Index brought under the anchor by the drag: now_idx 3, blank 100 and dis_x 250 give 3 minus
    // 2, which is 1.
    int test = now_idx - UnityScript.Lang.UnityBuiltins.parseInt(dis_x/blank);
    if ( test <= 0 && dis_x > 0 )
        
    {
      if ( now_idx == 0 ) {dis_x = 0; test = 0;}
      else if ( test <= 0 )
      {
        // Limits the drag so that item 0 stops at the anchor instead of moving past it.
        dis_x = now_idx * blank;
        test = 0;
      }
    }
    else
    if ( test >= list_sprite.Count - 1 && dis_x < 0 )
    {
      if ( now_idx == list_sprite.Count - 1 ) {dis_x = 0; test = now_idx;}
      else if ( test >= list_sprite.Count - 1 ) {test = list_sprite.Count - 1; dis_x = -blank * (list_sprite.Count - 1 - now_idx);}
    }
    for ( int i = 0; i < list_sprite.Count; i ++)
    {
      list_sprite[i].SetDestPosX(pic_org_pos[i].x + dis_x, 0.1f, false);
      if ( i == test) 
      {
        list_sprite[i].SetColor(Color.white);
        list_sprite[i].SetSize(1.2f,1.2f);
      }
      else 
      {
        list_sprite[i].SetColor(Color.gray);
        list_sprite[i].SetSize(1,1);
      }
    }
  }
  public virtual void DragUp(float dis_x)
  {
    // Each further spacing beyond the threshold moves one more step. With threshold 50, blank 100
    // and dis_x 180, the loop stops at i = 2 after two decrements.
    if ( dis_x > dis_move_check )
    {
      for ( int i = 0; i < list_sprite.Count; i++)
      {
        if ( dis_x <= dis_move_check + i * blank) break;
        now_idx--;
      }
    }
    else
    if ( dis_x < -dis_move_check )
    {
      for ( int i = 0; i < list_sprite.Count; i++)
      {
        if ( dis_x >= -(dis_move_check + i * blank)) break;
        now_idx++;
      }
    }
    // Keeps the index within the list after steps that went past either end.
    Check_idx();
    for ( int i = 0; i < list_sprite.Count; i++)
    {
      list_sprite[i].SetDestPosX(pic_check_pos.x - (now_idx - i) * blank, 0.1f, false);
      if ( i == now_idx) 
      {
        list_sprite[i].SetColor(Color.white);
        list_sprite[i].SetSize(1.2f,1.2f);
      }
      else 
      {
        list_sprite[i].SetColor(Color.gray);
        list_sprite[i].SetSize(1,1);
      }

    }
  }
  
  public virtual void Check_idx()
  {
    if ( now_idx < 0 ) now_idx = 0;
    else
    if ( now_idx >= list_sprite.Count ) now_idx = list_sprite.Count - 1;
  }
  public virtual void GoTo(int new_idx)
  {
    // Gives DragUp the gap between the two sprites' current positions, so the selection moves as
    // if dragged that far.
    float dis_x = list_sprite[now_idx].GetPos().x - list_sprite[new_idx].GetPos().x;
    DragUp(dis_x);
  }
  
  public virtual bool IsDifference()
  {
    if ( now_idx != lastIdx) return true;
    return false;
  }
}
