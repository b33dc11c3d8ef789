using UnityEngine;

/// <summary>
/// The hero in the stage. The shooting itself is not in this code: it keeps the state the stage
/// sets and logs each action.
/// </summary>
public class PlayerAI : MonoBehaviour
{
	public static PlayerAI self;

	public BaseAI baseAI = new BaseAI();
	public int role;
	public bool bShowUI;
	public bool bLimitRun;
	public bool bPause;
	public bool bAuto;
	public bool bJoystick = true;

	public virtual void Awake()
	{
		self = this;
	}

	public virtual void ShowUI(bool show)
	{
		bShowUI = show;
	}

	public virtual void StagePause()
	{
		bPause = true;
	}

	public virtual void StageContinue()
	{
		bPause = false;
	}

	public virtual void Set_Auto()
	{
		bAuto = true;
		Debug.Log("PlayerAI auto fire");
	}

	/// <summary>left is the count that remains after this use.</summary>
	public virtual void UseItem(int left)
	{
		Debug.Log("PlayerAI use item, left " + left);
	}

	public virtual void Run()
	{
		// A stage limited to no_run forbids running.
		if (bLimitRun)
			return;
		Debug.Log("PlayerAI run");
	}

	public virtual void HeapSound(int kind, int rate)
	{
		SoundPlay.Self.PlaySound("heap");
	}

	public virtual void DisableJoystick()
	{
		bJoystick = false;
	}
}
