using UnityEngine;

/// <summary>While a pig is alive it takes the stage's kills and gold.</summary>
public class PigAI : MonoBehaviour
{
	public static PigAI self;

	public int kill;
	public int gold;

	public virtual void Awake()
	{
		self = this;
	}

	public virtual void Set_Kill(int count)
	{
		kill += count;
	}

	public virtual void Set_Gold(int count)
	{
		gold += count;
	}

	public static void GameOver()
	{
		if (self)
			self.enabled = false;
	}
}
