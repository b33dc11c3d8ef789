using System.Collections.Generic;
using UnityEngine;

/// <summary>The stage's pooled objects; released when the stage is destroyed.</summary>
public class ManagerObjPool
{
	public static List<GameObject> list_obj = new List<GameObject>();

	public static void Release()
	{
		list_obj.Clear();
	}
}
