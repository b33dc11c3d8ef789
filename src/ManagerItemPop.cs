/*
 * Set_StagePop clears the seed, tree and pop flag, Set_Tree stores the first two, and StartPop and
 * GameOver raise and lower the flag.
 */
using UnityEngine;

/// <summary>The stage's item drops: kept state only.</summary>
public class ManagerItemPop : MonoBehaviour
{
	public static ManagerItemPop self;

	public int seed;
	public GameObject tree;
	public bool bPop;

	public virtual void Awake()
	{
		// The last instance to wake becomes self.
		self = this;
	}

	public virtual void Set_StagePop()
	{
		bPop = false;
		seed = 0;
		tree = null;
	}

	public virtual void Set_Tree(int seed, GameObject tree)
	{
		this.seed = seed;
		this.tree = tree;
	}

	public virtual void StartPop()
	{
		bPop = true;
	}

	public virtual void GameOver()
	{
		bPop = false;
	}
}
