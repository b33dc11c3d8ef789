/*
 * Keeps the most recently awakened instance in a static field and drives a set of LevelAI objects.
 * OpenLevel enables them, Trigger records the chosen AI's level on the stage and drop managers and
 * disables every collider, and FadeOut fades them. Destroy counts calls and ends the level once
 * the count reaches the array length.
 */
using System;
using UnityEngine;

[Serializable]
public class ManagerLevel : MonoBehaviour
{
	public LevelAI[] level_ai;

	[NonSerialized]
	public static ManagerLevel self;

	/// <summary>
	/// Counts Destroy calls, including repeats from the same LevelAI, and is never reset.
	/// </summary>
	private int destroy_count;

	public virtual void Awake()
	{
		self = this;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OpenLevel()
	{
		if (level_ai != null)
		{
			for (int i = 0; i < level_ai.Length; i++)
				if (level_ai[i] != null)
					level_ai[i].Enable();
		}
	}

	public virtual void Trigger(LevelAI ai)
	{
		ManagerStage.self.level = ai.level;
		GameObject.Find("ZScript").GetComponent("NPCDropManager").SendMessage("SetLevel", ai.level);

		for (int i = 0; i < level_ai.Length; i++)
			if (level_ai[i] != null)
				level_ai[i].collider.enabled = false;
	}

	public virtual void FadeOut()
	{
		if (level_ai != null)
		{
			for (int i = 0; i < level_ai.Length; i++)
				if (level_ai[i] != null)
					level_ai[i].FadeOut();
		}
	}

	public virtual void Destroy(LevelAI ai)
	{
		destroy_count++;

		// With three entries, the third call returns the stage to its beginning and removes this
		// component rather than its GameObject.
		if (level_ai != null && destroy_count >= level_ai.Length)
		{
			ManagerStage.self.GoBegin();
			DestroyObject(this);
		}
	}

	public virtual void Main()
	{
	}
}
