using UnityEngine;

/// <summary>
/// The drop manager on "ZScript": keeps the map (RANKINFO index) and the level it drops for.
/// </summary>
public class NPCDropManager : MonoBehaviour
{
	public int stage;
	public int level;

	public virtual void SetStage(int stage)
	{
		this.stage = stage;
		Debug.Log("NPCDropManager stage " + stage);
	}

	public virtual void SetLevel(int level)
	{
		this.level = level;
		Debug.Log("NPCDropManager level " + level);
	}
}
