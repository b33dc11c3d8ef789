using UnityEngine;

/// <summary>The seed's tree, on the tree prefab. It collects the stage's kills.</summary>
public class TreeAI : MonoBehaviour
{
	public static TreeAI self;

	public int id;
	public int lv;
	public int collect;

	public virtual void Awake()
	{
		self = this;
	}

	public virtual void Init(int id, int lv)
	{
		this.id = id;
		this.lv = lv;
	}

	public static void Collect(int kill)
	{
		if (self)
			self.collect += kill;
	}
}
