using System.Collections.Generic;
using UnityEngine;

/// <summary>An enemy. Live enemies are kept in a static list, cleared when the stage ends.</summary>
public class EnemyAI : MonoBehaviour
{
	public static List<EnemyAI> list_ai = new List<EnemyAI>();

	public virtual void Awake()
	{
		list_ai.Add(this);
	}

	public static void Turn_off_AllAI()
	{
		for (int i = 0; i < list_ai.Count; i++)
			if (list_ai[i] != null)
				list_ai[i].enabled = false;
	}

	public static void Release()
	{
		list_ai.Clear();
	}
}
